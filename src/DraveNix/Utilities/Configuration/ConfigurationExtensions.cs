/*
 * Saves a Configuration, and when the plain Save throws UnauthorizedAccessException, rewrites the
 * file instead. The rewrite writes every section to a backup path inside a FileTransaction, copies
 * the original's timestamps onto it, deletes the original and moves the new file into its place.
 * It then clears the Configuration's internal stream bookkeeping so that it tracks the original
 * file again; any failure rolls the transaction back and is rethrown. The file also encrypts a
 * user section through UserSettingsSectionProtector and walks every section and section group
 * recursively. All events go to the shared configuration trace source.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using DraveNix.Utilities.Configuration.Internal;
using DraveNix.Utilities.Configuration.Internal.IO;
using DraveNix.Utilities.Diagnostics;

namespace DraveNix.Utilities.Configuration
{
    using Configuration = System.Configuration.Configuration;

    /// <summary>
    /// <see cref="Configuration"/> のための拡張メソッドを提供します。
    /// </summary>
    public static class ConfigurationExtensions
    {
        private static readonly TraceSource logger = ConfigurationTraceSource.Default;

        /// <summary>
        /// Values run from 1 to 7 (EndIndex), so they stay apart from the 9 to 12 range of
        /// ApplicationSettingsBaseExtensions.TraceEventId on the same trace source.
        /// </summary>
        internal enum TraceEventId
        {
            /// <summary>
            /// <see cref="ConfigurationExtensions.TrySave(Configuration, ConfigurationSaveMode)"/> メソッドのイベント ID を示します。
            /// </summary>
            TrySave = 1,

            /// <summary>
            /// <see cref="ConfigurationExtensions.RetrySave(Configuration, ConfigurationSaveMode)"/> メソッドのイベント ID を示します。
            /// </summary>
            RetrySave,

            /// <summary>
            /// <see cref="ConfigurationExtensions.CopyFileTime(string, string)"/> メソッドのイベント ID を示します。
            /// </summary>
            CopyFileTime,

            /// <summary>
            /// <see cref="ConfigurationExtensions.ResetSaveAs(Configuration)"/> メソッドのイベント ID を示します。
            /// </summary>
            ResetSaveAs,

            /// <summary>
            /// <see cref="ConfigurationExtensions.ResetSaveAsCore(Configuration)"/> メソッドのイベント ID を示します。
            /// </summary>
            ResetSaveAsCore,

            /// <summary>
            /// <see cref="ConfigurationExtensions.GetConfigRecord(Configuration)"/> メソッドのイベント ID を示します。
            /// </summary>
            GetConfigRecord,

            /// <summary>
            /// <see cref="TraceEventId"/> 列挙型で使用される終端インデックスの値を表します。
            /// </summary>
            EndIndex,
        }

        /// <summary>
        /// 構成セクションを暗号化し、構成ファイルに書き込みます。
        /// </summary>
        /// <param name="config">暗号化するセクションを検索する構成ファイル。</param>
        /// <param name="sectionGroupName">セクショングループの名前。</param>
        /// <param name="sectionName">暗号化するセクションの名前。</param>
        /// <param name="protectionProvider">暗号化プロバイダの名前。</param>
        /// <param name="saveMode">セクションの保存方法。</param>
        /// <returns>
        /// 構成セクションの暗号化を試み、構成ファイルへの保存を試みます。
        /// 結果が success の場合は <c>true</c>; error の場合は <c>false</c> を返します。
        /// </returns>
        public static bool TryEncryptUserSection(
            this Configuration config,
            string sectionGroupName,
            string sectionName,
            string protectionProvider = ConfigurationSectionProtector.DEFAULT_PROTECTION_PROVIDER,
            ConfigurationSaveMode saveMode = ConfigurationSaveMode.Modified)
        {
            // The four arguments are copied onto a protector object, and its Encrypt result is
            // returned directly.
            var protect = new UserSettingsSectionProtector
            {
                SectionGroupName = sectionGroupName,
                SectionName = sectionName,
                ProtectionProvider = protectionProvider,
                SaveMode = saveMode,
            };

            return protect.Encrypt(config);
        }

        /// <summary>
        /// 構成ファイルを保存し、アクセスが拒否された場合は強制的に保存します。
        /// </summary>
        /// <param name="config">変更内容を保存する</param>
        /// <param name="saveMode">確定/保存する設定の範囲</param>
        /// <returns>
        /// 強制保存を行った場合は <c>true</c>; それ以外は <c>false</c>。
        /// </returns>
        public static bool SaveForce(this Configuration config, ConfigurationSaveMode saveMode = ConfigurationSaveMode.Modified)
        {
            // The result is inverted: true means the fallback rewrite was needed and succeeded,
            // and false means the plain Save worked.
            if (TrySave(config, saveMode))
            {
                return false;
            }
            else
            {
                return RetrySave(config, saveMode);
            }
        }

        private static bool TrySave(Configuration config, ConfigurationSaveMode saveMode)
        {
            try
            {
                // Only UnauthorizedAccessException turns into false and triggers the retry; other
                // exceptions from Save propagate.
                config.Save(saveMode);
                return true;
            }
            catch (UnauthorizedAccessException e)
            {
                logger.TraceInformation(TraceEventId.TrySave, "Configuration.Save() でセキュリティエラーが発生しました: {0}", e);
                return false;
            }
        }

        private static bool RetrySave(Configuration config, ConfigurationSaveMode saveMode)
        {
            // The type name and path are captured before the save and are used only in the log
            // messages.
            string configType = config.GetType().Name;
            string filePath = config.FilePath;

            logger.TraceInformation(
                TraceEventId.RetrySave,
                "強制保存します: {0}, path={1}", configType, filePath);

            try
            {
                var ret = RetrySaveCore(config, saveMode);
                logger.TraceInformation(
                    TraceEventId.RetrySave,
                    "強制保存に成功しました: {0}, path={1}", configType, filePath);
                return ret;
            }
            catch (Exception e)
            {
                // The error is logged and then rethrown, so SaveForce never hides a failed forced
                // save.
                logger.TraceError(TraceEventId.RetrySave, "強制保存に失敗しました: {0}, error={1}", configType, e);
                throw;
            }
        }

        private static bool RetrySaveCore(Configuration config, ConfigurationSaveMode saveMode)
        {
            // Every file step below runs through this transaction, and it is committed only at the
            // end, after the reset.
            using (FileTransaction transaction = new FileTransaction())
            {
                try
                {
                    // 改めて保存
                    string destPath = config.FilePath;
                    // The new content is written to this separate path first, so the original file
                    // is only replaced after the full write has finished.
                    string tempPath = FileTransaction.GetBackupPath(destPath);
                    transaction.Create(tempPath, false);
                    // forceSaveAll is true because the target is a fresh file, so every section
                    // must be written, not just the modified ones.
                    config.SaveAs(tempPath, saveMode, true);

                    // ファイル日時を引き継ぎ
                    if (File.Exists(destPath))
                    {
                        // The original's timestamps are copied onto the new file before the
                        // original is deleted, so the replacement keeps the same creation time.
                        // This step is skipped when no original file exists.
                        CopyFileTime(destPath, tempPath);

                        // 一度削除
                        transaction.Delete(destPath);
                    }

                    // 元のパスへ移動
                    transaction.Move(tempPath, destPath);

                    // パスをリセット
                    ResetSaveAs(config);

                    // Commit runs only after ResetSaveAs succeeds; an exception from SaveAs, the
                    // file steps or the reset goes to Rollback and is then rethrown.
                    transaction.Commit();

                    return true;
                }
                catch (Exception)
                {
                    transaction.Rollback();

                    throw;
                }
            }
        }

        /// <summary>
        /// Creation, last-write and last-access times are copied independently: a failure in one is
        /// logged as a warning and does not stop the others or the save.
        /// </summary>
        private static void CopyFileTime(string srcPath, string destPath)
        {
            // 作成日時
            try
            {
                File.SetCreationTimeUtc(destPath, File.GetCreationTimeUtc(srcPath));
            }
            catch (Exception e)
            {
                logger.TraceWarning(TraceEventId.CopyFileTime, "作成日時のコピーに失敗しました: src={0}, dest={1}, {2}", srcPath, destPath, e.Message, e);
            }

            // 最終更新日時
            try
            {
                File.SetLastWriteTimeUtc(destPath, File.GetLastWriteTimeUtc(srcPath));
            }
            catch (Exception e)
            {
                logger.TraceWarning(TraceEventId.CopyFileTime, "最終更新日時のコピーに失敗しました: src={0}, dest={1}, {2}", srcPath, destPath, e.Message, e);
            }

            // 最終アクセス日時
            try
            {
                File.SetLastAccessTimeUtc(destPath, File.GetLastAccessTimeUtc(srcPath));
            }
            catch (Exception e)
            {
                logger.TraceWarning(TraceEventId.CopyFileTime, "最終アクセス日時のコピーに失敗しました: src={0}, dest={1}, {2}", srcPath, destPath, e.Message, e);
            }
        }

        /// <summary>
        /// 保存先ファイル名の直接パスをデフォルトに戻します。
        /// </summary>
        /// <param name="config">
        /// <see cref="Configuration.SaveAs(string, ConfigurationSaveMode, bool)"/> で
        /// 保存した対象ファイルを指定します。
        /// </param>
        private static void ResetSaveAs(Configuration config)
        {
            // After SaveAs, the Configuration's record still refers to the temporary file's
            // stream, and this reset points it back.
            logger.TraceInformation(TraceEventId.ResetSaveAs, "SaveAs のリセットを行います。");

            try
            {
                ResetSaveAsCore(config);
                logger.TraceInformation(TraceEventId.ResetSaveAs, "SaveAs のリセットが完了しました。");
            }
            catch (Exception e)
            {
                logger.TraceError(TraceEventId.ResetSaveAs, "SaveAs のリセットに失敗しました: {0}", e);
                throw;
            }
        }

        /// <summary>
        /// The reset clears the record's stream infos and removes that stream name from the host's
        /// stream dictionary. It then monitors the stream named by StreamName again and stores the
        /// returned version. A missing record or stream info ends the reset quietly, after a
        /// warning for the stream info.
        /// </summary>
        private static void ResetSaveAsCore(Configuration config)
        {
            // _configRecord
            MgmtConfigurationRecord mgmtRecord = GetConfigRecord(config);
            if (mgmtRecord == null)
            {
                // The record is null when config is null or its field is empty; the reset is then
                // skipped without an error.
                return;
            }

            // root.ConfigHost._configRecord.ConfigStreamInfo
            var streamInfo = mgmtRecord.ConfigStreamInfo;
            if (streamInfo == null)
            {
                logger.TraceWarning(
                    TraceEventId.ResetSaveAsCore,
                    "プロパティに値が設定されていません: class={0}, name={1}",
                    mgmtRecord.GetType(), nameof(ConfigStreamInfo));
                return;
            }

            // リストを消去
            streamInfo.ClearStreamInfos();
            // A missing host is only logged; the method still goes on to refresh StreamVersion
            // below.
            UpdateConfigHost configHost = mgmtRecord.UpdateConfigHost;
            if (configHost == null)
            {
                logger.TraceWarning(
                    TraceEventId.ResetSaveAsCore,
                    "プロパティに値が設定されていません: class={0}, name={1}",
                    streamInfo.GetType(), nameof(UpdateConfigHost));
            }
            else
            {
                HybridDictionary dictionary = configHost.GetStreams();
                string streamName = streamInfo.StreamName;
                if (dictionary.Contains(streamName))
                {
                    dictionary.Remove(streamName);
                }

                // 空になったら null をセット
                if (dictionary.Count <= 0)
                {
                    configHost.SetStreams(null);
                }
            }

            // バージョンを開きなおし
            streamInfo.StreamVersion = mgmtRecord.MonitorStream(null, null, streamInfo.StreamName);
        }

        /// <summary>
        /// Reads the field named by FIELD_NAME from config through RefrectUtils.GetField and wraps
        /// it in MgmtConfigurationRecord; it returns null instead of throwing when config or the
        /// field is null.
        /// </summary>
        private static MgmtConfigurationRecord GetConfigRecord(Configuration config)
        {
            if (config == null)
            {
                return null;
            }

            const string FIELD_NAME = "_configRecord";

            // _configRecord
            var configRecord = (System.Configuration.Internal.IInternalConfigRecord)RefrectUtils.GetField(config, FIELD_NAME);
            // An empty field is logged as a warning and turned into a null result.
            if (configRecord == null)
            {
                logger.TraceWarning(
                    TraceEventId.GetConfigRecord,
                    "フィールドに値が設定されていません: class={0}, name={1}",
                    config.GetType(), FIELD_NAME);
                return null;
            }

            return new MgmtConfigurationRecord(configRecord);
        }

        /// <summary>
        /// <see cref="Configuration"/> を再ロードします。
        /// </summary>
        /// <param name="configuration">再ロードする <see cref="Configuration"/> のインスタンスです。</param>
        public static void ForceLoad(this Configuration configuration)
        {
            // The walk starts at the root group, so every section and nested group of the file is
            // reached.
            ForceLoadCore(configuration.RootSectionGroup);
        }

        /// <summary>
        /// The walk is depth-first: a group's own sections are visited before its subgroups, and
        /// each subgroup goes through this same method.
        /// </summary>
        private static void ForceLoadCore(ConfigurationSectionGroup group)
        {
            ForceLoadSection(group);

            // 再帰
            ForceLoadSectionGroup(group);
        }

        private static void ForceLoadSection(ConfigurationSectionGroup group)
        {
            var sections = group.Sections;
            foreach (ConfigurationSection section in sections.ToEnumerable())
            {
                ConfigurationSection s = sections[section.SectionInformation.Name];
            }
        }

        private static void ForceLoadSectionGroup(ConfigurationSectionGroup group)
        {
            var groups = group.SectionGroups;
            foreach (ConfigurationSectionGroup subGroup in groups.ToEnumerable())
            {
                // Each subgroup is fetched again through the collection's name indexer before the
                // walk recurses into it.
                ForceLoadCore(groups[subGroup.Name]);
            }
        }
    }
}
