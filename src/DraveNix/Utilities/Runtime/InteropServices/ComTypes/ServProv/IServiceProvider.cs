/*
 * Declares the COM IServiceProvider interface for asking an object for a service by GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.ServProv
{
    /// <summary>
    /// servprov.h の IServiceProvider です。
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
    public interface IServiceProvider
    {
        /// <summary>
        /// ppvObject is a raw pointer holding a reference the caller must release.
        /// </summary>
        [PreserveSig]
        int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject);
    }
}
