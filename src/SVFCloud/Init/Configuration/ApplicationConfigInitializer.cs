/*
 * Loads setting.json from ConfigDirectory into the shared ApplicationConfig.Default;
 * ConfigDirectory has to be set first, because Path.Combine throws on null.
 */
using System.IO;
using SVFCloud.Configuration;

namespace SVFCloud.Init.Configuration
{
    public class ApplicationConfigInitializer : IApplicationInitializer
    {
        /// <summary>
        /// アプリケーションフォルダを設定します。
        /// </summary>
        public string ConfigDirectory { get; set; }

        public void Initialize()
        {
            var filePath = Path.Combine(ConfigDirectory, "setting.json");
            ApplicationConfig.Default.Load(filePath);
        }
    }
}
