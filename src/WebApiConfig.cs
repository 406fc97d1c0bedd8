/*
 * Registers one Web API route, under which api/{controller}/{id} reaches API controllers, with id
 * optional.
 */
using System.Web.Http;

namespace Device_Admini_System
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API 路由
            config.Routes.MapHttpRoute(
                name: "DefaultApi",//路由名称
                routeTemplate: "api/{controller}/{id}",//路由规则
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
