using MvcApplication2.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
namespace MvcApplication2.Controllers
{
    public class HomeController : Controller
    {
         public  ActionResult Index()
        {  
            return View();
        }
       
        public ActionResult Gallary() 
        {
            MvcApplication2.Models.myDatabaseEntities ob = new MvcApplication2.Models.myDatabaseEntities();
            List<Models.Item> list = ob.Items.ToList();
            ViewBag.X = list;
            return View();      
        }

        public ActionResult search()
        {
            return View();
        }

        public ActionResult videos()
      {
        return View();
      }

       
        public ActionResult search_Books()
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

        public ActionResult Upload()
        {
            var temp = Session["emailUser"];
            if (temp != null)
            {
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];
                    string path = Server.MapPath("~" + "/" + "Files" + "/" + Path.GetFileName(file.FileName));
                    file.SaveAs(path);
                }
                return View();
            }
            return RedirectToAction("Index","Home");
            
        }
    }
}
