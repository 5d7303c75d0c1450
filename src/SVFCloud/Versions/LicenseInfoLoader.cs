using System.IO;
using System.Reflection;
using DraveNix.Utilities.Reflection;
using System.Linq;
using System.Xml.Serialization;

namespace SVFCloud.Versions
{
    /// <summary>
    /// ライセンス情報を XML ファイルから読み込む。
    /// </summary>
    public class LicenseInfoLoader
    {
        public const string FILE_NAME = "license.info";

        /// <summary>
        /// When true, LisenceFiles entries are prefixed with the license file's directory;
        /// Path.Combine leaves rooted entries unchanged.
        /// </summary>
        public bool PathNormalized { get; set; }

        /// <summary>
        /// Overrides the license file name; null or empty falls back to FILE_NAME.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// AppDomain used to load component assemblies; null means the current domain.
        /// </summary>
        public System.AppDomain AppDomain { get; set; }

        public LicenseInfo Load(string path)
        {
            // Path.Combine with one argument returns it unchanged; errors opening or parsing the
            // file propagate to the caller.
            using (var fs = File.OpenRead(Path.Combine(path)))
            {
                var serializer = new XmlSerializer(typeof(LicenseInfo));
                var licenseInfo = (LicenseInfo)serializer.Deserialize(fs);
                // The base for path normalization is the license file's own folder.
                return NormalizePath(licenseInfo, Path.GetDirectoryName(path));
            }
        }

        /// <summary>
        /// 指定されたディレクトリからライセンス情報をロードします。
        /// </summary>
        /// <param name="path">ディレクトリのパス。</param>
        /// <param name="assemblyName">アセンブリ名。</param>
        /// <returns></returns>
        public LicenseInfo LoadDirectory(string path, string assemblyName = null)
        {
            // Example: for a folder lib\Foo with no name given, the assembly name is Foo; a
            // trailing separator gives an empty name, which LoadAssembly then skips.
            var name = assemblyName ?? Path.GetFileName(path);
            return LoadLicenseInfo(path, name);
        }

        /// <summary>
        /// 指定されたパス直下の各ディレクトリからライセンス情報をロードします。
        /// </summary>
        /// <param name="path">ディレクトリのパス。</param>
        /// <returns></returns>
        public LicenseInfo[] LoadDirectories(string path)
        {
            // Only immediate subfolders are visited, and folders whose assembly is not found come
            // back null and are filtered out. An XML error in one folder's file propagates and
            // ends the whole call.
            return Directory.EnumerateDirectories(path)
                            .Select(d => LoadDirectory(d))
                            .Where(l => l != null)
                            .ToArray();
        }

        private string GetFileName()
        {
            var name = FileName;
            if (string.IsNullOrEmpty(name))
            {
                return FILE_NAME;
            }
            return name;
        }

        private System.AppDomain GetAppDomain()
        {
            return AppDomain ?? System.AppDomain.CurrentDomain;
        }


        private LicenseInfo LoadLicenseInfo(string dir, string name)
        {
            LicenseInfo licenseInfo = null;
            try
            {
                // IOException covers a missing file or folder as well as read failures; any of
                // them yields a minimal entry instead of an error.
                licenseInfo = LoadLicenseInfo(dir);
            }
            catch (IOException)
            {
                licenseInfo = new LicenseInfo
                {
                    Assembly = name
                };
            }
            try
            {
                // Only FileNotFoundException drops the component; other load errors propagate.
                LoadAssembly(licenseInfo);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            return licenseInfo;
        }

        private LicenseInfo LoadLicenseInfo(string dir)
        {
            return Load(Path.Combine(dir, GetFileName()));
        }

        private void LoadAssembly(LicenseInfo licenseInfo)
        {
            // With no assembly name there is nothing to fill in, and the entry is kept as read.
            if (string.IsNullOrWhiteSpace(licenseInfo.Assembly))
            {
                return;
            }

            // AppDomain.Load takes an assembly display name, not a file path.
            var assembly = GetAppDomain().Load(licenseInfo.Assembly);
            // Only null fields are filled, so values present in the license file, even empty
            // strings, win over the assembly attributes.
            if (licenseInfo.Product == null)
            {
                licenseInfo.Product = assembly.GetProduct();
            }
            if (licenseInfo.Auther == null)
            {
                licenseInfo.Auther = assembly.GetCompany();
            }
            if (licenseInfo.Version == null)
            {
                licenseInfo.Version = assembly.GetProductVersion();
            }
            if (licenseInfo.Copyright == null)
            {
                licenseInfo.Copyright = assembly.GetCopyright();
            }
        }

        private LicenseInfo NormalizePath(LicenseInfo licenseInfo, string baseDirectory)
        {
            // Example: a LisenceFiles entry LICENSE.txt in a license file under lib\Foo becomes
            // lib\Foo\LICENSE.txt.
            if (PathNormalized && licenseInfo.LisenceFiles != null)
            {
                licenseInfo.LisenceFiles =
                        licenseInfo.LisenceFiles
                            .Select(f => Path.Combine(baseDirectory, f))
                            .ToArray();
            }

            return licenseInfo;
        }
    }
}
