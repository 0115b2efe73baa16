/*
 * Serves the About page with its default view and no model data.
 */
using System.Web;
using System.Web.Mvc;

namespace MvcApplication2.Controllers
{
    public class AboutController : Controller
    {
        public ActionResult About()
        {
            return View();
        }
    }
}
