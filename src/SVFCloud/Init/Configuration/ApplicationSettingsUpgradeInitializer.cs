/*
 * At startup, logs where the per-user configuration file lives, then runs an upgrade step and an
 * encryption step on the assigned settings object, logging each step that returns true. Settings
 * and NeedUpgradeName must be assigned before Initialize is called.
 */
using NLog;
using DraveNix.Utilities.Configuration;


namespace SVFCloud.Init.Configuration
{
    /// <summary>
    /// アプリケーション設定のアップグレードを行います。
    /// </summary>
    public class ApplicationSettingsUpgradeInitializer : IApplicationInitializer
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// アプリケーション設定を取得または設定します。
        /// </summary>
        /// <value>
        /// アプリケーション設定。
        /// </value>
        public System.Configuration.ApplicationSettingsBase Settings { get; set; }
        /// <summary>
        /// ユーザー設定スコープのアップグレードが必要であるか判断する設定名を取得または設定します。
        /// </summary>
        /// <value>
        /// ユーザー設定スコープのアップグレードが必要であるか判断する設定名。
        /// </value>
        public string NeedUpgradeName { get; set; }
        /// <summary>
        /// 初期化を行います。
        /// </summary>
        public void Initialize()
        {
            // PerUserRoamingAndLocal selects the local per-user config file; if no configuration
            // or path comes back, the literal "null" is logged instead.
            logger.Info(
                "Local user config path: {0}",
                System.Configuration
                    .ConfigurationManager
                    .OpenExeConfiguration(
                        System.Configuration
                            .ConfigurationUserLevel
                            .PerUserRoamingAndLocal
                     )
                    ?.FilePath
                ?? "null");
            if (Settings.TryUpgradeUserSettings(NeedUpgradeName))
            {
                logger.Info("Upgrade UserSettings.");
            }
            // The encryption step always runs after the upgrade step, whatever the upgrade step
            // returned.
            if (Settings.TryEncryptUserSettings())
            {
                logger.Info("Encrypt UserSettings.");
            }
        }
    }
}
