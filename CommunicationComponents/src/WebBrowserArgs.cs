#pragma warning disable 1591
using System;
using System.ComponentModel;
namespace CommunicationComponents
{
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        private string url;
        private string frame;
        private Int32 statusCode;
        /// <summary>
        /// A plain stored value; nothing in this class acts on it, so any effect depends on whoever
        /// reads it after the event.
        /// </summary>
        private Boolean cancel;
        /// <summary>
        /// WebBrowserNavigateErrorEventArgs
        /// </summary>
        public WebBrowserNavigateErrorEventArgs(String url, String frame, Int32 statusCode, Boolean cancel)
        {
            this.url = url;
            this.frame = frame;
            this.statusCode = statusCode;
            this.cancel = cancel;
        }

        /// <summary>
        /// Url
        /// </summary>
        public String Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// Frame
        /// </summary>
        public String Frame
        {
            get { return frame; }
            set { frame = value; }
        }
        /// <summary>
        /// StatusCode
        /// </summary>
        public Int32 StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }
        /// <summary>
        /// Cancel
        /// </summary>
        public Boolean Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }
    }
    /// <summary>
    /// Cancel comes from CancelEventArgs and starts false, since the constructor calls the base
    /// class's parameterless constructor.
    /// </summary>
    public class WebBrowserExtendedNavigatingEventArgs : CancelEventArgs
    {
        private String url;
        private String frame;
        /// <summary>
        /// Url
        /// </summary>
        public String Url
        {
            // There is no setter, so URL and frame keep the values given to the constructor.
            get { return url; }
        }
        /// <summary>
        /// Frame
        /// </summary>
        public String Frame
        {
            get { return frame; }
        }
        /// <summary>
        /// WebBrowserExtendedNavigatingEventArgs
        /// </summary>
        public WebBrowserExtendedNavigatingEventArgs(string url, string frame)
        {
            this.url = url;
            this.frame = frame;
        }
    }
}
#pragma warning restore 1591
