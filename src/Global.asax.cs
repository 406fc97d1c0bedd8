using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;

namespace Device_Admini_System
{
    /// <summary>
    /// Sets up the application's routes and filters once at startup.
    /// </summary>
    public class MvcApplication : System.Web.HttpApplication
    {
        /// <summary>
        /// Web API routes are registered before the MVC routes, so "api/..." paths go to Web API
        /// and not to the MVC default route.
        /// </summary>
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            WebApiConfig.Register(GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            // Mono loads the forms settings lazily: without this the first sign-in after a start gets a
            // ticket with a timeout of zero, which expires at once.
            FormsAuthentication.Initialize();
        }
    }
}
