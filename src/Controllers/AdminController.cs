/*
 * Admin area actions. Nearly every page action first checks for a session "email" value and sends
 * the visitor to the home page when it is missing. Item data is read directly through
 * myDatabaseEntities contexts, while new items are saved through the injected IAddItemsRepository.
 * The search actions and CheckUserName match an item only when its Name equals the "search"
 * request value exactly, and Logout clears the session keys that the other actions test.
 */
using MvcApplication2.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.IO;


namespace MvcApplication2.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// This field is supplied by the Ninject binding to AddItemsRepository and is used only by
        /// AddItem.
        /// </summary>
        IAddItemsRepository repository;
        /// <summary>
        /// A context shared by the actions of one controller instance. Several other actions create
        /// their own context instead.
        /// </summary>
        myDatabaseEntities database = new myDatabaseEntities();

        public AdminController(IAddItemsRepository repository)
        {
            this.repository = repository;
        }

        // GET: Admin
        public ActionResult Index()
        {
            var temp = Session["email"];
            if (temp != null)
            {
                return View();
            }
            return RedirectToAction("Index", "Home");
        }

        public ActionResult search()
        {
            var temp = Session["email"];
            if (temp != null)
            {
                return View();
            }
            return RedirectToAction("Index", "Home");
        }

        public ActionResult search2()
        {
            string title = Request["search"];
            // FirstOrDefault returns the first match or null. A null result sends the user back to
            // the plain search view instead of the results view.
            ViewBag.X = database.Items.FirstOrDefault(x => x.Name == title);
            if (ViewBag.X == null)
            {
                return View("search");
            }
            return View();
        }

        public ActionResult search3()
        {
            string title = Request["search"];
            myDatabaseEntities ob = new myDatabaseEntities();
            List<Item> list = ob.Items.ToList();
            List<Item> found = new List<Item>();
            foreach (var item in list)
            {
                // string.Equals is ordinal and case-sensitive, so a search for "dune" will not
                // find an item named "Dune".
                if (item.Name.Equals(title))
                {
                    found.Add(item);
                }
            }
            ViewBag.X = found;
            return View();
        }

        /// <summary>
        /// Returns JSON true as soon as any item name equals the search value, and false otherwise.
        /// AllowGet lets the action answer GET requests.
        /// </summary>
        public JsonResult CheckUserName()
        {
            myDatabaseEntities ob = new myDatabaseEntities();
            List<Item> list = ob.Items.ToList();
            string title = Request["search"];
            foreach (var item in list)
            {
                if (item.Name.Equals(title))
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(false, JsonRequestBehavior.AllowGet);
        }
        public ActionResult AddItem(Item item)
        {
            if (Session["email"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            // Each uploaded file is checked and saved in order. A rejected file ends the loop with
            // a 400 response: files saved before it stay on disk, and the item is not stored.
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFileBase file = Request.Files[i];
                string fileName = Path.GetFileName(file.FileName);
                // The extension is lowercased before the check, so ".PNG" passes. A file name with
                // no extension gives an empty string and is rejected.
                if (!new[] { ".png", ".jpg", ".jpeg", ".gif" }.Contains(Path.GetExtension(fileName).ToLower()))
                {
                    return new HttpStatusCodeResult(400);
                }
                // Path holds only the file name. With several files it ends up as the last file's
                // name.
                item.Path = fileName;
                string path = Server.MapPath("~/Files/" + fileName);
                file.SaveAs(path);
            }
            repository.save(item);
            return View("Add");
        }


        public ActionResult Add()
        {
            var temp = Session["email"];
            if (temp != null)
            {
                return View();
            }
            return RedirectToAction("Index", "Home");
        }
        public ActionResult Upload()
        {
            var temp = Session["email"];
            if (temp != null)
            {
                return View();
            }
            return RedirectToAction("Index", "Home");
        }

        public ActionResult Gallary()
        {
            var temp = Session["email"];
            if (temp != null)
            {
                ViewBag.X = database.Items.ToList();
                return View();
            }
            return RedirectToAction("Index", "Home");
        }
        public ActionResult EditItem()
        {
            var temp = Session["email"];
            if (temp != null)
            {
                myDatabaseEntities ob = new myDatabaseEntities();
                return View(ob.Items.ToList());
            }
            return RedirectToAction("Index", "Home");
        }

        public ActionResult DeleteItem1()
        {
            if (Session["email"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            // Convert.ToInt32 turns a missing id into 0, so the lookup then finds only an item
            // whose IID is 0.
            int id = Convert.ToInt32(Request["id"]);
            myDatabaseEntities db = new myDatabaseEntities();
            Item item = db.Items.Where(x => x.IID == id).SingleOrDefault();
            if (item != null)
            {
                db.Items.Remove(item);
                db.SaveChanges();
            }
            return RedirectToAction("index", "Admin");
        }
        public ActionResult DelItem()
        {
            var temp = Session["email"];
            if (temp != null)
            {
                myDatabaseEntities ob = new myDatabaseEntities();
                return View(ob.Items.ToList());
            }
            return RedirectToAction("Index", "Home");
        }
        public ActionResult Update()
        {
            myDatabaseEntities db = new myDatabaseEntities();
            // int.Parse throws on a missing or non-numeric id, while an unknown number leads to
            // the 404 below.
            int id = int.Parse(Request["id"]);
            Item item = db.Items.Where(x => x.IID == id).SingleOrDefault();
            if (item == null)
            {
                return HttpNotFound();
            }
            ViewBag.X = item;
            return View();
        }

        public ActionResult ViewAllItems()
        {
            var temp = Session["email"];
            if (temp != null)
            {
                myDatabaseEntities ob = new myDatabaseEntities();
                return View(ob.Items.ToList());
            }
            return RedirectToAction("Index", "Home");
        }

        public ActionResult Logout()
        {
            // Setting the keys to null makes every session check in this controller fail, which
            // locks the user out of the admin pages.
            Session.Add("email", null);
            Session.Add("userid", null);
            return RedirectToAction("Admin", "Login");
        }

    }
}
