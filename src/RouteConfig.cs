/*
 * Maps URLs to MVC controllers. An empty path goes to Account/Login, so the site opens on sign-in.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Device_Admin.Common;

namespace Device_Admini_System
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers are left to ASP.NET instead of being routed to a
            // controller.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
               name: "Default",
               url: "{controller}/{action}/{id}",
               defaults: new { controller = "Account", action = "Login", id = UrlParameter.Optional }
           );
        }
    }
}
