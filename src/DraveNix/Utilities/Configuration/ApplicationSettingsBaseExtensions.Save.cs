using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using DraveNix.Utilities.Diagnostics;

namespace DraveNix.Utilities.Configuration
{
    public static partial class ApplicationSettingsBaseExtensions
    {
        /// <summary>
        /// ユーザー設定のセクショングループ名。
        /// </summary>
        internal const string USER_SETTINGS_GROUP_NAME = "userSettings";

        /// <summary>
        /// ユーザー設定を保存し、アクセスが拒否された場合は強制的に保存します。
        /// </summary>
        /// <param name="settings">保存する設定値を格納しているオブジェクト。</param>
        /// <returns>強制保存を行った場合は <c>true</c>; それ以外は <c>false</c>。</returns>
        public static bool SaveForce(this ApplicationSettingsBase settings)
        {
            // Same shape as UpgradeForce: a normal save that succeeds returns false.
            try
            {
                settings.Save();
                return false;
            }
            catch (UnauthorizedAccessException)
            {
            }

            // Per provider, as SettingsBase.Save does, with LocalFileSettingsProvider sent
            // through the force-save wrapper.
            foreach (SettingsProvider provider in settings.Providers.ToEnumerable())
            {
                var names = new HashSet<string>(GetPropertiesForProvider(settings, provider).ToEnumerable().Select(p => p.Name));
                var values = new SettingsPropertyValueCollection();
                foreach (var value in settings.PropertyValues.Cast<SettingsPropertyValue>().Where(v => names.Contains(v.Name)))
                {
                    values.Add(value);
                }
                if (values.Count <= 0)
                {
                    continue;
                }

                var localFileProvider = provider as LocalFileSettingsProvider;
                if (localFileProvider != null)
                {
                    var p = new ForceSaveLocalFileSettingsProvider(localFileProvider);
                    p.Initialize(null, null);
                    p.SetPropertyValues(settings.Context, values);
                }
                else
                {
                    provider.SetPropertyValues(settings.Context, values);
                }
            }

            return true;
        }

        /// <summary>
        /// ユーザー設定のセクションを暗号化し、ユーザー構成ファイルに書き込みます。
        /// </summary>
        /// <param name="settings">暗号化する設定値を格納しているオブジェクト。</param>
        /// <param name="protectionProvider">暗号化プロバイダの名前。</param>
        /// <param name="saveMode">セクションの保存方法。</param>
        /// <returns>暗号化して保存した場合は <c>true</c>; 既に暗号化済みなどで何もしなかった場合や error の場合は <c>false</c>。</returns>
        public static bool TryEncryptUserSettings(
            this ApplicationSettingsBase settings,
            string protectionProvider = ConfigurationSectionProtector.DEFAULT_PROTECTION_PROVIDER,
            ConfigurationSaveMode saveMode = ConfigurationSaveMode.Modified)
        {
            // As the returns say, an error gives false. Under Mono the protected save throws
            // (XmlException "Root element is missing"), and start-up must go on.
            try
            {
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                return config.TryEncryptUserSection(USER_SETTINGS_GROUP_NAME, GetSectionName(settings.Context, settings), protectionProvider, saveMode);
            }
            catch (Exception e)
            {
                logger.TraceWarning(TraceEventId.TryEncrypt, "ユーザー設定の暗号化に失敗しました: {0}, error={1}", settings.GetType().Name, e);
                return false;
            }
        }

        /// <summary>
        /// Under Mono a setting that still holds its default has no serialized value, and Mono's
        /// LocalFileSettingsProvider writes it as an empty value, which a reload then reads instead
        /// of the default. From now on each save of <paramref name="settings"/> first sets such a
        /// value to itself, so that it is serialized as on Windows.
        /// </summary>
        public static void KeepDefaultValuesOnSave(this ApplicationSettingsBase settings)
        {
            settings.SettingsSaving += (sender, e) =>
            {
                foreach (SettingsPropertyValue value in settings.PropertyValues)
                {
                    // Reading the value first gives a setting that nothing has read yet its default.
                    var current = value.PropertyValue;
                    if (value.UsingDefaultValue)
                    {
                        value.PropertyValue = current;
                    }
                }
            };
        }

        /// <summary>
        /// <see cref="SettingsProviderCollection"/> を走査可能なコレクションに変換します。
        /// </summary>
        public static IEnumerable<SettingsProvider> ToEnumerable(this SettingsProviderCollection providers)
        {
            return providers.Cast<SettingsProvider>();
        }

        /// <summary>
        /// <see cref="SettingsPropertyCollection"/> を走査可能なコレクションに変換します。
        /// </summary>
        public static IEnumerable<SettingsProperty> ToEnumerable(this SettingsPropertyCollection properties)
        {
            return properties.Cast<SettingsProperty>();
        }

        /// <summary>
        /// The section of a settings class is named after its settings group, which is the class's
        /// full name unless <see cref="SettingsGroupNameAttribute"/> says otherwise.
        /// </summary>
        internal static string GetSectionName(SettingsContext context, object settings = null)
        {
            return context?["GroupName"] as string ?? settings?.GetType().FullName;
        }
    }
}
