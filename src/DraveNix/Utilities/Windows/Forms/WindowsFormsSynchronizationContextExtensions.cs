using System.Threading;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// <see cref="WindowsFormsSynchronizationContext"/> の拡張メソッドを定義するクラス。
    /// </summary>
    public static class WindowsFormsSynchronizationContextExtensions
    {
        /// <summary>
        /// <see cref="WindowsFormsSynchronizationContext"/> をインストールしているか調べる。
        /// </summary>
        /// <returns><c>true</c> : 設定している。<c>false</c> : 設定していない。</returns>
        public static bool IsInstalled() => SynchronizationContext.Current is WindowsFormsSynchronizationContext;

        /// <summary>
        /// <see cref="WindowsFormsSynchronizationContext"/> を設定する。
        /// </summary>
        /// <returns>設定した <see cref="SynchronizationContext.Current"/> 。既に設定済みの場合は <c>null</c> 。</returns>
        public static SynchronizationContext Install()
        {
            // Returning null signals that an existing context was left untouched and that the
            // caller should not restore anything.
            if (IsInstalled())
            {
                return null;
            }

            // Only the current thread's context is replaced; other threads are not affected.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            return SynchronizationContext.Current;
        }
    }
}
