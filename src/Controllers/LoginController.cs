/*
 * Handles the login, admin login and signup forms. PostedUser checks the posted email and password
 * through the injected user repository, and only on a POST. Each action then either shows its view
 * again or writes session keys and redirects. Index stores only "emailUser", while Admin also
 * needs IsAdmin and stores "email" and "userid". Signup saves a new user through the signup
 * repository.
 */
using MvcApplication2.Models;
using System.Web.Mvc;

namespace MvcApplication2.Controllers
{
    public class LoginController : Controller
    {
        IUserRepository users;
        ISignupRepository signup;

        public LoginController(IUserRepository users, ISignupRepository signup)
        {
            this.users = users;
            this.signup = signup;
        }

        /// <summary>
        /// A GET returns null without querying. A POST sets the failure message before the lookup,
        /// so any view rendered afterwards shows it, and a successful redirect simply drops it.
        /// </summary>
        User PostedUser()
        {
            if (Request.HttpMethod != "POST")
                return null;
            ViewBag.Message = "Wrong email or password.";
            return users.find(Request["email"], Request["password"]);
        }

        public ActionResult Index()
        {
            User user = PostedUser();
            if (user == null)
                return View();
            Session["emailUser"] = user.Email;
            return RedirectToAction("Index", "Home");
        }

        public ActionResult Admin()
        {
            User user = PostedUser();
            // A valid user who is not an admin also gets the view with the "Wrong email or
            // password." message.
            if (user == null || !user.IsAdmin)
                return View();
            Session["email"] = user.Email;
            Session["userid"] = user.UID;
            return RedirectToAction("Index", "Admin");
        }

        public ActionResult Signup()
        {
            string email = Request["email"], password = Request["password"];
            if (Request.HttpMethod != "POST")
                return View();
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
            {
                ViewBag.Message = "Email and password are needed.";
                return View();
            }
            // A successful signup does not log the user in; it redirects to the Index login form.
            signup.save(new User { Email = email, Password = password });
            return RedirectToAction("Index");
        }
    }
}
