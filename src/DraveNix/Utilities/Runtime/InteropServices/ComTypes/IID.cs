using System;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes
{
    /// <summary>
    /// 各OLEやCOMで使われるインターフェイスID一覧が書かれています。
    /// </summary>
    public static class IID
    {
        /// <summary>
        /// 空のGUIDです。
        /// </summary>
        /// <remarks>
        /// __uuidof(NULL)を再現するため、得られる数値は同様です。
        /// </remarks>
        public static readonly Guid NULL = Guid.Empty;

        /// <summary>
        /// <para>IUnknown</para>
        /// </summary>
        public static readonly Guid IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        /// <summary>
        /// <para>IDispatch</para>
        /// </summary>
        public static readonly Guid IDispatch = new Guid("00020400-0000-0000-C000-000000000046");
    }
}
