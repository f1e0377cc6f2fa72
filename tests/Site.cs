using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Xunit;

namespace MicroERP.Tests
{
    /// <summary>Starts the site through start.sh on a fresh database, then loads tests/data.sql into it.</summary>
    public class Site : IDisposable
    {
        public static readonly string Root = FindRoot();
        readonly string db = Path.Combine(Path.GetTempPath(), "microerp-test-" + Guid.NewGuid().ToString("N") + ".db");
        readonly Process process;

        public Site()
        {
            var start = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment["MICROERP_DB"] = db;
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            using (var http = new HttpClient())
            {
                for (int i = 0; ; i++)
                {
                    try
                    {
                        if (http.GetAsync("http://127.0.0.1:8080/Default.aspx").Result.StatusCode == HttpStatusCode.OK)
                            break;
                    }
                    catch (AggregateException) when (i < 600) { }
                    Thread.Sleep(200);
                }
            }
            Sql(File.ReadAllText(Path.Combine(Root, "tests", "data.sql")));
        }

        /// <summary>Runs SQL straight on the stand-in's SQLite file (datetimes are stored as yyyy-MM-dd HH:mm:ss).</summary>
        public object Sql(string sql)
        {
            using var conn = new SqliteConnection("Data Source=" + db + ";Default Timeout=30");
            conn.Open();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            return cmd.ExecuteScalar();
        }

        public void Dispose()
        {
            process.Kill(true);
            process.WaitForExit();
            foreach (var f in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(db) + "*"))
                File.Delete(f);
        }

        static string FindRoot()
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start.sh")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>Drives the site as a browser does: cookies, redirects and posting back the page's form.</summary>
    public class Browser
    {
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient http;
        public string Html = "";
        public Uri Url = new Uri("http://127.0.0.1:8080/");

        public Browser()
        {
            http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });
        }

        public string Get(string path)
        {
            return Load(http.GetAsync(new Uri(Url, path)).Result);
        }

        /// <summary>Posts the current form: its fields as the page holds them, overridden by the given ones.</summary>
        public string Post(params (string Name, string Value)[] fields)
        {
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
            {
                var a = Attributes(input.Value);
                if (a.ContainsKey("name") && !new[] { "submit", "image", "button" }.Contains(a.GetValueOrDefault("type")))
                    form[a["name"]] = a.GetValueOrDefault("value", "");
            }
            foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
                form[select.Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(select.Value, "selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value);
            foreach (var (name, value) in fields)
                form[name] = value;
            var action = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Load(http.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>Posts back as a link rendered by __doPostBack('target','argument') does.</summary>
        public string PostBack(string target, string argument)
        {
            return Post(("__EVENTTARGET", target), ("__EVENTARGUMENT", argument));
        }

        /// <summary>Posts the page's 查询 with tbBegDate and tbEndDate spanning the whole of last month.</summary>
        public string QueryLastMonth()
        {
            var last = DateTime.Now.AddDays(1 - DateTime.Now.Day).AddMonths(-1);
            return Post(("tbBegDate", last.ToString("yyyy-M-d")), ("tbEndDate", last.AddMonths(1).AddDays(-1).ToString("yyyy-M-d")), ("btnQuery", "查询"));
        }

        /// <summary>Logs in as a person does: reads the code off the image and types it (in lower case), with a new image while the code is refused.</summary>
        public void Login(string name, string password)
        {
            Get("/Login.aspx");
            for (int i = 0; i < 20; i++)
            {
                Post(("tbLoginName", name), ("tbPassword", password), ("tbCode", Code().ToLower()), ("btnLogin", "登录"));
                if (!Html.Contains("alert('验证码输入错误')"))
                    return;
            }
        }

        /// <summary>Loads the verification code image, as the login page does, and reads it with tesseract (OCR; it is right about three times in four).</summary>
        public string Code()
        {
            var image = http.GetAsync(new Uri(Url, "/CheckCode.aspx")).Result;
            Assert.Equal("image/gif", image.Content.Headers.ContentType.MediaType);
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, image.Content.ReadAsByteArrayAsync().Result);
            var ocr = Process.Start(new ProcessStartInfo("tesseract", new[] { file, "stdout", "--psm", "7", "-c", "tessedit_char_whitelist=0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ" }) { RedirectStandardOutput = true, RedirectStandardError = true });
            var text = ocr.StandardOutput.ReadToEnd();
            ocr.WaitForExit();
            File.Delete(file);
            return Regex.Replace(text, "\\s", "");
        }

        /// <summary>The text of the element with this id, tags stripped.</summary>
        public string Text(string id)
        {
            var m = Regex.Match(Html, "<(\\w+)[^>]* id=\"" + id + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
            Assert.True(m.Success, id + " not found in " + Url);
            return Strip(m.Groups[2].Value);
        }

        /// <summary>The rows of the table with this id, each as its cells' texts.</summary>
        public List<string[]> Rows(string id)
        {
            var table = Regex.Match(Html, "<table[^>]* id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
            return Regex.Matches(table, "<tr.*?</tr>", RegexOptions.Singleline).Skip(1)
                .Select(r => Regex.Matches(r.Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline)
                    .Select(c => Strip(c.Groups[1].Value)).ToArray())
                .ToList();
        }

        static string Strip(string html)
        {
            return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")).Trim();
        }

        string Load(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Url = response.RequestMessage.RequestUri;
            return Html = response.Content.ReadAsStringAsync().Result;
        }

        static Dictionary<string, string> Attributes(string tag)
        {
            return Regex.Matches(tag, "(\\w+)=\"([^\"]*)\"").GroupBy(m => m.Groups[1].Value)
                .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));
        }
    }
}
