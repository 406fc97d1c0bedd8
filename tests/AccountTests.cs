/*
 * Drives the sign-in flow and the page routes over HTTP, using the body or the redirect target
 * that Site returns. TimeOver answers "1" while no one is signed in and "0" once someone is.
 */
using Xunit;

namespace Device_Admini_System.Tests
{
    public class AccountTests
    {
        [Fact]
        public void SignInChecksNameAndPassword()
        {
            var site = new Site();
            // With a wrong password, Validate answers "0" and no session starts.
            Assert.Equal("0", site.Post("Account/Validate", "username", "admin", "password", "wrong"));
            Assert.Equal("1", site.Post("Account/TimeOver"));
            // A page that needs sign-in redirects to "/" for a visitor who is not signed in.
            Assert.Equal("-> /", site.Get("Home/Index"));
            Assert.Equal("1", site.Post("Account/Validate", "username", "admin", "password", "admin"));
            Assert.Equal("0", site.Post("Account/TimeOver"));
            // Once signed in, the login page redirects straight to Home/Index.
            Assert.Equal("-> /Home/Index", site.Get("Account/Login"));
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            var site = new Site(signedIn: true);
            // Logout redirects to "/", and the following TimeOver call confirms that the session
            // has ended.
            Assert.Equal("-> /", site.Get("Account/Logout"));
            Assert.Equal("1", site.Post("Account/TimeOver"));
        }

        [Fact]
        public void EveryPageShows()
        {
            var site = new Site(signedIn: true);
            Assert.Contains("当前用户：admin", site.Get("Home/Index"));
            string[] pages = { "Account/Login", "Home/Welcome", "Device/DeviceList", "Device/DeviceInOut", "Device/DevicePeriodAmount",
                "Statistics/HighWarnning", "Statistics/LowWarnning", "Statistics/GetStorageWarnning?type=high",
                "Statistics/GetStorageWarnning?type=low", "Account/Error", "Account/Error404" };
            string[] titles = { "<h2>登录</h2>", "<h2>设备库存</h2>", "<h2>设备列表</h2>", "<h2>出入库</h2>", "<h2>租赁时长与金额</h2>",
                "<h2>库存过高</h2>", "<h2>库存过低</h2>", "<h2>库存过高的设备</h2>", "<h2>库存过低的设备</h2>", "<h2>出错了</h2>", "<h2>页面不存在</h2>" };
            // The login page is fetched by a fresh Site that is not signed in, because a signed-in
            // one is redirected away from it.
            Assert.Contains(titles[0], new Site().Get(pages[0]));
            for (int i = 1; i < pages.Length; i++)
                Assert.Contains(titles[i], site.Get(pages[i]));
            // StartsWith lets the redirect location carry more text after the Error404 path.
            Assert.StartsWith("-> /Account/Error404", site.Get("Nowhere/Page"));
        }

        [Fact]
        public void AnActionThatThrowsLandsOnTheErrorPage()
        {
            // A post with no jsonDevice field, from a site that is not signed in, is expected to
            // land on Account/Error.
            Assert.Equal("-> /Account/Error", new Site().Post("Device/AddDevice"));
        }
    }
}
