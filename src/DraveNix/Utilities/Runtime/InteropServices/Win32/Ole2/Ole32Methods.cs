/*
 * Wraps ole32.dll functions that read OLE registration for a class ID: its verbs, user type name,
 * misc status flags and data formats. The public methods take the CLSID by value and pass a
 * reference to their local copy, so callers need not pass ref.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.OleIdl;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.Ole2
{
    /// <summary>
    /// ole32.dll のレジストリ参照関数です。失敗の HRESULT は例外になります。
    /// </summary>
    public static class Ole32Methods
    {
        public static IEnumOLEVERB OleRegEnumVerbs(Guid clsid) => NativeMethods.OleRegEnumVerbs(ref clsid);

        public static string OleRegGetUserType(Guid clsid, USERCLASSTYPE dwFormOfType) => NativeMethods.OleRegGetUserType(ref clsid, dwFormOfType);

        public static OLEMISC OleRegGetMiscStatus(Guid clsid, DVASPECT dwAspect) => NativeMethods.OleRegGetMiscStatus(ref clsid, dwAspect);

        public static IEnumFORMATETC OleRegEnumFormatEtc(Guid clsid, DATADIR dwDirection) => NativeMethods.OleRegEnumFormatEtc(ref clsid, dwDirection);

        private static class NativeMethods
        {
            private const string MODULE_NAME = "ole32.dll";

            /// <summary>
            /// PreserveSig = false turns a failing HRESULT into an exception and returns the native
            /// out parameter as the method's result.
            /// </summary>
            [DllImport(MODULE_NAME, PreserveSig = false)]
            public static extern IEnumOLEVERB OleRegEnumVerbs([In] ref Guid clsid);

            /// <summary>
            /// The marshaler copies the returned native string and frees it with CoTaskMemFree.
            /// </summary>
            [DllImport(MODULE_NAME, PreserveSig = false)]
            [return: MarshalAs(UnmanagedType.LPWStr)]
            public static extern string OleRegGetUserType([In] ref Guid clsid, USERCLASSTYPE dwFormOfType);

            [DllImport(MODULE_NAME, PreserveSig = false)]
            public static extern OLEMISC OleRegGetMiscStatus([In] ref Guid clsid, DVASPECT dwAspect);

            [DllImport(MODULE_NAME, PreserveSig = false)]
            public static extern IEnumFORMATETC OleRegEnumFormatEtc([In] ref Guid clsid, DATADIR dwDirection);
        }
    }
}
