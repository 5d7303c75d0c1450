/*
 * Applies values from an XML override file onto an ApplicationSettingsBase and may then rename or
 * delete the file. Load checks the path and deserializes the file into a SettingsOverride. It
 * writes each child element's text into the setting of the same name as that setting's serialized
 * form, then saves the settings. Finally it runs the file's after-action unless SkipAction is set.
 * Unknown, excluded or unparsable entries are logged and skipped one by one, so one bad element
 * does not stop the rest. The XmlSerializer is created on first use and reused by later loads on
 * the same instance.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using NLog;

namespace SVFCloud.Serialization.Configuration
{
    public class SettingsOverrideXmlLoader
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Setting names that are never overridden; matching is exact and case-sensitive, as
        /// List.Contains uses default string equality.
        /// </summary>
        public List<string> ExcludeNames { get; set; }

        /// <summary>
        /// When true, the file's after-action is not run, so the file stays where it is.
        /// </summary>
        public bool SkipAction { get; set; }

        private XmlSerializer settingsOverrideSerializer;

        private XmlSerializer GetSettingsOverrideSerializer()
        {
            if (settingsOverrideSerializer == null)
            {
                settingsOverrideSerializer = CreateSettingsOverrideSerializer();
            }
            return settingsOverrideSerializer;
        }

        private XmlSerializer CreateSettingsOverrideSerializer()
        {
            return new XmlSerializer(typeof(SettingsOverride));
        }

        /// <summary>
        /// 設定上書きの XML を読み込みます。
        /// </summary>
        /// <param name="path">ファイル名。</param>
        /// <param name="settings">対象の設定。</param>
        public void Load(string path, ApplicationSettingsBase settings)
        {
            // A missing settings object is an error, whereas a null or empty path or a missing
            // file is a quiet no-op logged at Trace.
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            logger.Trace("設定上書きファイルを読み込みます: path={0}", path);

            if (string.IsNullOrEmpty(path))
            {
                logger.Trace("パスが不正です: path={0}", path);
                return;
            }

            if (!File.Exists(path))
            {
                logger.Trace("ファイルが存在しません: path={0}", path);
                return;
            }

            // Null means the file could not be read or parsed and this was already logged as a
            // warning, so nothing is applied or saved.
            var settingsOverride = LoadSettingsOverride(path);
            if (settingsOverride == null)
            {
                return;
            }

            logger.Debug("設定の上書きを行います: path={0}", path);
            OverrideSettings(settingsOverride, settings);

            // Saving comes before the after-action, so if Save throws, the file is not renamed or
            // deleted and is applied again on the next load.
            settings.Save();

            if (SkipAction)
            {
                logger.Trace("終了アクションをスキップします。");
            }
            else
            {
                LoadEnd(settings, settingsOverride);
            }
            logger.Debug("設定の上書きが完了しました: path={0}", path);
        }

        protected SettingsOverride LoadSettingsOverride(string path)
        {
            // Checked again because this protected method can be called without going through
            // Load.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }

            try
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // XmlSerializer reports malformed XML as InvalidOperationException, which the
                    // filter below turns into a warning and a null result.
                    var settingsOverride = DeserializeSettingsOverride(fs);
                    // Recording the path lets later warnings and the after-action refer to this
                    // file.
                    settingsOverride.Path = path;
                    return settingsOverride;
                }
            }
            catch (Exception e)
                when (e is ArgumentException
                   || e is IOException
                   || e is InvalidOperationException)
            {
                logger.Warn(e, "上書き設定ファイルの読み込みに失敗しました: file={0}, {1}", path, e.Message);
                return null;
            }
        }

        protected SettingsOverride DeserializeSettingsOverride(Stream input)
        {
            return (SettingsOverride)GetSettingsOverrideSerializer().Deserialize(input);
        }

        protected void OverrideSettings(SettingsOverride settingsOverride, ApplicationSettingsBase settings)
        {
            // Elements apply in document order, so a later element with the same name wins.
            foreach (var element in settingsOverride.Settings)
            {
                OverrideSetting(settingsOverride, element, settings);
            }
        }

        /// <summary>
        /// Applies one element: finds the setting, injects the text as its serialized form, forces
        /// a fresh parse and keeps the result only if the serialized form came through unchanged.
        /// </summary>
        protected void OverrideSetting(SettingsOverride settingsOverride, XmlElement element, ApplicationSettingsBase settings)
        {
            var name = element.Name;

            var propertyValue = GetPropertyValue(settings, name);

            // Excluded names and names with no matching setting both arrive here as null.
            if (propertyValue == null)
            {
                logger.Warn("不明な設定項目を指定しています: name={0}, file={1}", name, settingsOverride.Path);
                return;
            }

            var valueString = GetPropertyValueString(propertyValue, element);
            logger.Trace("設定項目のシリアル値: name={0}, valueString={1}", name, valueString);

            // A setting not yet parsed is read once through the indexer first, so its stored value
            // is loaded before it is replaced below.
            if (!propertyValue.Deserialized)
            {
                // Deserialized プロパティを true にする。
                GetProperty(settings, name);
            }

            // 設定を反映。
            GetSerializedValue(propertyValue);
            // The SerializedValue read just above is done only for its effect on the value object,
            // and it stays ahead of this assignment.
            propertyValue.SerializedValue = valueString;
            // Clearing Deserialized makes the next read parse the new serialized text instead of
            // returning the cached object.
            propertyValue.Deserialized = false;

            // This indexer read parses valueString into the property's type.
            var value = GetProperty(settings, name);

            // When parsing fails, SerializedValue no longer equals the injected text; the entry is
            // then reported as invalid and not assigned.
            if (!valueString.Equals(propertyValue.SerializedValue))
            {
                logger.Warn("設定項目値が正しくありません: name={0}, value={1}", name, valueString);
                return;
            }

            // Assigning PropertyValue marks the setting dirty, so the Save call in Load writes the
            // overridden value.
            propertyValue.PropertyValue = value;
            logger.Info("Property: name={0}, value={1}", name, value);
        }

        private string GetPropertyValueString(SettingsPropertyValue propertyValue, XmlElement element)
        {
            // String-serialized settings take the element's text, with entities decoded and any
            // markup dropped; other formats take the inner XML as is. Example: <Port>8080</Port>
            // yields 8080 either way, while an XML-serialized list yields its nested elements.
            var format = propertyValue.Property.SerializeAs;
            var xml = element.InnerXml;
            if (format == SettingsSerializeAs.String)
            {
                xml = element.InnerText;
            }
            return xml;
        }



        /// <summary>
        /// Resolves name to its SettingsPropertyValue, or returns null when the name is excluded or
        /// no such setting is defined.
        /// </summary>
        private SettingsPropertyValue GetPropertyValue(SettingsBase settings, string name)
        {
            if (ExcludeNames != null && ExcludeNames.Contains(name))
            {
                logger.Debug("除外対象の設定項目: name={0}", name);
                return null;
            }

            // PropertyValues may lack a setting until that setting has been read once, so a miss
            // here is retried after a read through the indexer.
            var value = settings.PropertyValues[name];
            if (value != null)
            {
                return value;
            }

            try
            {
                GetProperty(settings, name);
            }
            catch (SettingsPropertyNotFoundException e)
            {
                logger.Debug(e, "存在しない設定項目が指定されています: name={0}, {1}", name, e.Message);
                // 属性が定義されていない場合は SettingsPropertyNotFoundException が発生する
                return null;
            }

            return settings.PropertyValues[name];
        }

        private object GetSerializedValue(SettingsPropertyValue propertyValue)
        {
            return propertyValue.SerializedValue;
        }

        private object GetProperty(SettingsBase settings, string name)
        {
            return settings[name];
        }

        protected void LoadEnd(ApplicationSettingsBase settings, SettingsOverride settingsOverride)
        {
            // Runs the after-action declared in the file against the file's own path.
            AfterAction(settingsOverride.AfterAction, settingsOverride.Path);
        }

        /// <summary>
        /// Actions: empty or none do nothing, rename moves the file to name.bak, rename:pattern
        /// uses the given pattern, delete removes the file, and anything else only logs a warning;
        /// matching is case-sensitive.
        /// </summary>
        protected void AfterAction(string action, string path)
        {
            if (string.IsNullOrEmpty(action))
            {
                return;
            }

            if (action == "rename")
            {
                Rename(path, "{0}.bak");
            }
            else if (action.StartsWith("rename:"))
            {
                // Example: rename:old/{1}{2} leaves the pattern old/{1}{2}, which moves
                // setting.xml into an old subfolder under the same name.
                var pattern = action.Substring("rename:".Length);
                if (string.IsNullOrEmpty(pattern))
                {
                    // An empty pattern after the colon behaves like plain rename.
                    AfterAction("rename", path);
                }
                else
                {
                    Rename(path, pattern);
                }
            }
            else if (action == "delete")
            {
                Delete(path);
            }
            else if (action != "none")
            {
                logger.Warn("Unknown load-after: {0}", action);
            }
        }

        /// <summary>
        /// Moves the file to a name built from pattern relative to the file's own folder, adding a
        /// number when that name is taken; failures are logged and the file stays.
        /// </summary>
        protected void Rename(string path, string pattern)
        {
            logger.Trace("Rename: path={0}, pattern={1}", path, pattern);
            // Resolving the full path makes the directory, and so the pattern, relative to the
            // file's folder rather than the current directory.
            var fullPath = System.IO.Path.GetFullPath(path);
            var dir = System.IO.Path.GetDirectoryName(fullPath);
            var fileName = System.IO.Path.GetFileName(fullPath);

            var fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileName);
            var extension = System.IO.Path.GetExtension(fileName);

            // {0} is the file name, {1} the name without extension and {2} the extension with its
            // dot; for example, {1}.old{2} turns setting.1.xml into setting.1.old.xml. A pattern
            // with other placeholders or stray braces makes string.Format throw FormatException,
            // which is not caught here.
            var destName = string.Format(pattern, fileName, fileNameWithoutExtension, extension);
            var destPath = System.IO.Path.Combine(dir, destName);
            // The pattern may name subfolders, which are created below if missing; a rooted
            // pattern replaces dir, because Path.Combine keeps the rooted part.
            var destDir = System.IO.Path.GetDirectoryName(destPath);

            if (!Directory.Exists(destDir))
            {
                try
                {
                    Directory.CreateDirectory(destDir);
                }
                catch (Exception e)
                    when (e is ArgumentException
                            || e is UnauthorizedAccessException
                            || e is IOException
                            || e is NotSupportedException)
                {
                    logger.Warn(e, "ディレクトリの作成に失敗しました: path={0}, {1}", destDir, e.Message);

                    return;
                }
            }

            // The name and extension of the first target are kept for building numbered
            // alternatives.
            var namePart = System.IO.Path.GetFileNameWithoutExtension(destPath);
            var extPart = System.IO.Path.GetExtension(destPath);
            int i = 1;
            // Tries destPath, then name (1).ext, name (2).ext and so on. Example: if
            // setting.xml.bak is taken, the next try is setting.xml (1).bak.
            while (true)
            {
                // Exists counts directories too, so a folder with the target name also moves on to
                // the next number.
                if (!Exists(destPath))
                {
                    try
                    {
                        // リネーム実行
                        System.IO.File.Move(fullPath, destPath);
                        break;
                    }
                    catch (Exception e)
                        when (e is ArgumentException
                                || e is UnauthorizedAccessException
                                || e is PathTooLongException
                                || e is DirectoryNotFoundException
                                || e is NotSupportedException)
                    {
                        logger.Warn(e, "リネームに失敗しました: src={0}, dest={1}, {2}", fullPath, destPath, e.Message);
                        return;
                    }
                    catch (IOException e)
                    {
                        // An I/O error while the source still exists and the target name is taken
                        // is treated as a name clash and the next number is tried.
                        if (!File.Exists(fullPath))
                        {
                            // The source is gone, so there is nothing left to move and the loop
                            // ends.
                            logger.Warn(e, "リネームに失敗しました: src={0}, dest={1}, {2}", fullPath, destPath, e.Message);
                            break;
                        }
                        if (!Exists(destPath))
                        {
                            // The target is still free, so the error was not a name clash and the
                            // rename is abandoned.
                            logger.Warn(e, "リネームに失敗しました: src={0}, dest={1}, {2}", fullPath, destPath, e.Message);
                            return;
                        }
                        logger.Debug(e, "リネームに失敗しました: src={0}, dest={1}, {2}", fullPath, destPath, e.Message);
                        // ファイルが存在している場合は、一時的なエラーのため処理を続行します。
                    }
                }

                // Each numbered candidate stays in destDir, next to the first target.
                destPath = System.IO.Path.Combine(destDir, string.Format("{0} ({1}){2}", namePart, i++, extPart));
            }
        }

        /// <summary>
        /// Removes the file and logs instead of throwing on failure. File.Delete does not throw for
        /// a file that doesn't exist, so an already removed file passes silently.
        /// </summary>
        protected void Delete(string path)
        {
            logger.Trace("Delete: path={0}", path);
            try
            {
                System.IO.File.Delete(path);
            }
            catch (Exception e)
                when (e is ArgumentException
                        || e is UnauthorizedAccessException
                        || e is IOException
                        || e is NotSupportedException)
            {
                logger.Warn(e, "ファイルの削除に失敗しました: path={0}, {1}", path, e.Message);
            }
        }

        /// <summary>
        /// True when a file or a directory exists at path; null or empty gives false without
        /// touching the file system.
        /// </summary>
        protected bool Exists(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            return File.Exists(path)
                || System.IO.Directory.Exists(path);
        }
    }
}
