/*
 * Replaces the active NLog configuration with NLog.config from ConfigDirectory when that file
 * exists, and otherwise leaves logging as it is. NLog configuration errors and I/O errors are
 * logged as warnings and the current configuration stays, because SwitchConfig assigns only after
 * the file has parsed.
 */
using System;
using System.IO;
using NLog;
using NLog.Config;

namespace SVFCloud.Init.NLog
{
    public class NLogConfigInitializer : IApplicationInitializer
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        public string ConfigDirectory { get; set; }

        public void Initialize()
        {
            var filePath = System.IO.Path.Combine(ConfigDirectory, "NLog.config");

            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return;
            }

            logger.Trace("Find Config File: {0}", filePath);
            try
            {
                // The file can disappear between the existence check and parsing; the resulting
                // FileNotFoundException is ignored without logging.
                SVFCloud.NLog.LogManagerExtensions.SwitchConfig(() =>
                {
                    return new XmlLoggingConfiguration(filePath);
                });
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception e)
                when (e is NLogConfigurationException
                        || e is IOException)
            {
                logger.Warn(e, "ログ設定の読み込みに失敗しました: {0}", e.Message);
            }
        }
    }
}
