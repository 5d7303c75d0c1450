using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.SHDocVw
{
    /// <summary>
    /// WebBrowser コントロール (SHDocVw) の設定です。
    /// </summary>
    public static class WebBrowserSupport
    {
        private const string FEATURE_BROWSER_EMULATION = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        /// <summary>
        /// このプロセスの WebBrowser コントロールが使う IE のバージョン (例: 11001) を、現在のユーザーのレジストリに設定します。
        /// </summary>
        /// <param name="version">エミュレーションのバージョン。</param>
        /// <param name="enable">true なら設定し、false なら設定を削除します。</param>
        public static void SetBrowserEmulation(int version, bool enable)
        {
            // The setting is keyed by the executable's file name, e.g. EXCEL.EXE for an add-in.
            var name = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
            using (var key = Registry.CurrentUser.CreateSubKey(FEATURE_BROWSER_EMULATION))
            {
                if (enable)
                    key.SetValue(name, version, RegistryValueKind.DWord);
                else
                    key.DeleteValue(name, false);
            }
        }
    }
}
