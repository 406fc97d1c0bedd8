/*
 * Registers HandleErrorAttribute globally, so unhandled action exceptions can render the shared
 * error view when custom errors are on.
 */
using System.Web;
using System.Web.Mvc;

namespace Device_Admini_System
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
