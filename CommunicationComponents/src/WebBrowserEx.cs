/*
 * WebBrowserEx extends the WinForms WebBrowser with six events fed by the browser's
 * DWebBrowserEvents2 connection point. CreateSink connects a WebBrowserEventSink after the base
 * sink is set up, and DetachSink disconnects it before the base tears its own sink down. The sink
 * calls the protected On* methods here, and each one invokes the delegate stored in its backing
 * field. Each event stores handlers through a lock-free compare-and-swap loop instead of a lock.
 * For the two navigating events, the args' Cancel value is returned through an out parameter so
 * the sink can report it to the browser.
 */
using System;

using System.Runtime.CompilerServices;


using System.Security.Permissions;

using System.Windows.Forms;

namespace CommunicationComponents
{
    public partial class WebBrowserEx : WebBrowser
    {
        /// <summary>
        /// The cookie for the connection made in CreateSink; when it is non-null, a connection
        /// exists and DetachSink must disconnect it.
        /// </summary>
        private AxHost.ConnectionPointCookie m_cookie;

        /// <summary>
        /// Keeps a managed reference to the sink object that was advised to the connection point.
        /// </summary>
        private WebBrowserEventSink m_adviseSink;

        /// <summary>
        /// Backing delegate fields hold null when no handler is attached; the accessors replace
        /// them with new delegate instances and never mutate them in place.
        /// </summary>
        private WebBrowserNavigateErrorEventHandler m_navigateError;

        private WebBrowserDownloadCompleteEventHandler m_downloadComplete;

        private WebBrowserRefreshEventHandler m_refresh;

        private WebBrowserRefresh2EventHandler m_refresh2;

        private EventHandler<WebBrowserExtendedNavigatingEventArgs> m_beforeNavigate;

        private EventHandler<WebBrowserExtendedNavigatingEventArgs> m_beforeNewWindow;

