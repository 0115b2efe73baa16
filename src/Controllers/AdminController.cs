using MvcApplication2.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using System.IO;


namespace MvcApplication2.Controllers
{
    public class AdminController : Controller
    {
        IAddItemsRepository obj1;
        myDatabaseEntities obj = new myDatabaseEntities();

        public AdminController(IAddItemsRepository re)
        {
            this.obj1 = re;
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
            ViewBag.X = obj.Items.FirstOrDefault(x => x.Name == title);
            if (ViewBag.X == null)
            {
                return View("search");
            }
            return View();
        }

        public ActionResult search3()
        {
            string title = Request["search"];
            MvcApplication2.Models.myDatabaseEntities ob = new MvcApplication2.Models.myDatabaseEntities();
            List<Models.Item> list = ob.Items.ToList();
            List<Models.Item> a = new List<Item>();
            foreach (var item in list)
            {
                if (item.Name.Equals(title))
                {
                    a.Add(item);
                }
            }
            ViewBag.x = a;
            return View();
        }

        public JsonResult CheckUserName()
        {
            MvcApplication2.Models.myDatabaseEntities ob = new MvcApplication2.Models.myDatabaseEntities();
            DbSet<Item> books = ob.Items;
            List<Item> list = books.ToList();
            string username = Request["search"];
            foreach (var item in list)
            {
                if (item.Name.Equals(username))
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(false, JsonRequestBehavior.AllowGet);
        }
        public ActionResult AddItem(MvcApplication2.Models.Item ob)
        {
            string upd = Request["Path"];
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFileBase file = Request.Files[i];
                string fileName = Path.GetFileName(file.FileName);
                ob.Path = fileName;
                string p = Server.MapPath("~" + "/" + "Files" + "/" + fileName);
                file.SaveAs(p);
            }
            obj1.save(ob);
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
                var list = obj.Items.ToList();
                ViewBag.X = list;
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
            int id = Convert.ToInt32(Request["id"]);
            myDatabaseEntities db = new myDatabaseEntities();
            Item c = db.Items.Where(x => x.IID == id).SingleOrDefault();
            db.Items.Remove(c);
            db.SaveChanges();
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
            int id = int.Parse(Request["id"]);
            Item c = db.Items.Where(x => x.IID == id).SingleOrDefault();
            if (c == null)
            {
                return HttpNotFound();
            }
            ViewBag.X = c;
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
            Session.Add("email", null);
            Session.Add("userid", null);
            return RedirectToAction("Admin", "Login");
        }

    }
}
