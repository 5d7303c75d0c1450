/*
 * Tests HRESULT values by sign alone; the facility and code bits never change the result.
 */
namespace DraveNix.Utilities.Runtime.InteropServices
{
    /// <summary>
    /// HRESULT の判定です。負の値 (重大度ビットが立っている値) が失敗を表します。
    /// </summary>
    public static class HResult
    {
        /// <summary>
        /// S_FALSE is positive, so Succeeded treats it as success like S_OK.
        /// </summary>
        public const int S_FALSE = 1;

        public static bool Failed(int hr) => hr < 0;

        public static bool Succeeded(int hr) => hr >= 0;
    }
}
