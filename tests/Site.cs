/*
 * Gives the tests their ways into the running site: plain GETs, form post-backs, sign-in, the
 * pages' Ajax method calls, SQL through psql, and a headless browser with a polling wait. Calls
 * that name no client use one shared HttpClient with a cookie container, so they all share a
 * session, while NewClient gives a fresh one. A post-back needs the HTML from an earlier GET of
 * the same page, because the hidden fields are copied from that markup. SignIn follows that order
 * itself: it fetches Login.aspx, then posts it back with the user name, the password and the
 * button.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;

namespace CAP.Tests
{
    /// <summary>The running site (CAP_URL, by default the port that scripts/config.sh sets), reached as the pages' script reaches it.</summary>
    public static class Site
    {
        /// <summary>
        /// The URL must end with "/" so that paths such as "Admin/settings.aspx" resolve beneath it
        /// rather than replacing its last segment.
        /// </summary>
        public static readonly string Url = Environment.GetEnvironmentVariable("CAP_URL") ?? "http://127.0.0.1:8080/";
        /// <summary>
        /// Serves every call that names no client, so a sign-in made through it would also apply to
        /// all of those calls.
        /// </summary>
        public static readonly HttpClient Client = NewClient();

        public static async Task<string> Get(string page)
        {
            HttpResponseMessage response = await Client.GetAsync(page);
            string body = await response.Content.ReadAsStringAsync();
            // Only Get turns a failing status into an exception, carrying the page, the numeric
            // status and the body, while the post methods return whatever body arrives.
            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(page + ": " + (int)response.StatusCode + " " + body);
            }
            return body;
        }

        /// <summary>Posts the page's form back, as a click or change in the browser does: its hidden fields and the given ones.</summary>
        public static Task<string> PostBack(string page, string html, params (string Name, string Value)[] fields)
        {
            return PostBack(Client, page, html, fields);
        }

        public static async Task<string> PostBack(HttpClient client, string page, string html, params (string Name, string Value)[] fields)
        {
            return await (await PostBackResponse(client, page, html, fields)).Content.ReadAsStringAsync();
        }

        public static Task<HttpResponseMessage> PostBackResponse(HttpClient client, string page, string html, params (string Name, string Value)[] fields)
        {
            // Hidden fields come first, then the given ones in order. A given field with a hidden
            // field's name is added as a second pair and does not replace the first.
            List<KeyValuePair<string, string>> form = HiddenFields(html);
            foreach ((string name, string value) in fields)
            {
                form.Add(new(name, value));
            }
            return client.PostAsync(page, new FormUrlEncodedContent(form));
        }

        /// <summary>The page's hidden fields (__VIEWSTATE and the like), as its form posts them.</summary>
        public static List<KeyValuePair<string, string>> HiddenFields(string html)
        {
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            // Matches only hidden inputs with exactly this attribute order and quoting and a name
            // starting with two underscores. Markup written any other way is skipped, which can
            // leave the list empty.
            foreach (System.Text.RegularExpressions.Match hidden in System.Text.RegularExpressions.Regex.Matches(html, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            {
                // Decoded because the markup HTML-encodes the values, so the form posts the raw
                // text back.
                fields.Add(new(hidden.Groups[1].Value, System.Net.WebUtility.HtmlDecode(hidden.Groups[2].Value)));
            }
            return fields;
        }

        /// <summary>A client of its own, with its own session.</summary>
        public static HttpClient NewClient()
        {
            // Each client has its own cookie container, so one client's session cookie never
            // reaches another. The three-minute timeout allows for slow pages.
            return new HttpClient(new HttpClientHandler { UseCookies = true, CookieContainer = new System.Net.CookieContainer() }) { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromMinutes(3) };
        }

        /// <summary>Signs in through Login.aspx as a person does.</summary>
        public static async Task<string> SignIn(HttpClient client, string userName, string password)
        {
            // The login page is fetched first so its current hidden fields can be posted back with
            // the form.
            string html = await (await client.GetAsync("Login.aspx")).Content.ReadAsStringAsync();
            // These are the server-generated names of the login controls in the page's
            // placeholder, and the button's pair is what makes the post count as a click.
            return await PostBack(client, "Login.aspx", html, ("ctl00$CapPlaceHolder$txtUserName", userName), ("ctl00$CapPlaceHolder$txtPassword", password), ("ctl00$CapPlaceHolder$btnLogin", "Sign in"));
        }

        public static Task<string> Call(string page, string method, params object[] args)
        {
            return Call(Client, page, method, args);
        }

        /// <summary>Ajax.CallService(callback, method, args...) of the page at servicePath: the result text, or the error text.</summary>
        public static async Task<string> Call(HttpClient client, string page, string method, params object[] args)
        {
            // The method name goes in ajax_method and each argument in a0, a1 and so on,
            // JSON-serialized: "80" is sent as "\"80\"", new[] { 1, 2 } as [1,2], and true as
            // true.
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>> { new("ajax_method", method) };
            for (int i = 0; i < args.Length; i++)
            {
                form.Add(new("a" + i, JsonSerializer.Serialize(args[i])));
            }
            // The pairs are URL-encoded into text and then posted with a text/plain content type,
            // not as form content.
            string body = await new FormUrlEncodedContent(form).ReadAsStringAsync();
            HttpResponseMessage response = await client.PostAsync(page, new StringContent(body, System.Text.Encoding.UTF8, "text/plain"));
            // No status check is made, so error replies such as "Session expires" come back as
            // text for the tests to compare.
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>Runs SQL on the site's database through psql: what it prints, unaligned, without headings.</summary>
        public static string Sql(string sql)
        {
            ProcessStartInfo psql = new ProcessStartInfo("psql") { RedirectStandardOutput = true };
            // -q, -t, -A and -c together make psql run the one command and print bare values, so a
            // single-column, single-row select prints just its value.
            foreach (string argument in new[] { "-h", "127.0.0.1", "-U", "cap", "-d", "cap", "-qtAc", sql })
            {
                psql.ArgumentList.Add(argument);
            }
            psql.Environment["PGPASSWORD"] = "cap";
            using (Process process = Process.Start(psql))
            {
                // Trim drops psql's trailing newline, so an empty result compares equal to "".
                return process.StandardOutput.ReadToEnd().Trim();
            }
        }

        /// <summary>Waits up to twenty seconds for what the page's asynchronous calls bring.</summary>
        public static bool Until(Func<bool> condition)
        {
            // 200 tries, 100 ms apart, make about twenty seconds, plus the time each check takes.
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    if (condition())
                    {
                        return true;
                    }
                }
                catch (WebDriverException)
                {
                }
                System.Threading.Thread.Sleep(100);
            }
            // This last check runs outside the try, so a WebDriverException here reaches the test
            // instead of returning false.
            return condition();
        }

        /// <summary>Headless Chromium (Debian's chromium and chromium-driver).</summary>
        public static IWebDriver Browser()
        {
            // Both the browser and the driver are expected under /usr/bin.
            ChromeOptions options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
            options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-dev-shm-usage", "--no-first-run", "--disable-background-networking", "--disable-component-update", "--disable-sync");
            ChromeDriverService service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            service.HideCommandPromptWindow = true;
            IWebDriver driver = new ChromeDriver(service, options, TimeSpan.FromMinutes(2));
            // Every FindElement now retries for up to twenty seconds before throwing, and the
            // browser tests depend on this after clicks instead of waiting explicitly.
            driver.Manage().Timeouts().ImplicitWait = TimeSpan.FromSeconds(20);
            return driver;
        }
    }
}
