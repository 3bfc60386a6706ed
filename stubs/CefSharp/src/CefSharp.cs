// Stand-in for the browser engine (CefSharp): only the members the helper browser calls. The engine
// can't run here; ChromiumWebBrowser is a plain WinForms control that fetches a page (with the
// cookies it was given for that URL) and shows its address and links. A link
// "javascript:boundAsync.method(literal args)" calls that method on the object registered under that
// name; any other link loads that page. Not the engine's own code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp
{
    public enum LogSeverity { Default, Verbose, Info, Warning, Error, Disable }

    public enum CefState { Default, Enabled, Disabled }

    public class BindingOptions
    {
        public static BindingOptions DefaultBinder { get; } = new BindingOptions();
    }

    public class CefSettings
    {
        public bool PackLoadingDisabled { get; set; }
        public LogSeverity LogSeverity { get; set; }
        public string BrowserSubprocessPath { get; set; }
        public int RemoteDebuggingPort { get; set; }
    }

    public static class CefSharpSettings
    {
        public static TimeSpan WcfTimeout { get; set; }
    }

    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Path { get; set; }
    }

    public interface ICookieManager
    {
        bool SetCookie(string url, Cookie cookie);
        bool DeleteCookies(string url, string name);
    }

    internal class CookieManager : ICookieManager
    {
        internal readonly CookieContainer Container = new CookieContainer();

        /// <summary>
        /// Always returns true here, and an unparsable URL throws UriFormatException instead of the
        /// engine's false result.
        /// </summary>
        public bool SetCookie(string url, Cookie cookie)
        {
            var uri = new Uri(url);
            Container.Add(uri, new System.Net.Cookie(cookie.Name, cookie.Value, cookie.Path ?? "/", uri.Host));
            return true;
        }

        /// <summary>
        /// An empty URL throws here when the Uri is built, whereas the engine deletes the cookies
        /// of every host and domain when both URL and name are empty.
        /// </summary>
        public bool DeleteCookies(string url, string name)
        {
            foreach (System.Net.Cookie cookie in Container.GetCookies(new Uri(url)))
                if (string.IsNullOrEmpty(name) || cookie.Name == name)
                    cookie.Expired = true;
            return true;
        }
    }

    public static class Cef
    {
        private static readonly CookieManager cookieManager = new CookieManager();
        public static bool IsInitialized { get; private set; }
        /// <summary>
        /// Empty here, where the engine turns on per-monitor DPI awareness for the process.
        /// </summary>
        public static void EnableHighDPISupport() { }
        /// <summary>
        /// Only sets the flag here and starts no browser process; the engine allows one
        /// initialization per process, while this stub can be initialized again after Shutdown.
        /// </summary>
        public static bool Initialize(CefSettings settings) => IsInitialized = true;
        public static void Shutdown() => IsInitialized = false;
        public static ICookieManager GetGlobalCookieManager() => cookieManager;
        internal static CookieContainer Cookies => cookieManager.Container;
    }

    public class BrowserSettings
    {
        public CefState Javascript { get; set; }
        public CefState JavascriptCloseWindows { get; set; }
        public CefState WebGl { get; set; }
    }

    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }

    public class JavascriptObjectRepository
    {
        internal readonly Dictionary<string, object> Objects = new Dictionary<string, object>();
        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        /// <summary>
        /// The async flag and binding options are ignored: the object is only stored for the link
        /// calls that Run makes.
        /// </summary>
        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            Objects[name] = objectToBind;
        }

        /// <summary>Runs "name.method(literal, ...)" on the registered object.</summary>
        internal void Run(string script)
        {
            var call = Regex.Match(script.Trim().TrimEnd(';'), @"^(\w+)\.(\w+)\((.*)\)$", RegexOptions.Singleline);
            if (!call.Success || !Objects.TryGetValue(call.Groups[1].Value, out var target))
                return;
            var literals = ParseArguments(call.Groups[3].Value);
            // A name or argument count that no public method matches throws
            // InvalidOperationException from First.
            var method = target.GetType().GetMethods().First(m => m.Name == call.Groups[2].Value && m.GetParameters().Length == literals.Count);
            var arguments = method.GetParameters().Select((p, i) => literals[i] == null ? null : Convert.ChangeType(literals[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            method.Invoke(target, arguments);
        }

        private static List<object> ParseArguments(string text)
        {
            var result = new List<object>();
            foreach (Match m in Regex.Matches(text, @"\s*(?:'((?:[^'\\]|\\.)*)'|""((?:[^""\\]|\\.)*)""|([^,\s]+))\s*(?:,|$)"))
            {
                if (m.Groups[1].Success || m.Groups[2].Success)
                    result.Add(Regex.Unescape(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value));
                else if (m.Groups[3].Value == "null" || m.Groups[3].Value == "undefined")
                    result.Add(null);
                else
                    result.Add(m.Groups[3].Value);
            }
            return result;
        }
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : UserControl
    {
        private readonly TextBox address = new TextBox { Dock = DockStyle.Top, ReadOnly = true };
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 30, Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 14) };
        private readonly FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
        private string pending;

        public ChromiumWebBrowser(string address)
        {
            Controls.Add(links);
            Controls.Add(title);
            Controls.Add(this.address);
            pending = address;
        }

        public BrowserSettings BrowserSettings { get; } = new BrowserSettings();
        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();
        public string Address { get; private set; }

        // As in the engine, the first page loads once the control is shown, after its cookies are set.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Win32.CopyDataSpool.Start();
            if (pending != null)
                Load(pending);
            pending = null;
        }

        public void Load(string url)
        {
            if (!IsHandleCreated)
            {
                pending = url;
                return;
            }
            // Address keeps the requested URL even when the fetch is redirected, whereas the
            // engine reports the address actually loaded.
            Address = url;
            address.Text = url;
            Task.Run(() => Fetch(url)).ContinueWith(t => BeginInvoke((Action)(() => Show(url, t))));
        }

        /// <summary>No developer tools without the engine.</summary>
        public void ShowDevTools() { }

        private static string Fetch(string url)
        {
            using (var handler = new HttpClientHandler { CookieContainer = Cef.Cookies })
            using (var client = new HttpClient(handler))
            {
                var response = client.GetAsync(url).Result;
                return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result
                    : "<title>" + (int)response.StatusCode + " " + response.ReasonPhrase + "</title>";
            }
        }

        private void Show(string url, Task<string> page)
        {
            links.Controls.Clear();
            if (page.IsFaulted)
            {
                title.Text = page.Exception.GetBaseException().Message;
                return;
            }
            var titleMatch = Regex.Match(page.Result, @"<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            title.Text = WebUtility.HtmlDecode(titleMatch.Groups[1].Value);
            foreach (Match m in Regex.Matches(page.Result, @"<a\s[^>]*href=""([^""]*)""[^>]*>(.*?)</a>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                var href = WebUtility.HtmlDecode(m.Groups[1].Value);
                var link = new LinkLabel { Text = WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<.*?>", "")), AutoSize = true, Tag = href };
                link.LinkClicked += (s, e) => Follow(url, href);
                links.Controls.Add(link);
            }
        }

        private void Follow(string from, string href)
        {
            if (href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
                JavascriptObjectRepository.Run(href.Substring("javascript:".Length));
            else
                Load(new Uri(new Uri(from), href).ToString());
        }
    }
}
