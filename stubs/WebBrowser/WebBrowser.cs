// Stand-in for the HTML engine that Mono's System.Windows.Forms.WebBrowser lacks here (not a part
// of the product): Mono loads the assembly "mono-webkit" when MONO_BROWSER_ENGINE=webkit is set,
// and without an engine the licence window (LicenseForm) stays blank. This one shows a local page
// (a file: address) as plain text, tags dropped, in a read-only text box laid over the browser
// control; it runs no scripts, follows no links and keeps no history.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };

        public bool Load(IntPtr handle, int width, int height)
        {
            Control browser = Control.FromHandle(handle);
            if (browser != null) browser.Controls.Add(page);
            return browser != null;
        }

        public void Render(string html)
        {
            string text = Regex.Replace(html, @"(?is)<head.*?</head>|<script.*?</script>|<[^>]*>", "");
            page.Text = WebUtility.HtmlDecode(Regex.Replace(text.Trim(), @"\r?\n", Environment.NewLine));
        }

        public void Render(string html, string uri, string contentType) => Render(html);
        public void Render(byte[] data) => Render(System.Text.Encoding.UTF8.GetString(data));
        public void Go(string url)
        {
            Uri page;
            Render(Uri.TryCreate(url, UriKind.Absolute, out page) && page.IsFile ? File.ReadAllText(page.LocalPath) : "");
        }
        public void Go(string url, LoadFlags flags) => Go(url);

        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void ExecuteScript(string script) { }
        public bool Initialized => true;
        public IWindow Window => null;
        public IDocument Document => null;
        public bool Offline { get; set; }
        public INavigation Navigation => this;
        public bool CanGoBack => false;
        public bool CanGoForward => false;
        public int HistoryCount => 0;
        public bool Back() => false;
        public bool Forward() => false;
        public void Home() { }
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        public void Stop() { }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
    }
}
