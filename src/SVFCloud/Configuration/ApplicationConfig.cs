/*
 * Reads a JSON settings file into a parsed document and answers typed lookups from it, falling
 * back to a caller-supplied default. Callers share the Default instance, and until Load succeeds
 * every Get returns the fallback without touching any parsed data.
 */
using System;
using System.IO;
using System.Text;
using Codeplex.Data;
using LogManager = NLog.LogManager;


namespace SVFCloud.Configuration
{
    /// <summary>
    /// <c>setting.json</c> で構成されたアプリケーション設定。
    /// </summary>
    public class ApplicationConfig
    {
        private static readonly global::NLog.ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Stays null until a Load call parses a file; a later failed or skipped Load keeps
        /// whatever was parsed before.
        /// </summary>
        private DynamicJson settings;

        /// <summary>
        /// 既定の設定を取得します。
        /// </summary>
        /// <value>既定の設定。</value>
        public static ApplicationConfig Default { get; } = new ApplicationConfig();
        /// <summary>
        /// 設定値を取得します。
        /// </summary>
        /// <typeparam name="T">値の型。</typeparam>
        /// <param name="name">変数名。</param>
        /// <param name="defaultValue">取り出しに失敗したときの返り値。</param>
        /// <returns>キーに対応する値、または <paramref name="defaultValue"/>。</returns>
        public T Get<T>(string name, T defaultValue = default(T))
        {
            // When nothing is loaded, the default is returned directly; otherwise it is wrapped in
            // a provider and passed to the other overload.
            return settings == null
                ? defaultValue
                : Get<T>(name, () => defaultValue);
        }
        /// <summary>
        /// 設定値を取得します。
        /// </summary>
        /// <typeparam name="T">値の型。</typeparam>
        /// <param name="name">変数名。</param>
        /// <param name="defaultValueProvider">取り出しに失敗したとき返す値を生成する処理。</param>
        /// <returns>キーに対応する値、または <paramref name="defaultValueProvider"/>。</returns>
        public T Get<T>(string name, Func<T> defaultValueProvider)
        {
            // With no parsed settings and a null provider, the result is default(T), for example 0
            // for int or null for string.
            return settings == null
                ? (defaultValueProvider == null
                    ? default(T)
                    : defaultValueProvider.Invoke()
                )
                : settings.Get(name, defaultValueProvider);
        }
        /// <summary>
        /// 設定情報を読み込みます。
        /// </summary>
        /// <param name="path"><c>setting.json</c> のパス。</param>
        public void Load(string path)
        {
            logger.Debug("Load 'setting.json': {0}", path);
            // A missing file is only logged at Debug level and is not reported to the caller.
            if (File.Exists(path) == false)
            {
                logger.Debug("Not found 'setting.json': {0}", path);
                return;
            }
            try
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // The file is opened read-only and decoded as UTF-8, and the field is replaced
                    // only when parsing returns without throwing.
                    settings = DynamicJson.Parse(fs, Encoding.UTF8);
                }
            }
            catch (Exception e)
            {
                // Exceptions from opening or parsing are swallowed and logged only at Debug level,
                // so Load returns normally.
                logger.Debug(
                    e,
                    "Fail to load 'setting.json': path={0}, message={1}",
                    path,
                    e.Message
                );
                return;
            }
            logger.Debug("Success to load 'setting.json': {0}", path);
        }
    }
}
