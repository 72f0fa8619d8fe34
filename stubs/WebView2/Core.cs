// Stand-in for the WebView2 browser control, which is Windows-only. It renders no pages:
// it keeps the back/forward history and shows the address as text.
// These are the Core types the forms use, with the package's names and member shapes.
using System;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2EnvironmentOptions
    {
    }

    public class CoreWebView2Environment
    {
        internal CoreWebView2Environment()
        {
        }

        // Nothing to start here, so the task is already complete: awaiting it on the UI thread
        // carries straight on.
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null, CoreWebView2EnvironmentOptions options = null)
        {
            return Task.FromResult(new CoreWebView2Environment());
        }
    }

    public class CoreWebView2
    {
        internal CoreWebView2()
        {
            Settings = new CoreWebView2Settings();
        }

        public CoreWebView2Settings Settings { get; }
    }

    public class CoreWebView2Settings
    {
        internal CoreWebView2Settings()
        {
        }

        public bool AreDefaultContextMenusEnabled { get; set; } = true;

        public bool AreDevToolsEnabled { get; set; } = true;
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        internal CoreWebView2NavigationStartingEventArgs(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        internal CoreWebView2NavigationCompletedEventArgs()
        {
        }
    }

    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        private readonly string message;

        internal CoreWebView2WebMessageReceivedEventArgs(string message)
        {
            this.message = message;
        }

        public string TryGetWebMessageAsString()
        {
            return message;
        }
    }
}
