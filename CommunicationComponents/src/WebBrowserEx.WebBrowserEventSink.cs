/*
 * A nested COM event sink receives the hosted browser's DWebBrowserEvents2 callbacks and passes
 * each one to a protected method on the owning WebBrowserEx, which raises the matching .NET event.
 * For callbacks that can be cancelled, the handlers' decision is written back into the ref cancel
 * argument, so the browser sees the result. Deriving from StandardOleMarshalObject makes the sink
 * marshal through the standard COM marshaler instead of being called free-threaded.
 */
using System.Runtime.CompilerServices;

using System.Runtime.InteropServices;

namespace CommunicationComponents
{
    public partial class WebBrowserEx
    {
        private class WebBrowserEventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            /// <summary>
            /// The owning control that every callback forwards to; it is set in the constructor
            /// before CreateSink advises the sink.
            /// </summary>
            private WebBrowserEx m_browser;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public WebBrowserEventSink(WebBrowserEx b)
            {
                m_browser = b;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                // The casts expect url and frame as strings and statusCode as a boxed int; any
                // other boxed type throws InvalidCastException. The incoming cancel value seeds
                // e.Cancel.
                WebBrowserNavigateErrorEventArgs e = new WebBrowserNavigateErrorEventArgs((string)url, (string)frame, (int)statusCode, cancel);
                m_browser.OnNavigateError(e);
                // Handlers can only cancel by changing e.Cancel, which this ref assignment carries
                // back to the browser.
                cancel = e.Cancel;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void BeforeNavigate2(object pDisp, ref object URL, ref object flags, ref object targetFrameName, ref object postData, ref object headers, ref bool cancel)
            {
                // The incoming cancel value is not passed on; the out parameter overwrites it with
                // whatever Cancel holds after the handlers run.
                m_browser.OnBeforeNavigate((string)URL, (string)targetFrameName, out cancel);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void DownloadComplete()
            {
                m_browser.OnDownloadComplete();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void NewWindow3(ref object pDisp, ref bool cancel, uint flags, string urlContext, string url)
            {
                // Only url is forwarded; pDisp, flags and urlContext are not passed on, and the
                // browser sees the handlers' Cancel through the out parameter.
                m_browser.OnBeforeNewWindow(url, out cancel);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Refresh()
            {
                m_browser.OnRefresh();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Refresh2(ref object level)
            {
                // level stays by reference all the way to the handlers, so a handler's assignment
                // reaches the browser.
                m_browser.OnRefresh2(ref level);
            }
        }
    }
}
