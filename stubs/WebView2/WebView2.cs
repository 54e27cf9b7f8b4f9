// Stand-in for the Microsoft.Web.WebView2 browser, which needs the Edge WebView2 runtime that only Windows has.
// It renders nothing: it loads a page's text over http(s) or file:// and answers the members that this project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : System.Windows.Forms.Control
    {
        public CoreWebView2 CoreWebView2 { get; private set; }

        public Task EnsureCoreWebView2Async()
        {
            // Completes at once with a new core, unlike WebView2, which starts the Edge runtime
            // asynchronously.
            CoreWebView2 = CoreWebView2 ?? new CoreWebView2();
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext { All }

    public class CoreWebView2Environment
    {
        public CoreWebView2WebResourceResponse CreateWebResourceResponse(Stream Content, int StatusCode, string ReasonPhrase, string Headers)
        {
            return new CoreWebView2WebResourceResponse { Content = Content, StatusCode = StatusCode };
        }
    }

    public class CoreWebView2WebResourceResponse
    {
        public Stream Content { get; set; }
        public int StatusCode { get; set; }
    }

    public class CoreWebView2WebResourceRequestedEventArgs : EventArgs
    {
        public CoreWebView2WebResourceResponse Response { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; set; }
    }

    public class CoreWebView2
    {
        private readonly List<Regex> filters = new List<Regex>();
        private string text = "";

        public CoreWebView2Environment Environment { get; } = new CoreWebView2Environment();
        public event EventHandler<CoreWebView2WebResourceRequestedEventArgs> WebResourceRequested;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext ResourceContext)
        {
            // The ResourceContext argument is ignored here, so a filter matches every kind of
            // request, unlike WebView2.
            filters.Add(new Regex("^" + Regex.Escape(uri).Replace(@"\*", ".*").Replace(@"\?", ".") + "$"));
        }

        // Loads the page off the UI thread, then raises NavigationCompleted back on it.
        public async void Navigate(string uri)
        {
            var request = new CoreWebView2WebResourceRequestedEventArgs();
            if (filters.Exists(filter => filter.IsMatch(uri)))
                WebResourceRequested?.Invoke(this, request);
            var response = request.Response ?? await Task.Run(() => Load(uri));
            text = response.Content == null ? "" : new StreamReader(response.Content).ReadToEnd();
            var status = response.StatusCode;
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { IsSuccess = status >= 200 && status < 300 });
        }

        private static CoreWebView2WebResourceResponse Load(string uri)
        {
            WebResponse response;
            try { response = WebRequest.Create(uri).GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = e.Response; }
            catch (Exception) { return new CoreWebView2WebResourceResponse(); }
            using (response)
            {
                var content = new MemoryStream();
                response.GetResponseStream().CopyTo(content);
                content.Position = 0;
                return new CoreWebView2WebResourceResponse { Content = content, StatusCode = (int?)(response as HttpWebResponse)?.StatusCode ?? 200 };
            }
        }

        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            // Only this one script is accepted, and it yields the raw response text as a JSON
            // string, unlike WebView2, which runs any script on the rendered page.
            if (javaScript != "document.body.innerText")
                throw new NotSupportedException(javaScript);
            return Task.FromResult(JsonConvert.ToString(text));
        }
    }
}
