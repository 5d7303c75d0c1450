/*
 * Applies XML override files from ConfigDirectory to the given settings object. One
 * SettingsOverrideXmlLoader, carrying a copy of ExcludeNames, reads setting.xml and then
 * setting.1.xml through setting.9.xml in that order. A value in a later file therefore replaces
 * the same value from an earlier one, and absent files are skipped.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using SVFCloud.Serialization.Configuration;
using NLog;

namespace SVFCloud.Init.Configuration
{
    public class ApplicationSettingsOverrideInitializer : IApplicationInitializer
    {
        public string ConfigDirectory { get; set; }

        public ApplicationSettingsBase Settings { get; set; }

        public IList<string> ExcludeNames { get; set; }

        public void Initialize()
        {
            LoadSettingsOverride(Settings);
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private void LoadSettingsOverride(ApplicationSettingsBase settings)
        {
            var loader = new SettingsOverrideXmlLoader
            {
                ExcludeNames = ExcludeNames?.ToList()
            };
            // With SkipAction false, each file's after-action attribute runs once its values are
            // saved, so a file may be renamed or deleted after loading.
            loader.SkipAction = false;
            LoadUserSettingsOverride(loader, settings);
        }

        private void LoadUserSettingsOverride(SettingsOverrideXmlLoader loader, ApplicationSettingsBase settings)
        {
            // Ten fixed names: i = 0 gives setting.xml and i = 3 gives setting.3.xml; gaps in the
            // numbering do not end the loop.
            for (int i = 0; i < 10; i++)
            {
                var fileName = i == 0 ? $"setting.xml" : $"setting.{i}.xml";
                var path = Path.Combine(ConfigDirectory, fileName);
                LoadUserSettingsOverride(loader, settings, path);
            }
        }

        private static void LoadUserSettingsOverride(SettingsOverrideXmlLoader loader, ApplicationSettingsBase settings, string path)
        {
            // The loader checks existence too; this check keeps absent files out of the Info log.
            if (!File.Exists(path))
            {
                return;
            }
            logger.Info("Load the Local 'setting.xml': path={0}", path);
            loader.Load(path, settings);
            logger.Info("Finish to the Load 'setting.xml'.");
        }
    }
}