        /// <summary>
        /// The operation triggered when the navigation to a resource has failed.
        /// </summary>
        public event WebBrowserNavigateErrorEventHandler NavigateError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // The lock-free add reads the current list, builds a combined delegate, and
                // publishes it only if the field still holds the list that was read. If another
                // thread changed the field, CompareExchange returns the newer value and the loop
                // retries from it. For example, two threads adding A and B to null at once: one
                // stores A, the other gets A back, retries, and stores A+B.
                WebBrowserNavigateErrorEventHandler eventHandler = m_navigateError;
                WebBrowserNavigateErrorEventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    WebBrowserNavigateErrorEventHandler eventHandler3 = (WebBrowserNavigateErrorEventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_navigateError, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Removal uses the same retry loop. Delegate.Remove returns the list unchanged if
                // value is not in it, and returns null once the last handler is gone, which makes
                // OnNavigateError skip invocation.
                WebBrowserNavigateErrorEventHandler eventHandler = m_navigateError;
                WebBrowserNavigateErrorEventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    WebBrowserNavigateErrorEventHandler eventHandler3 = (WebBrowserNavigateErrorEventHandler)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_navigateError, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Raised from OnDownloadComplete, which invokes handlers with no sender and no arguments.
        /// </summary>
        public event WebBrowserDownloadCompleteEventHandler DownloadComplete
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                WebBrowserDownloadCompleteEventHandler eventHandler = m_downloadComplete;
                WebBrowserDownloadCompleteEventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    WebBrowserDownloadCompleteEventHandler eventHandler3 = (WebBrowserDownloadCompleteEventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_downloadComplete, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                WebBrowserDownloadCompleteEventHandler eventHandler = m_downloadComplete;
                WebBrowserDownloadCompleteEventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    WebBrowserDownloadCompleteEventHandler eventHandler3 = (WebBrowserDownloadCompleteEventHandler)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_downloadComplete, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Raised from OnRefresh; like DownloadComplete, its handlers are invoked with no
        /// arguments.
        /// </summary>
        public event WebBrowserRefreshEventHandler Refresh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                WebBrowserRefreshEventHandler eventHandler = m_refresh;
                WebBrowserRefreshEventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    WebBrowserRefreshEventHandler eventHandler3 = (WebBrowserRefreshEventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_refresh, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                WebBrowserRefreshEventHandler eventHandler = m_refresh;
                WebBrowserRefreshEventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    WebBrowserRefreshEventHandler eventHandler3 = (WebBrowserRefreshEventHandler)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_refresh, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Raised from OnRefresh2; handlers receive the refresh level by reference, and any
        /// assignment they make flows back through the sink to the browser.
        /// </summary>
        public event WebBrowserRefresh2EventHandler Refresh2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                WebBrowserRefresh2EventHandler eventHandler = m_refresh2;
                WebBrowserRefresh2EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    WebBrowserRefresh2EventHandler eventHandler3 = (WebBrowserRefresh2EventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_refresh2, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                WebBrowserRefresh2EventHandler eventHandler = m_refresh2;
                WebBrowserRefresh2EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    WebBrowserRefresh2EventHandler eventHandler3 = (WebBrowserRefresh2EventHandler)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_refresh2, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Handlers get the target URL and frame name, and the Cancel value left after all handlers
        /// run becomes the sink's cancel result.
        /// </summary>
        public event EventHandler<WebBrowserExtendedNavigatingEventArgs> BeforeNavigate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler = m_beforeNavigate;
                EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler3 = (EventHandler<WebBrowserExtendedNavigatingEventArgs>)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_beforeNavigate, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler = m_beforeNavigate;
                EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler3 = (EventHandler<WebBrowserExtendedNavigatingEventArgs>)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_beforeNavigate, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Handlers get the target URL with a null frame name; the Cancel value left after the
        /// handlers run decides the sink's cancel result.
        /// </summary>
        public event EventHandler<WebBrowserExtendedNavigatingEventArgs> BeforeNewWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler = m_beforeNewWindow;
                EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler3 = (EventHandler<WebBrowserExtendedNavigatingEventArgs>)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_beforeNewWindow, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler = m_beforeNewWindow;
                EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler3 = (EventHandler<WebBrowserExtendedNavigatingEventArgs>)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref m_beforeNewWindow, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        protected override void CreateSink()
        {
            // The base sink is set up first; the sink object must then exist before the cookie is
            // created, because the cookie connects that object.
            base.CreateSink();
            m_adviseSink = new WebBrowserEventSink(this);
            // Connects the sink to the DWebBrowserEvents2 connection point of the underlying
            // ActiveX instance, so the browser starts calling the sink's methods.
            m_cookie = new AxHost.ConnectionPointCookie(base.ActiveXInstance, m_adviseSink, typeof(DWebBrowserEvents2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        protected override void DetachSink()
        {
            // The null check lets DetachSink run when no connection was made, or after an earlier
            // detach, without calling Disconnect again.
            if (m_cookie != null)
            {
                m_cookie.Disconnect();
                // Clearing the cookie marks the connection as gone, so a repeated call skips
                // Disconnect.
                m_cookie = null;
            }
            // This class's connection is torn down before the base detaches its own sink, the
            // reverse of the order in CreateSink.
            base.DetachSink();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnBeforeNewWindow(string url, out bool cancel)
        {
            // The field is copied to a local so a concurrent remove cannot set it to null between
            // the check and the call. The args are built even with no handlers, so cancel always
            // receives a value.
            EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler = m_beforeNewWindow;
            WebBrowserExtendedNavigatingEventArgs e = new WebBrowserExtendedNavigatingEventArgs(url, null);
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            // With no handlers attached, cancel is simply the Cancel value a newly built args
            // object holds.
            cancel = e.Cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnBeforeNavigate(string url, string frame, out bool cancel)
        {
            // Same pattern as OnBeforeNewWindow, except the frame name from the browser is stored
            // in the args too.
            EventHandler<WebBrowserExtendedNavigatingEventArgs> eventHandler = m_beforeNavigate;
            WebBrowserExtendedNavigatingEventArgs webBrowserExtendedNavigatingEventArgs = new WebBrowserExtendedNavigatingEventArgs(url, frame);
            if (eventHandler != null)
            {
                eventHandler(this, webBrowserExtendedNavigatingEventArgs);
            }
            // The sink passes this value straight back to the browser as its cancel flag.
            cancel = webBrowserExtendedNavigatingEventArgs.Cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnDownloadComplete()
        {
            // Handlers are called only when at least one is attached; the call passes no sender or
            // arguments.
            if (m_downloadComplete != null)
            {
                m_downloadComplete();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            // Being virtual, this lets a subclass act on or change e before or instead of the
            // handlers; the sink reads e.Cancel only after this returns.
            if (m_navigateError != null)
            {
                m_navigateError(this, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnRefresh()
        {
            if (m_refresh != null)
            {
                // Invoked without arguments, matching the browser's Refresh callback, which
                // carries none.
                m_refresh();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnRefresh2(ref object level)
        {
            if (m_refresh2 != null)
            {
                // level is passed by reference through the delegate, so a handler's assignment
                // reaches the sink's ref parameter.
                m_refresh2(ref level);
            }
        }
    }
}
