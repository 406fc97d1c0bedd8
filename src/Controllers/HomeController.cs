/*
 * Serves the signed-in home page. Index reads the user from the forms ticket through
 * PlatUser.GetUserIdentity and passes the id and name to the view. Anyone without a readable
 * identity is sent to Account/Login. Welcome renders its view without any check.
 */
using Device_Admini_System.Model;
using System;
using System.Web;
using System.Web.Mvc;

namespace Device_Admini_System.Controllers
{
    public class HomeController : BaseController
    {
        public ActionResult Index()
        {
            PlatUser user = PlatUser.GetUserIdentity();
            if (user!=null)
            {
                ViewBag.UserID = user.userid;
                ViewBag.UserName = user.username;
                
                return View("~/Views/Home/Index.cshtml");
            }
            else
            {
                return RedirectToAction("Login", "Account");
            }
        }

        public ActionResult Welcome()
        {
            return View("~/Views/Home/welcome.cshtml");
        }
    }
}
