/*
 * Overwrites the process-wide ServicePointManager protocol setting with TLS 1.0, 1.1 and 1.2,
 * which then applies to later HttpWebRequest and WebClient connections in this process.
 */
using System.Net;
using SVFCloud.Init;

namespace SVFCloud.Web.Init.Net
{
    /// <summary>
    /// SSL/TLS 使用プロトコルの初期化を行います。
    /// </summary>
    public class SecurityProtocolInitializer : IApplicationInitializer
    {
        /// <summary>
        /// 初期化を行います。
        /// </summary>
        public void Initialize()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }
    }
}
