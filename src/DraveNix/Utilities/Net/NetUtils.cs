/*
 * Finds a free TCP port by binding a loopback listener to port 0, letting the operating system
 * choose a port, reading that port back and releasing it.
 */
using System.Net;
using System.Net.Sockets;

namespace DraveNix.Utilities.Net
{
    /// <summary>
    /// ネットワーク物理層機能を提供します。
    /// </summary>
    public static class NetUtils
    {
        /// <summary>
        /// 利用可能な一時空きポート番号を取得します。
        /// </summary>
        /// <returns>ポート番号。</returns>
        public static int GetRandomUnusedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                return ((IPEndPoint)listener.LocalEndpoint).Port;
            }
            finally
            {
                // Once stopped, the port is free again but is not reserved for the caller.
                listener.Stop();
            }
        }
    }
}
