/*
 * Checks a remote version file, downloads a newer installer, runs it silently and removes the
 * download afterwards. TryUpdate drives the flow: CheckUpdate and CheckUpdateCore read the version
 * file, whose first line is a version and whose optional rest is JSON with a url template, compare
 * it with Version or the assembly version and store NewVersionInfo; Update and UpdateCore then
 * download into a per-version directory, run the file, require exit code 0 and delete that
 * directory. Three flags are shared state: UpdateChecked limits the remote check to one per
 * instance, UpdateProgress refuses re-entry during an update, and Updated makes later attempts
 * return false. Settings come from ApplicationUpdaterConfig.Default unless the virtual getters are
 * overridden.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using NLog;
using Codeplex.Data;
using DraveNix.Utilities;
using DraveNix.Utilities.Reflection;

namespace SVFCloud.Web.Update
{
    /// <summary>
    /// アプリケーションアップデーターを表します。
    /// </summary>
    public class ApplicationUpdaterBase
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// バージョンコンテキストを表します。
        /// </summary>
        protected class VersionContext
        {
            /// <summary>
            /// バージョンを取得、設定します。
            /// </summary>
            public Version Version { get; set; }

            /// <summary>
            /// Url をを取得、設定します。
            /// </summary>
            public Uri Url { get; set; }

            /// <summary>
            /// バージョンのオリジナル値を取得、設定します。
            /// </summary>
            public string VersionOriginal { get; set; }
        }

        /// <summary>
        /// ダウンロードコンテキストを表します。
        /// </summary>
        protected class DownloadContext
        {
            /// <summary>
            /// Url を取得、設定します。
            /// </summary>
            public Uri Url { get; set; }

            /// <summary>
            /// ファイル を取得、設定します。
            /// </summary>
            public string File { get; set; }

            /// <summary>
            /// バイト数を取得、設定します。
            /// </summary>
            public long BytesReceived { get; set; }

            /// <summary>
            /// 合計バイト数を取得、設定します。
            /// </summary>
            public long TotalBytesToReceive { get; set; }
        }

        private class WebClient2 : System.Net.WebClient
        {
        }


        /// <summary>
        /// 一時作業用ディレクトリパスを取得、設定します。
        /// </summary>
        public string WorkDirectory { get; set; }

        /// <summary>
        /// アップデート済みを取得します。
        /// </summary>
        public bool Updated { get; private set; }

        /// <summary>
        /// アップデートが必要かどうかを取得します。
        /// </summary>
        public bool NeedUpdate { get { return !Updated && NewVersionInfo != null; } }

        /// <summary>
        /// バージョンを取得、設定します。
        /// </summary>
        /// <remarks>
        /// <c>null</c> をセットしない限り、アセンブリからーバージョンを読み込みませんので、
        /// 都度確認したい場合は、<c>null</c> になる場合がないタイミングでセットしてください。
        /// </remarks>
        public Version Version { get; set; }

        /// <summary>
        /// アップデート確認済みかどうかを取得、設定します。
        /// </summary>
        private bool UpdateChecked { get; set; }

        /// <summary>
        /// 新バージョン情報を取得、設定します。
        /// </summary>
        protected VersionContext NewVersionInfo { get; set; }

        /// <summary>
        /// アップデート中かどうかを取得、設定します。
        /// </summary>
        private bool UpdateProgress { get; set; }

        /// <summary>
        /// アップデートを試みます。
        /// </summary>
        /// <param name="owner">オーナー</param>
        /// <returns>アップデートしたかどうか(再起動後に有効)</returns>
        public bool TryUpdate(object owner)
        {
            // Once an update has been installed by this instance, every later call returns false
            // at once, without touching the network.
            if (Updated)
            {
                return false;
            }

            // CheckUpdate logs and rethrows its failures, and they end here as false, so callers
            // of TryUpdate never see an update exception.
            try
            {
                if (!CheckUpdate(owner))
                {
                    return false;
                }
                return Update(owner);
            }
            catch
            {
                return false;
            }
            finally
            {
                // This runs on every path inside the try, so each instance checks remotely at most
                // once: a later call clears NewVersionInfo, skips the request because CanUpdate is
                // false, and returns false.
                UpdateChecked = true;
            }
        }


        /// <summary>
        /// アップデート可能かどうかを返します。
        /// </summary>
        /// <returns>アップデートが可能かどうか</returns>
        protected virtual bool IsEnabled()
        {
            // A missing autoUpdate section or enabled key yields null, which counts as enabled;
            // only an explicit false turns updating off.
            var result = ApplicationUpdaterConfig.Default.GetEnabled();
            return result.HasValue ? result.Value : true;
        }


        /// <summary>
        /// アップデート情報 Url を取得します。
        /// </summary>
        /// <returns>アップデート情報 Url</returns>
        protected virtual string GetUpdateUrl()
        {
            return ApplicationUpdaterConfig.Default.GetUpdateUrl();
        }


        /// <summary>
        /// アップデートファイル Url を取得します。
        /// </summary>
        /// <returns>アップデートファイル Url</returns>
        protected virtual string GetFileUrl()
        {
            return ApplicationUpdaterConfig.Default.GetFileUrl();
        }


        /// <summary>
        /// アップデートが可能かどうかを返します。
        /// </summary>
        /// <returns>アップデートが可能かどうか</returns>
        private bool CanUpdate()
        {
            // UpdateChecked is set in TryUpdate's finally block, so after the first attempt this
            // is false whatever the configuration says.
            return IsEnabled() && !UpdateChecked;
        }

        /// <summary>
        /// アップデート先を確認します。
        /// </summary>
        /// <param name="owner">オーナー</param>
        /// <returns>アップデートが必要かどうか</returns>
        protected bool CheckUpdate(object owner)
        {
            try
            {
                return CheckUpdateCore(owner);
            }
            catch (Exception e)
            {
                // The failure is logged against the configured update URL and rethrown, so direct
                // callers of CheckUpdate see it while TryUpdate swallows it.
                logger.Warn("Fail to Check Update: {0}", GetUpdateUrl());
                logger.Warn(e, "{0}", e.Message);
                throw;
            }
        }
        
        /// <summary>
        /// アップデート先を確認の中核を実装します。
        /// </summary>
        /// <param name="owner">オーナー</param>
        /// <returns>アップデートが必要かどうか</returns>
        protected virtual bool CheckUpdateCore(object owner)
        {
            // The stored result is cleared first so a stale one never survives; on the skip path
            // just below, NeedUpdate is therefore false.
            NewVersionInfo = null;

            if (!CanUpdate())
            {
                return NeedUpdate;
            }

            logger.Info("Check Update...");

            // This throws on network errors or an unparsable first line, and nothing is stored in
            // that case.
            var newVersionInfo = RequestVersionFile();
            if (GetVersion() < newVersionInfo.Version)
            {
                logger.Info("Find New Version: {0}", newVersionInfo.Version);
                NewVersionInfo = newVersionInfo;
            }
            else
            {
                logger.Info("Not Found New Version.");
            }

            return NeedUpdate;
        }

        /// <summary>
        /// アップデートを行います。
        /// </summary>
        /// <param name="owner">オーナー</param>
        /// <returns>アップデートしたかどうか</returns>
        protected bool Update(object owner)
        {
            // Nothing is downloaded unless CheckUpdate stored a NewVersionInfo and Updated is
            // still false.
            if (!NeedUpdate)
            {
                return false;
            }
            
            try
            {
                // UpdateCore failures are logged and reported as false instead of being thrown.
                // These include a failed download, a nonzero installer exit code and a missing
                // URL.
                return UpdateCore(owner);
            }
            catch (Exception e)
            {
                logger.Warn("Fail to Update: {0}", GetFileUrl());
                logger.Warn(e, "{0}", e.Message);
                return false;
            }
        }
        
        /// <summary>
        /// アップデートの中核を実装します。
        /// </summary>
        /// <param name="owner">オーナー</param>
        /// <returns>アップデートしたかどうか</returns>
        protected virtual bool UpdateCore(object owner)
        {
            // UpdateProgress refuses a nested or repeated call while an update is already running.
            if (!NeedUpdate || UpdateProgress)
            {
                return false;
            }

            UpdateProgress = true;
            try
            {
                // The property is copied to a local so the rest of the method keeps using this one
                // context.
                var newVersionInfo = NewVersionInfo;
                logger.Info("Update: {0} -> {1}", GetVersion(), newVersionInfo.Version);

                var download = Download(owner, newVersionInfo);

                // Install waits for the installer to finish and throws on a nonzero exit code, so
                // Updated is set only after a successful run.
                Install(owner, download.File);

                // From here on NeedUpdate is false, and TryUpdate returns early on every later
                // call.
                Updated = true;
                logger.Info("Success to Update: {0}", newVersionInfo.Version);
                return true;
            }
            catch
            {
                // Dropping the version info makes NeedUpdate false, so calling Update again does
                // not retry the same failed download or install.
                NewVersionInfo = null;
                throw;
            }
            finally
            {
                // The flag is always cleared, so a failure does not lock out later calls.
                UpdateProgress = false;
            }
        }

        /// <summary>
        /// バージョンファイルを要求する。
        /// </summary>
        /// <returns>バージョンコンテキスト</returns>
        private VersionContext RequestVersionFile()
        {
            logger.Debug("Download Version Infomation...");

            using (var client = CreateClient())
            {
                client.Encoding = Encoding.UTF8;

                // The Uri is built from the updateUrl setting. A missing setting makes the Uri
                // constructor throw, which TryUpdate reports as false.
                var url = GetUpdateUri();
                logger.Debug("  Url: {0}", url);
                // The body is decoded as UTF-8 unless a byte order mark in the stream says
                // otherwise.
                using (var reader = new StreamReader(client.OpenRead(url), Encoding.UTF8))
                {
                    // The request URL is passed on so a url template in the JSON part can be bound
                    // with the version file's location as its base.
                    var result = ReadVersionFile(url, reader);
                    logger.Debug("Success to Download Version Infomation: {0}", result.Version);

                    return result;
                }
            }
        }

        /// <summary>
        /// バージョンファイルを読み込みます。
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="reader">TextReader</param>
        /// <returns>VersionContext</returns>
        private VersionContext ReadVersionFile(Uri url, StreamReader reader)
        {
            var context = new VersionContext();

            // The first line must be a version string such as "2.1.0". An empty response gives
            // null here, and Version.Parse throws on that just as on malformed text, so the whole
            // check fails.
            var version = reader.ReadLine();
            // The raw text is kept for URL templates, so "2.01" is inserted as written even though
            // the parsed Version prints as "2.1".
            context.VersionOriginal = version;
            context.Version = Version.Parse(version);

            // Problems in the optional part are only logged at debug level, so an unreadable JSON
            // tail falls back to the configured file URL.
            try
            {
                ReadVersionFileExtra(context, url, reader);
            }
            catch (Exception e)
            {
                logger.Debug(e, "Cannot Read VersionContextExtra");
            }

            // Url
            if (context.Url == null)
            {
                // If no JSON url was given, the fileUrl setting is used as the template, with its
                // version variable bound to the raw first line.
                context.Url = GetFileUri(version);
            }

            return context;
        }

        /// <summary>
        /// バージョンファイルの付加情報を読み込みます。
        /// </summary>
        /// <param name="context">VersionContext</param>
        /// <param name="url">URL</param>
        /// <param name="reader">TextReader</param>
        private void ReadVersionFileExtra(VersionContext context, Uri url, StreamReader reader)
        {
            // A version file with a single line ends here and leaves Url null.
            if (reader.EndOfStream)
            {
                // ニ行目以降が存在しない場合は、バージョン番号のみの旧仕様
                return;
            }

            // Everything after the first line is treated as one JSON document, and text that is
            // only whitespace counts as absent.
            var extra = reader.ReadToEnd()?.Trim();
            if (string.IsNullOrEmpty(extra))
            {
                return;
            }

            // A parse error or a result that is not a DynamicJson throws into ReadVersionFile's
            // catch.
            var json = (DynamicJson)DynamicJson.Parse(extra);

            // An absent or empty url key leaves Url null, so the fallback in ReadVersionFile
            // applies.
            var templateUri = json.Get<string>("url");
            if (!string.IsNullOrEmpty(templateUri))
            {
                var parameters = new Dictionary<string, string>()
                {
                    { "version", context.VersionOriginal },
                };
                // The template is bound with the version file's URL as its base address, and the
                // version variable gets the raw first-line text.
                context.Url = BuildUri(url, templateUri, parameters);
            }
        }

        /// <summary>
        /// アップデートファイルをダウンロードする。
        /// </summary>
        /// <param name="owner">オーナー</param>
        /// <param name="versionContext">VersionContext</param>
        /// <returns>DownloadContext</returns>
        protected virtual DownloadContext Download(object owner, VersionContext versionContext)
        {
            // ダウンロード
            logger.Debug("Download Update File: {0}", versionContext.Version);
            logger.Debug("  Url: {0}", versionContext.Url);
            var context = new DownloadContext();
            using (var client = CreateClient())
            {
                var url = versionContext.Url;

                context.Url = url;
                // The file goes into a per-version directory under the update root and keeps the
                // URL's last path segment as its name. For example, with WorkDirectory "C:\App",
                // version 2.1 and a URL ending in "/setup.exe", the path is
                // "C:\App\Update\2.1\setup.exe".
                context.File = Path.Combine(GetUpdateDirectory(versionContext.Version), url.Segments.Last());

                var directory = Path.GetDirectoryName(context.File);
                // The whole directory chain is created if missing; if it already exists, nothing
                // happens.
                Directory.CreateDirectory(directory);

                try
                {
                    // The call is synchronous and blocks the updating thread until the file is
                    // written.
                    client.DownloadFile(url, context.File);

                    // Both sizes come from the file on disk after the download, so they are always
                    // equal here.
                    context.BytesReceived = new FileInfo(context.File).Length;
                    context.TotalBytesToReceive = context.BytesReceived;
                    
                    logger.Debug("Success to Download Update File: {0} ({1} bytes)", context.File, context.TotalBytesToReceive);
                }
                catch (OperationCanceledException e)
                {
                    // Both catch branches only add a log entry and rethrow, so UpdateCore still
                    // sees the failure.
                    logger.Warn(e, "Cancel to Download Update File: {0}", e.Message);
                    throw;
                }
                catch (Exception e)
                {
                    logger.Warn(e, "Fail to Download Update File: {0}", e.Message);
                    throw;
                }
            }

            return context;
        }

        /// <summary>
        /// アップデートファイルをインストールする。
        /// </summary>
        /// <param name="owner">オーナー</param>
        /// <param name="file">アップデートファイル</param>
        protected virtual void Install(object owner, string file)
        {
            logger.Debug("Install: {0}", file);
            try
            {
                // Deletion happens only after the installer returned exit code 0; a failed run
                // leaves the downloaded file in place.
                InstallExec(file);
                InstallDelete(file);

                logger.Debug("Success to Install.");
            }
            catch (Exception e)
            {
                logger.Warn(e, "Fail to Instal: {0}", e.Message);
                throw;
            }
        }

        /// <summary>
        /// アップデートを実行する。
        /// </summary>
        /// <param name="file">ファイル</param>
        private void InstallExec(string file)
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = file;
                // The downloaded file is started directly with this fixed argument, and
                // WaitForExit below blocks the updating thread until it ends.
                process.StartInfo.Arguments = "/VERYSILENT";

                logger.Debug("Install Execute...");
                logger.Debug("  File: {0}", process.StartInfo.FileName);
                logger.Debug("  Arguments: {0}", process.StartInfo.Arguments);

                process.Start();
                process.WaitForExit();

                logger.Debug("Install Exit: {0}", process.ExitCode);
                // Any nonzero exit code counts as failure. It becomes an
                // InvalidOperationException, which UpdateCore answers by clearing the version info
                // and Update by returning false.
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format("ExitCode({0})", process.ExitCode));
                }
            }
        }

        /// <summary>
        /// アップデートファイルを消去する。
        /// </summary>
        /// <param name="file">ファイル</param>
        private void InstallDelete(string file)
        {
            try
            {
                logger.Debug("Delete Update File: {0}", file);
                // The whole per-version directory is removed, not just the file. Failures left
                // after the retries are only logged, because the installation itself has already
                // succeeded.
                DeleteDirectory(Path.GetDirectoryName(file));
                logger.Debug("Success to Delete Update File: {0}", file);
            }
            catch (Exception e)
            {
                logger.Warn(e, "Fail to Delete Update File: {0}", e.Message);
            }
        }

        /// <summary>
        /// ディレクトリを削除を試みる。
        /// </summary>
        /// <param name="path">ディレクトリパス</param>
        /// <param name="maxRetry">最大リトライ数</param>
        /// <param name="retrySleep">再試行までのウエイト時間</param>
        private void DeleteDirectory(string path, int maxRetry = 5, TimeSpan? retrySleep = null)
        {
            // i counts failed attempts. With the default maxRetry of 5 there are up to six tries,
            // 100 ms apart unless retrySleep is given, and the sixth failure is logged as attempt
            // 6 and rethrown.
            var i = 0;
            while (true)
            {
                try
                {
                    // If the directory disappears between this check and Delete, the
                    // DirectoryNotFoundException branch treats that as done.
                    if (Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                    break;
                }
                catch (DirectoryNotFoundException)
                {
                    break;
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    if (i >= maxRetry)
                    {
                        logger.Warn("Fail to Retry Delete Directory: [{0}] {1}", i + 1, e.Message);
                        throw;
                    }

                    logger.Debug("Retry Delete Directory: [{0}] {1}", i + 1, e.Message);
                    Thread.Sleep(retrySleep ?? TimeSpan.FromMilliseconds(100));
                }

                i++;
            }
        }

        /// <summary>
        /// バージョンを取得する。
        /// </summary>
        /// <returns>バージョン</returns>
        private Version GetVersion()
        {
            // An explicitly set Version wins. Otherwise the version comes from the assembly of the
            // runtime type, so a subclass in another assembly reports that assembly's version.
            return Version ?? GetType().Assembly.GetVersion();
        }

        /// <summary>
        /// アップデート情報 <see cref="Uri"/> を取得する。
        /// </summary>
        /// <returns><see cref="Uri"/></returns>
        private Uri GetUpdateUri()
        {
            return new Uri(GetUpdateUrl());
        }

        /// <summary>
        /// アップデートファイル <see cref="Uri"/> を取得する。
        /// </summary>
        /// <param name="version">バージョン</param>
        /// <returns><see cref="Uri"/></returns>
        private Uri GetFileUri(string version)
        {
            var parameters = new Dictionary<string, string>()
            {
                { "version", version },
            };

            var uri = BuildUri(null, GetFileUrl(), parameters);
            // A relative result, which comes from a relative fileUrl setting, is resolved against
            // the update info URL by the usual relative-URI rules.
            return uri.IsAbsoluteUri ? uri : new Uri(GetUpdateUri(), uri);
        }

        /// <summary>
        /// アップデートディレクトリを取得する。
        /// </summary>
        /// <param name="version">バージョン</param>
        /// <returns>アップデートディレクトリ</returns>
        private string GetUpdateDirectory(Version version)
        {
            // The directory name comes from Version.ToString, so a version read as "2.01" gets the
            // directory "2.1".
            return Path.Combine(GetUpdateRootDirectory(), version.ToString());
        }

        /// <summary>
        /// アップデートディレクトリを取得する。
        /// </summary>
        /// <returns>アップデートディレクトリ</returns>
        private string GetUpdateRootDirectory()
        {
            // Without a WorkDirectory, the temp directory itself is the root and version
            // directories go directly under it; with one, an Update subfolder is used.
            if (string.IsNullOrEmpty(WorkDirectory))
            {
                return Path.GetTempPath();
            }

            return Path.Combine(WorkDirectory, "Update");
        }

        /// <summary>
        /// <see cref="System.Net.WebClient"/> を作成する。
        /// </summary>
        /// <returns><see cref="System.Net.WebClient"/></returns>
        private System.Net.WebClient CreateClient()
        {
            return new WebClient2();
        }

        /// <summary>
        /// Url をテンプレートから生成する。
        /// </summary>
        /// <param name="baseAddress">Url</param>
        /// <param name="parameters">パラメータ</param>
        /// <returns><see cref="Uri"/></returns>
        private Uri BuildUri(Uri baseAddress, string temlpateUri, IDictionary<string, string> parameters)
        {
            // Each parameter goes through SetUsedVariable into usedVariable, and the template is
            // then bound by name from that dictionary alone.
            var template = new UriTemplate(temlpateUri);
            var usedVariable = new Dictionary<string, string>();
            foreach (var parameter in parameters)
            {
                template.SetUsedVariable(usedVariable, parameter.Key, parameter.Value);
            }

            // Without a base address the bound Uri may be relative, and GetFileUri resolves that
            // case itself.
            return baseAddress == null ? template.BindByName(usedVariable, true) : template.BindByName(baseAddress, usedVariable, true);
        }
    }
}
