/*
 * Declares Word's application event dispatch interface for COM interop, listing the nine events
 * that WindowManager has handlers for. Each method is bound by its DispId, so Word's event calls
 * reach the matching method. The delegate type at the end describes a parameterless DocumentChange
 * handler.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// The GUID and the IDispatch interface type must match Word's registered event interface for
    /// the runtime to connect to it.
    /// </summary>
    [ComImport]
    [Guid("00020A01-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ApplicationEvents4
    {
        /// <summary>
        /// Word raises these through IDispatch by DispId, so the DispId numbers, not the
        /// declaration order, decide which method an event reaches.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void Quit();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        void DocumentChange();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        void WindowActivate([MarshalAs(UnmanagedType.Interface), In] Document Doc, [MarshalAs(UnmanagedType.Interface), In] Window Wn);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        void WindowDeactivate([MarshalAs(UnmanagedType.Interface), In] Document Doc, [MarshalAs(UnmanagedType.Interface), In] Window Wn);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        void WindowSize([MarshalAs(UnmanagedType.Interface), In] Document Doc, [MarshalAs(UnmanagedType.Interface), In] Window Wn);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        void ProtectedViewWindowOpen([MarshalAs(UnmanagedType.Interface), In] ProtectedViewWindow PvWindow);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        void ProtectedViewWindowSize([MarshalAs(UnmanagedType.Interface), In] ProtectedViewWindow PvWindow);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        void ProtectedViewWindowActivate([MarshalAs(UnmanagedType.Interface), In] ProtectedViewWindow PvWindow);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        void ProtectedViewWindowDeactivate([MarshalAs(UnmanagedType.Interface), In] ProtectedViewWindow PvWindow);
    }
}

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Matches the parameterless signature of DocumentChange.
    /// </summary>
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();
}
