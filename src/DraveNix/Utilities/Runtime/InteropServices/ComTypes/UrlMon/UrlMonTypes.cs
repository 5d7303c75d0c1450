/*
 * Declares URL moniker enums and structures from urlmon.h used by a bind status callback: progress
 * status codes, bind flags, data notification flags, and the BINDINFO and AUTHENTICATEINFO layouts
 * the callback fills in. The sequential layouts follow the native structures field by field, so a
 * field cannot be moved or resized without breaking the offsets the native side reads.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.UrlMon
{
    /// <summary>
    /// IBindStatusCallback.OnProgress の状態コードです。
    /// </summary>
    public enum BINDSTATUS : uint
    {
        /// <summary>
        /// Plain sequential values, not flags: each progress notification carries one of them.
        /// </summary>
        BINDSTATUS_FINDINGRESOURCE = 1,
        BINDSTATUS_CONNECTING = 2,
        BINDSTATUS_REDIRECTING = 3,
        BINDSTATUS_BEGINDOWNLOADDATA = 4,
        BINDSTATUS_DOWNLOADINGDATA = 5,
        BINDSTATUS_ENDDOWNLOADDATA = 6,
        BINDSTATUS_BEGINDOWNLOADCOMPONENTS = 7,
        BINDSTATUS_INSTALLINGCOMPONENTS = 8,
        BINDSTATUS_ENDDOWNLOADCOMPONENTS = 9,
        BINDSTATUS_USINGCACHEDCOPY = 10,
        BINDSTATUS_SENDINGREQUEST = 11,
        BINDSTATUS_CLASSIDAVAILABLE = 12,
        BINDSTATUS_MIMETYPEAVAILABLE = 13,
        BINDSTATUS_CACHEFILENAMEAVAILABLE = 14,
        BINDSTATUS_BEGINSYNCOPERATION = 15,
        BINDSTATUS_ENDSYNCOPERATION = 16,
    }

    /// <summary>
    /// バインドの方法を指定するフラグです。
    /// </summary>
    [Flags]
    public enum BINDF : uint
    {
        /// <summary>
        /// Bits combine into one bind flags value, e.g. BINDF_ASYNCHRONOUS | BINDF_ASYNCSTORAGE is
        /// 0x3.
        /// </summary>
        BINDF_ASYNCHRONOUS = 0x00000001,
        BINDF_ASYNCSTORAGE = 0x00000002,
        BINDF_NOPROGRESSIVERENDERING = 0x00000004,
        BINDF_OFFLINEOPERATION = 0x00000008,
        BINDF_GETNEWESTVERSION = 0x00000010,
        BINDF_NOWRITECACHE = 0x00000020,
        BINDF_NEEDFILE = 0x00000040,
        BINDF_PULLDATA = 0x00000080,
        BINDF_IGNORESECURITYPROBLEM = 0x00000100,
        BINDF_RESYNCHRONIZE = 0x00000200,
        BINDF_HYPERLINK = 0x00000400,
        BINDF_NO_UI = 0x00000800,
        BINDF_SILENTOPERATION = 0x00001000,
        BINDF_PRAGMA_NO_CACHE = 0x00002000,
    }

    /// <summary>
    /// IBindStatusCallbackEx.GetBindInfoEx の追加フラグです。
    /// </summary>
    [Flags]
    public enum BINDF2 : uint
    {
        BINDF2_DISABLEBASICOVERHTTP = 0x00000001,
        BINDF2_DISABLEAUTOCOOKIEHANDLING = 0x00000002,
        BINDF2_READ_DATA_GREATER_THAN_4GB = 0x00000004,
        BINDF2_DISABLE_HTTP_REDIRECT_XSECURITYID = 0x00000008,
    }

    /// <summary>
    /// IBindStatusCallback.OnDataAvailable の通知の種類です。
    /// </summary>
    [Flags]
    public enum BSCF : uint
    {
        /// <summary>
        /// Several can be set in one notification, e.g. 0x5 when the first notification is also the
        /// last.
        /// </summary>
        BSCF_FIRSTDATANOTIFICATION = 0x00000001,
        BSCF_INTERMEDIATEDATANOTIFICATION = 0x00000002,
        BSCF_LASTDATANOTIFICATION = 0x00000004,
        BSCF_DATAFULLYAVAILABLE = 0x00000008,
        BSCF_AVAILABLEDATASIZEUNKNOWN = 0x00000010,
    }

    /// <summary>
    /// urlmon.h の BINDINFO です。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BINDINFO
    {
        /// <summary>
        /// Set to the size of the structure before it is handed over, as the native side uses it to
        /// know which fields exist.
        /// </summary>
        public uint cbSize;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string szExtraInfo;
        public STGMEDIUM stgmedData;
        public uint grfBindInfoF;
        public uint dwBindVerb;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string szCustomVerb;
        public uint cbstgmedData;
        public uint dwOptions;
        public uint dwOptionsFlags;
        public uint dwCodePage;
        /// <summary>
        /// Embedded by value, not as a pointer, so its three fields sit inline between dwCodePage
        /// and iid.
        /// </summary>
        public SECURITY_ATTRIBUTES securityAttributes;
        public Guid iid;
        [MarshalAs(UnmanagedType.IUnknown)]
        public object pUnk;
        public uint dwReserved;

        /// <summary>
        /// The native SECURITY_ATTRIBUTES layout (DWORD, pointer, BOOL), as embedded in BINDINFO.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SECURITY_ATTRIBUTES
        {
            /// <summary>
            /// nLength holds the byte size of this structure, as in the native one.
            /// </summary>
            public uint nLength;
            public IntPtr lpSecurityDescriptor;
            public int bInheritHandle;
        }
    }

    /// <summary>
    /// IAuthenticateEx.AuthenticateEx の認証情報です。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AUTHENTICATEINFO
    {
        public uint dwFlags;
        public uint dwReserved;
    }
}
