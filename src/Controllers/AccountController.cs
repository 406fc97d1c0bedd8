/*
 * Signs users in and out with ASP.NET forms authentication. Validate compares the posted
 * credentials with two appSettings values and, on a match, sets an encrypted forms ticket cookie
 * whose user data is a JSON-serialized PlatUser. Login and TimeOver decide their result from
 * whether PlatUser.GetUserIdentity finds a user. Script callers get plain "1"/"0" text, and
 * exceptions go through the inherited handler to the Error view.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using Device_Admini_System.Model;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace Device_Admini_System.Controllers
{
    public class AccountController : BaseController
    {
        public ActionResult Login()
        {
            // Whether an identity is found decides the branch: a signed-in user is sent to
            // Home/Index, and anyone else gets the login view by its explicit path.
            PlatUser CurrentUser = PlatUser.GetUserIdentity();
            if (CurrentUser != null)
            {
                this.ViewBag.UserID = CurrentUser.userid;
                this.ViewBag.UserName = CurrentUser.username;

                 return RedirectToAction("Index", "Home");
             
            }
            else
            {
                return View("~/Views/Account/Login.cshtml");
            }
        }

        public ActionResult Logout()
        {
            FormsAuthentication.SignOut();
            
            return RedirectToAction("Login", "Account");
        }

        /// <summary>
        /// 判断是否超时
        /// </summary>
        /// <returns></returns>
        public ActionResult TimeOver()
        {
            PlatUser user= PlatUser.GetUserIdentity();
            if (user == null)
            {
                FormsAuthentication.SignOut();
                // "1" tells the caller that no identity was found, and SignOut also clears the
                // forms cookie.
                return Content("1");
            }
            else
            {
                return Content("0");
            }
        }

        public ActionResult Validate(string username, string password)
        {
            if (username == ConfigurationManager.AppSettings["AdminUserName"] && password == ConfigurationManager.AppSettings["AdminPassword"])
            {
                PlatUser user = new PlatUser()
                {
                    userid = 1001,
                    username = "admin"
                };
                string userjson = JsonConvert.SerializeObject(user);
                //这个是核心，就是这个Cookie
                FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, "User", DateTime.Now, DateTime.Now.Add(FormsAuthentication.Timeout), true, userjson);
                // FormsAuthentication.Encrypt protects the ticket, and the cookie takes the
                // configured forms cookie name so the forms module recognizes it.
                HttpCookie authCookie = new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket));
                Response.Cookies.Add(authCookie);
               
                return Content("1");
               

            }
            else
            {
                return Content("0");
            }
        }
        public ActionResult Error()
        {
 
            return View("~/Views/Shared/Error.cshtml");
        }
        public ActionResult Error404()
        {
            return View("~/Views/Shared/Error404.cshtml");
        }

    }
}
