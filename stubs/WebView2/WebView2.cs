// Stand-in for the WebView2 browser control, which is Windows-only. It renders no pages:
// it keeps the back/forward history and shows the address as text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class CoreWebView2CreationProperties
    {
    }

    public class WebView2 : Control, ISupportInitialize
    {
        private readonly List<string> history = new List<string>();
        private int current = -1;
        private Uri source;

        public WebView2()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        // Null until EnsureCoreWebView2Async (or the first Source) creates it, as in the real control.
        [Browsable(false)]
        public CoreWebView2 CoreWebView2 { get; private set; }

        public bool AllowExternalDrop { get; set; } = true;

        public CoreWebView2CreationProperties CreationProperties { get; set; }

        public Color DefaultBackgroundColor { get; set; } = Color.White;

        public double ZoomFactor { get; set; } = 1.0;

        // Setting it navigates. As in the real control the navigation events come afterwards
        // from the message loop, not from inside the setter.
        public Uri Source
        {
            get { return source; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                if (CoreWebView2 == null)
                {
                    CoreWebView2 = new CoreWebView2();
                }
                source = value;
                string address = value.IsAbsoluteUri ? value.AbsoluteUri : value.OriginalString;
                Later(delegate
                {
                    history.RemoveRange(current + 1, history.Count - current - 1);
                    history.Add(address);
                    Show(history.Count - 1);
                });
            }
        }

        // Already complete, so `await EnsureCoreWebView2Async(env)` on the UI thread carries straight on.
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2();
            }
            return Task.CompletedTask;
        }

        public void GoBack()
        {
            Later(delegate
            {
                if (current > 0)
                {
                    Show(current - 1);
                }
            });
        }

        public void GoForward()
        {
            Later(delegate
            {
                if (current < history.Count - 1)
                {
                    Show(current + 1);
                }
            });
        }

        // What the page's window.chrome.webview.postMessage does. No page runs here, so the caller
        // posts in its place; as in the real control the event comes from the message loop.
        public void PostMessageFromPage(string message)
        {
            Later(delegate
            {
                WebMessageReceived?.Invoke(this, new CoreWebView2WebMessageReceivedEventArgs(message));
            });
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(DefaultBackgroundColor);
            using (Brush brush = new SolidBrush(ForeColor))
            {
                Rectangle area = ClientRectangle;
                area.Inflate(-4, -4);
                e.Graphics.DrawString(Text, Font, brush, area);
            }
        }

        // Runs the step from the UI thread's message loop when there is one (so handlers added
        // just after setting Source still see the events); otherwise runs it now.
        private void Later(Action step)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            if (context is WindowsFormsSynchronizationContext)
            {
                context.Post(delegate
                {
                    if (!IsDisposed)
                    {
                        step();
                    }
                }, null);
            }
            else
            {
                step();
            }
        }

        private void Show(int index)
        {
            current = index;
            string address = history[index];
            source = new Uri(address, UriKind.RelativeOrAbsolute);
            NavigationStarting?.Invoke(this, new CoreWebView2NavigationStartingEventArgs(address));
            Text = address;
            Invalidate();
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs());
        }
    }
}
