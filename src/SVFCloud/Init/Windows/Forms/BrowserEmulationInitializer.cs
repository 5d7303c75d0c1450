/*
 * Sets the web browser control's emulation level at startup through WebBrowserSupport, logging the
 * value used and logging any failure as a warning instead of throwing.
 */
using NLog;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.SHDocVw;
using System;

namespace SVFCloud.Init.Windows.Forms
{
    public class BrowserEmulationInitializer : IApplicationInitializer
    {
        const int EDGE_VERSION = 11001;

        public void Initialize() {
            try {
                logger.Info( "BrowserEmulation: {0}", Version );
                WebBrowserSupport.SetBrowserEmulation( Version, true );
            }
            catch ( Exception e ) {
                logger.Warn( "Error SetBrowserEmulation: {0}", e.Message, e );
            }
        }
        static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Defaults to EDGE_VERSION and must be changed before Initialize runs to take effect.
        /// </summary>
        public int Version { get; set; } = EDGE_VERSION;
    }
}
