/*
 * Helpers around NLog's global LogManager. SwitchConfig installs a configuration built by a
 * caller-supplied factory and leaves logging unchanged when the factory returns null. GetConfig
 * finds NLog.config in the directory named by a variable of the currently active configuration and
 * parses it. A bootstrap configuration can thus point to a project-specific one, and GetConfig can
 * be passed straight to SwitchConfig.
 */
using System;
using System.Collections.Generic;
using System.IO;
using global::NLog;
using global::NLog.Config;

namespace SVFCloud.NLog
{
    public static class LogManagerExtensions
    {
        private static global::NLog.Logger logger = global::NLog.LogManager.GetCurrentClassLogger();

        private const string PROJECT_DIR_VARIABLE = "projectPath";
        private const string FILE_NAME = "NLog.config";

        public static void SwitchConfig(Func<LoggingConfiguration> logConfigProvider)
        {
            var logConfig = logConfigProvider();
            if (logConfig == null)
            {
                logger.Debug("Cannot switch Log Config.");
                return;
            }

            // Assigning LogManager.Configuration reconfigures existing loggers, including this
            // class's own, so the following Debug line already goes through the new rules.
            LogManager.Configuration = logConfig;
            logger.Debug("Switch Log Config.");
            logger.Trace("LogManager.Configuration: {0}", logConfig);
        }

        public static LoggingConfiguration GetConfig()
        {
            return GetConfig(PROJECT_DIR_VARIABLE, FILE_NAME);
        }

        public static LoggingConfiguration GetConfig(string variableName, string fileName)
        {
            var filePath = GetConfigFilePath(variableName, fileName);
            // An empty path and a missing file both surface as FileNotFoundException carrying the
            // path that was tried.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new FileNotFoundException("Config file is not found.", filePath);
            }
            logger.Trace("Find Config File: {0}", filePath);
            return new XmlLoggingConfiguration(filePath);
        }

        /// <summary>
        /// NLog.config ファイルのパスを取得します。
        /// </summary>
        /// <param name="variableName">
        /// プロジェクトのディレクトリへのパスがあるプロパティ名。
        /// NLog の設定内での値を使用します。
        /// </param>
        /// <param name="fileName">ログ設定ファイルのパス。</param>
        /// <returns></returns>
        public static string GetConfigFilePath(string variableName = "projectPath", string fileName = "NLog.config")
        {
            // At least one argument is needed. With fileName null, the variable's value is
            // returned as the path; with variableName null, the file name is combined with an
            // empty directory and so returned as is.
            if (variableName == null && fileName == null)
            {
                throw new ArgumentNullException("Either argument must be specified.");
            }

            try
            {
                string configDir = string.Empty;
                if (variableName != null)
                {
                    // An undefined variable makes the Variables lookup throw KeyNotFoundException,
                    // which is logged and rethrown below.
                    configDir = LogManager.Configuration.GetVariableValue(variableName);
                    logger.Trace("Get Variable: {0}={1}", variableName, configDir);
                }

                if (fileName == null)
                {
                    return configDir;
                }

                // Example: a variable rendering to conf with the default file name gives
                // conf\NLog.config on Windows.
                return System.IO.Path.Combine(configDir, fileName);
            }
            catch (KeyNotFoundException e)
            {
                // Logged only at Debug and rethrown, so the caller decides whether a missing
                // variable matters.
                logger.Debug(e, "'{0}' variable is not found", variableName);
                throw;
            }
        }
    }
}
