/*
 * Extends the WinForms browser control in two ways. CreateSink connects an EventSink to the
 * ActiveX control's DWebBrowserEvents2 events and keeps the returned cookie, and the sink turns
 * each NavigateError callback into the NavigateError event. DetachSink disposes the cookie before
 * the base detach runs. CreateWebBrowserSiteBase returns a WebBrowser2Site so that derived classes
 * can extend the site.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DraveNix.Utilities.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.SHDocVw;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// <see cref="WebBrowser"/> に、ナビゲーションの失敗を知らせる <see cref="NavigateError"/> イベントと、
    /// 派生クラスで拡張できるサイト (<see cref="WebBrowser2Site"/>) を加えます。
    /// </summary>
    public class WebBrowser2 : WebBrowser
    {
        private ConnectionPointCookie cookie;

        /// <summary>
        /// ナビゲーションが失敗したときに発生します。
        /// </summary>
        public event EventHandler<WebBrowserNavigateErrorEventArgs> NavigateError;

        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            NavigateError?.Invoke(this, e);
        }

        protected override WebBrowserSiteBase CreateWebBrowserSiteBase()
        {
            return new WebBrowser2Site(this);
        }

        /// <summary>
        /// ActiveX コントロールの DWebBrowserEvents2 に接続します。
        /// </summary>
        protected override void CreateSink()
        {
            base.CreateSink();
            // The cookie is kept so that DetachSink can dispose it.
            cookie = new ConnectionPointCookie(ActiveXInstance, new EventSink(this), typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            // The null check covers a detach with no earlier connection, and clearing the field
            // stops a second detach from disposing the same cookie again.
            cookie?.Dispose();
            cookie = null;
            base.DetachSink();
        }

        /// <summary>
        /// <see cref="WebBrowser2"/> のサイトです。派生クラスで COM インターフェイスを加えて拡張します。
        /// </summary>
        protected class WebBrowser2Site : WebBrowserSite
        {
            public WebBrowser2Site(WebBrowser2 host) : base(host)
            {
            }
        }

        /// <summary>
        /// Receives DWebBrowserEvents2 from the ActiveX control and raises them on the browser.
        /// </summary>
        private class EventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly WebBrowser2 owner;

            public EventSink(WebBrowser2 owner)
            {
                this.owner = owner;
            }

            public void NavigateError(object pDisp, ref object URL, ref object frame, ref object statusCode, ref bool cancel)
            {
                // The casts need URL and frame to be strings or null and statusCode to be a boxed
                // int; any other type throws InvalidCastException. cancel is left unchanged.
                owner.OnNavigateError(new WebBrowserNavigateErrorEventArgs((string)URL, (string)frame, (int)statusCode));
            }
        }
    }
}
