/*
 * Checks the update detection of ApplicationUpdaterBase through FileUpdater, which reads its
 * version text from a temporary file through a file URI. Check writes the text, runs CheckUpdate
 * against the given current version, and deletes the file whatever the outcome. The version comes
 * on the first line, and a second line may hold JSON. When no Version is set, the test assembly's
 * own version is compared.
 */
using System;
using System.IO;
using SVFCloud.Web.Update;
using Xunit;

namespace Tests.Web
{
    public class ApplicationUpdaterTests
    {
        /// <summary>
        /// An updater of this (test) assembly that reads its version text from a local file.
        /// </summary>
        private class FileUpdater : ApplicationUpdaterBase
        {
            public string UpdateUrl { get; set; }

            public bool Check() => CheckUpdate(null);

            protected override bool IsEnabled() => true;

            protected override string GetUpdateUrl() => UpdateUrl;

            protected override string GetFileUrl() => "{version}/Setup.exe";
        }

        private static bool Check(string versionText, Version current)
        {
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, versionText);
                // new Uri(path).AbsoluteUri turns the temp path into a file URI that the updater
                // fetches like any update URL.
                var updater = new FileUpdater { UpdateUrl = new Uri(path).AbsoluteUri, Version = current };
                return updater.Check();
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void NewerVersionTextNeedsUpdate()
        {
            Assert.True(Check("1.2.4.0\n", new Version(1, 2, 3, 4)));
            Assert.True(Check("2.0.0.0\n{\"url\":\"https://example.invalid/{version}/Setup.exe\"}\n", new Version(1, 2, 3, 4)));
        }

        [Fact]
        public void SameOrOlderVersionTextNeedsNoUpdate()
        {
            // An equal or an older version gives false, since only a strictly newer version needs
            // an update.
            Assert.False(Check("1.2.3.4", new Version(1, 2, 3, 4)));
            Assert.False(Check("1.0.0.0\n", new Version(1, 2, 3, 4)));
        }

        [Fact]
        public void WithoutVersionTheAddInAssemblyVersionIsCompared()
        {
            // With Version null the updater compares this test assembly's version: the same
            // version gives false, and one major version higher gives true.
            var own = typeof(ApplicationUpdaterTests).Assembly.GetName().Version;
            Assert.False(Check(own.ToString(), null));
            Assert.True(Check(new Version(own.Major + 1, 0, 0, 0).ToString(), null));
        }
    }
}
