namespace DraveNix.Utilities.Runtime.InteropServices.Win32
{
    /// <summary>
    /// Windows SDK の共通定数です。
    /// </summary>
    public static class Win32Consts
    {
        public const int S_OK = 0;
    }
}
