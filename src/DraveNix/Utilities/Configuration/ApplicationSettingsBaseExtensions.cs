/*
 * Upgrades user settings from an earlier version when a boolean flag setting says an upgrade is
 * still needed, then clears that flag and saves. The TryUpgradeUserSettings overloads narrow step
 * by step from an expression, to a property name, to a callback: the callback is called with null
 * to read the flag and with false to clear it. UpgradeForce first calls
 * ApplicationSettingsBase.Upgrade. If that throws UnauthorizedAccessException, it upgrades
 * provider by provider, sends LocalFileSettingsProvider through
 * ForceSaveLocalFileSettingsProvider, and then reloads. Progress and failures go to the shared
 * configuration trace source under the TraceEventId values.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq.Expressions;
using DraveNix.Utilities.Configuration.Internal;
using DraveNix.Utilities.Diagnostics;
using DraveNix.Utilities.Linq.Expressions;

namespace DraveNix.Utilities.Configuration
{
    /// <summary>
    /// <see cref="ApplicationSettingsBase"/> のための拡張メソッドを提供します。
    /// </summary>
    public static partial class ApplicationSettingsBaseExtensions
    {
        private static readonly TraceSource logger = ConfigurationTraceSource.Default;

        /// <summary>
        /// Values run from 9 to 12 (EndIndex), so they never overlap the 1 to 7 range of
        /// ConfigurationExtensions.TraceEventId on the same trace source.
        /// </summary>
        internal enum TraceEventId
        {
            /// <summary>
            /// <see cref="ApplicationSettingsBaseExtensions.TryUpgradeUserSettings(ApplicationSettingsBase, Func{bool?, bool})"/> メソッドのイベント ID を示します。
            /// </summary>
            TryUpgrade = 9,

            /// <summary>
            /// <see cref="ApplicationSettingsBaseExtensions.RetryUpgrade(ApplicationSettingsBase)"/> メソッドのイベント ID を示します。
            /// </summary>
            RetryUpgrade,

            /// <summary>
            /// <see cref="ApplicationSettingsBaseExtensions.TryEncryptUserSettings(ApplicationSettingsBase, string, ConfigurationSaveMode)"/> メソッドのイベント ID を示します。
            /// </summary>
            TryEncrypt,

            /// <summary>
            /// <see cref="TraceEventId"/> 列挙型で使用される終端インデックスの値を表します。
            /// </summary>
            EndIndex,
        }

        /// <summary>
        /// ユーザー設定を以前の設定に更新します。
        /// </summary>
        /// <param name="settings">アクセスする設定値を格納しているオブジェクト。</param>
        /// <param name="propertyExpression">更新を検査するプロパティを取得するための式。</param>
        /// <returns>
        /// ユーザー設定が更新された場合は <c>true</c>。
        /// </returns>
        public static bool TryUpgradeUserSettings(
            this ApplicationSettingsBase settings, Expression<Func<bool>> propertyExpression)
        {
            // The resolved name is used as a settings key by the string overload, which casts the
            // stored value to bool, so the expression must name a bool setting.
            string name = propertyExpression.GetMemberName();

            return settings.TryUpgradeUserSettings(name);
        }

        /// <summary>
        /// ユーザー設定を以前の設定に更新します。
        /// </summary>
        /// <param name="settings">アクセスする設定値を格納しているオブジェクト。</param>
        /// <param name="propertyName">更新を検査するアプリケーション設定コレクション 内の指定した設定プロパティを取得するキー。</param>
        /// <returns>
        /// ユーザー設定が更新された場合は <c>true</c>。
        /// </returns>
        public static bool TryUpgradeUserSettings(this ApplicationSettingsBase settings, string propertyName)
        {
            // The callback reads the flag when given null; when given a value, it stores that
            // value first and then reads it back. For example, v = false writes false and returns
            // false.
            return settings.TryUpgradeUserSettings(
                v =>
                {
                    if (v != null)
                    {
                        // A bool? with a value boxes as a plain bool, so the (bool) cast below
                        // still succeeds after this write.
                        settings[propertyName] = v;
                    }

                    // Unboxing throws if the setting holds null or a non-bool value.
                    return (bool)settings[propertyName];
                });
        }

        /// <summary>
        /// ユーザー設定を以前の設定に更新します。
        /// </summary>
        /// <param name="settings">アクセスする設定値を格納しているオブジェクト。</param>
        /// <param name="updateCheck">更新を検査するメソッド。</param>
        /// <remarks>
        /// <para><paramref name="updateCheck"/> の引数は <see cref="Nullable{Boolean}"/> 型です。</para>
        /// <see cref="Nullable{Boolean}"/> を値を渡した場合は更新状態の値であり、
        /// <c>null</c> を渡した場合は内部でのアップグレードに委任することを意味します。</remarks>
        /// <returns>
        /// ユーザー設定が更新された場合は <c>true</c>。
        /// </returns>
        public static bool TryUpgradeUserSettings(
            this ApplicationSettingsBase settings, Func<bool?, bool> updateCheck)
        {
            // ユーザー設定のアップグレードが必要かどうか
            if (!updateCheck(null))
            {
                // The flag reports that no upgrade is needed, so nothing is touched or saved.
                return false;
            }

            // The flag is cleared only after UpgradeForce, so the upgrade cannot overwrite it with
            // the value stored by the previous version; the save then persists both.
            try
            {
                // アップグレード
                settings.UpgradeForce();

                // ユーザー設定を更新済の状態にして保存
                updateCheck(false);
                settings.SaveForce();
            }
            catch (SettingsPropertyNotFoundException)
            {
                throw;
            }

            // Returns true whenever upgrade and save finish without an exception, whether the
            // plain or the fallback upgrade path ran.
            return true;
        }

        /// <summary>
        /// 強制的にアップグレードを行います。
        /// </summary>
        /// <param name="settings">アクセスする設定値を格納しているオブジェクト。</param>
        /// <returns>強制アップグレードを行った場合は <c>true</c>; それ以外は <c>false</c>。</returns>
        public static bool UpgradeForce(this ApplicationSettingsBase settings)
        {
            // The result is inverted: true means only that the fallback path ran and succeeded,
            // and false means the plain Upgrade worked.
            if (TryUpgrade(settings))
            {
                return false;
            }
            else
            {
                return RetryUpgrade(settings);
            }
        }

        private static bool TryUpgrade(ApplicationSettingsBase settings)
        {
            try
            {
                // Only UnauthorizedAccessException leads to the fallback; any other exception goes
                // straight to the caller of UpgradeForce.
                settings.Upgrade();
                return true;
            }
            catch (UnauthorizedAccessException e)
            {
                logger.TraceInformation(
                    TraceEventId.TryUpgrade, "ApplicationSettingsBase.Upgrade() でセキュリティエラーが発生しました: {0}", e.Message, e);
            }

            return false;
        }

        private static bool RetryUpgrade(ApplicationSettingsBase settings)
        {
            // The type name is used only in the log messages.
            string settingType = settings.GetType().Name;

            logger.TraceInformation(TraceEventId.RetryUpgrade, "強制アップグレードします: {0}", settingType);

            try
            {
                // A failure is logged as an error and then rethrown unchanged, so the caller still
                // sees it.
                var ret = RetryUpgradeCore(settings);
                logger.TraceInformation(TraceEventId.RetryUpgrade, "強制アップグレードに成功しました: {0}", settingType);
                return ret;
            }
            catch (Exception e)
            {
                logger.TraceError(TraceEventId.RetryUpgrade, "強制アップグレードに失敗しました: {0}, error={1}", settingType, e);
                throw;
            }
        }

        /// <summary>
        /// Returns false only when there is no property collection at all; otherwise it returns
        /// true, even when no provider had anything to upgrade.
        /// </summary>
        private static bool RetryUpgradeCore(ApplicationSettingsBase settings)
        {
            // プロパティがないのでアップグレード処理はスキップ
            if (settings.Properties == null)
            {
                return false;
            }

            // Each provider is upgraded with only the properties bound to it, so it never receives
            // another provider's settings.
            foreach (SettingsProvider provider in settings.Providers.ToEnumerable())
            {
                // アップグレード機能がないプロバイダはスキップ
                var upgradeProvider = provider as IApplicationSettingsProvider;
                // Providers that do not implement IApplicationSettingsProvider are skipped.
                if (upgradeProvider == null)
                {
                    continue;
                }

                // 該当プロバイダのプロパティのみ取得
                SettingsPropertyCollection props = GetPropertiesForProvider(settings, provider);

                // アップグレード
                Upgrade(upgradeProvider, settings, props);
            }

            // アップグレード後の設定を再取得
            settings.Reload();

            // Reload has already discarded the cached values, so later reads return the upgraded
            // data.
            return true;
        }

        /// <summary>
        /// Matching uses reference equality on the provider instance; a null settings object or
        /// null Properties gives an empty collection, not null.
        /// </summary>
        private static SettingsPropertyCollection GetPropertiesForProvider(SettingsBase settings, SettingsProvider provider)
        {
            var properties = new SettingsPropertyCollection();

            SettingsPropertyCollection props = settings != null ? settings.Properties : null;
            if (props != null)
            {
                foreach (SettingsProperty setting in props.ToEnumerable())
                {
                    if (ReferenceEquals(setting.Provider, provider))
                    {
                        properties.Add(setting);
                    }
                }
            }

            return properties;
        }

        private static  bool Upgrade(IApplicationSettingsProvider provider, SettingsBase settings, SettingsPropertyCollection properties)
        {
            // An empty property set leaves the provider untouched and returns false.
            if (properties.Count <= 0)
            {
                return false;
            }

            // LocalFileSettingsProvider は強制保存したいので専用処理
            var localFileProvider = provider as LocalFileSettingsProvider;
            // LocalFileSettingsProvider takes a separate path so that its upgrade is performed by
            // the force-save wrapper.
            if (localFileProvider != null)
            {
                UpgradeLocal(localFileProvider, settings.Context, properties);
            }
            else
            {
                provider.Upgrade(settings.Context, properties);
            }

            return true;
        }

        private static void UpgradeLocal(
            LocalFileSettingsProvider provider, SettingsContext context, SettingsPropertyCollection properties)
        {
            // A new wrapper is built around the given provider for each call, and Initialize runs
            // on it before Upgrade.
            var p = new ForceSaveLocalFileSettingsProvider(provider);
            p.Initialize(null, null);
            p.Upgrade(context, properties);
        }
    }
}
