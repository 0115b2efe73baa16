/*
 * Public pages of the site. Index, search and videos just render views, while Gallary and
 * search_Books read the item table and pass the results through ViewBag.X. Upload accepts image
 * files only while the session holds an emailUser value.
 */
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
        public ActionResult Index()
        {  
            return View();
        }
       
        public ActionResult Gallary() 
        {
            myDatabaseEntities ob = new myDatabaseEntities();
            ViewBag.X = ob.Items.ToList();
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
            myDatabaseEntities ob = new myDatabaseEntities();
            List<Item> list = ob.Items.ToList();

            List<Item> found = new List<Item>();
            foreach (var item in list)
            {
                // The match is exact, ordinal and case-sensitive, and every item with that exact
                // name is collected.
                if (item.Name.Equals(title))
                {
                    found.Add(item);
                }
            }
            ViewBag.X = found;
           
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
                    // Path.GetFileName removes any client-supplied directory part, so every file
                    // is saved directly under ~/Files.
                    string path = Server.MapPath("~/Files/" + Path.GetFileName(file.FileName));
                    // A file is rejected when its extension is not an allowed image type or when a
                    // file with that name already exists. Files saved before the rejected one
                    // remain on disk.
                    if (!new[] { ".png", ".jpg", ".jpeg", ".gif" }.Contains(Path.GetExtension(path).ToLower()) || System.IO.File.Exists(path))
                    {
                        return new HttpStatusCodeResult(400);
                    }
                    file.SaveAs(path);
                }
                return View();
            }
            return RedirectToAction("Index","Home");
            
        }
    }
}
