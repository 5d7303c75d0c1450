using System;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// <see cref="WebBrowser2.NavigateError"/> イベントのデータです。
    /// </summary>
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        /// <summary>失敗した URL。</summary>
        public string Url { get; }

        /// <summary>フレーム名。フレームでないときは null。</summary>
        public string Frame { get; }

        /// <summary>HTTP のステータスコード、または WinINet / URLMON のエラーコード。</summary>
        public int StatusCode { get; }

        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode)
        {
            Url = url;
            Frame = frame;
            StatusCode = statusCode;
        }
    }
}
