/*
 * Reads the current signed-in user from the JSON that sign-in stored in the forms authentication
 * ticket's UserData.
 */
using Newtonsoft.Json;
using System;
using System.Web;

namespace Device_Admini_System.Model
{
    public class PlatUser
    {
        public int userid { get; set; }

        public string username { get; set; }

        /// <summary>
        /// 获取UserIdentity
        /// </summary>
        /// 
        public static PlatUser GetUserIdentity()
        {
            HttpContext context = HttpContext.Current;
            try
            {
                // Any failure, such as no HTTP context, an identity that is not a FormsIdentity,
                // or UserData that is not valid JSON, ends in the catch and returns null, which
                // HomeController treats as not signed in.
                System.Web.Security.FormsIdentity id = (System.Web.Security.FormsIdentity)context.User.Identity;

                string ticket = id.Ticket.UserData;

                return JsonConvert.DeserializeObject<PlatUser>(ticket);
            }
            catch (Exception)
            {
                return null;
            }

        }
    }
}
