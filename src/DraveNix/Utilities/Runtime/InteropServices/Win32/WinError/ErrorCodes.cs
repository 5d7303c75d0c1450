namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinError
{
    /// <summary>
    /// winerror.h のエラーコードです。
    /// </summary>
    public static class ErrorCodes
    {
        /// <summary>IDispatch.Invoke の例外。詳細は EXCEPINFO にあります。</summary>
        public const int DISP_E_EXCEPTION = unchecked((int)0x80020009);
    }
}
