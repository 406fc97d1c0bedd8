/*
 * Gives controllers deriving from it one error policy: any unhandled action exception is marked
 * handled and redirected to Account/Error.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace Device_Admini_System.Controllers
{
    public class BaseController : Controller
    {
        protected override void OnException(ExceptionContext filterContext)
        {
            filterContext.ExceptionHandled = true;
            filterContext.Result = new RedirectResult(
                this.Url.Action("Error", "Account"));
        }
    }
}
