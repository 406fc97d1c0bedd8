using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Device_Admini_System.Tests
{
    /// <summary>
    /// A browser's view of the site at SITE_URL: its own cookies, redirects not followed.
    /// </summary>
    public class Site
    {
        private static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        private readonly HttpClient client;

        public Site(bool signedIn = false)
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };
            if (signedIn) Post("Account/Validate", "username", "admin", "password", "admin");
        }

        /// <summary>
        /// Posts name/value pairs as a form; gives the body, or "-> location" for a redirect.
        /// </summary>
        public string Post(string path, params object[] pairs)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < pairs.Length; i += 2)
                form.Add(new KeyValuePair<string, string>((string)pairs[i], pairs[i + 1] as string ?? JsonSerializer.Serialize(pairs[i + 1])));
            return Answer(client.PostAsync(path, new FormUrlEncodedContent(form)).Result);
        }

        public string Get(string path)
        {
            return Answer(client.GetAsync(path).Result);
        }

        public JsonNode Json(string path, params object[] pairs)
        {
            return JsonNode.Parse(Post(path, pairs));
        }

        /// <summary>
        /// All rows of a paged list action.
        /// </summary>
        public JsonArray Rows(string path, params object[] pairs)
        {
            return Json(path, pairs.Concat(new object[] { "page", "1", "pagesize", "100000" }).ToArray())["Rows"].AsArray();
        }

        /// <summary>
        /// Adds a device named name and gives its ID.
        /// </summary>
        public int AddDevice(string name, int num, decimal price = 10)
        {
            Post("Device/AddDevice", "jsonDevice", new { Name = name, Mode = "M", Brand = "B", Num = num, Price = price, PlaceID = 0 });
            return (int)Rows("Device/GetDevice", "key", name).Single()["ID"];
        }

        private static string Answer(HttpResponseMessage response)
        {
            if ((int)response.StatusCode / 100 == 3) return "-> " + response.Headers.Location;
            return response.Content.ReadAsStringAsync().Result;
        }

        public static string Unique()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }
    }
}
