/*
 * Shows every stored item to a signed-in shopper. When the session holds an emailUser value, the
 * view gets the full item list; otherwise the visitor is redirected to the home page.
 */
using MvcApplication2.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
namespace MvcApplication2.Controllers
{
    public class AddToCartController : Controller
    {
        public ActionResult Add()
        {
            var temp = Session["emailUser"];
            if (temp != null)
            {
                myDatabaseEntities ob = new myDatabaseEntities();
                return View(ob.Items.ToList());
            }
            return RedirectToAction("Index", "Home");
        }
    }
}
