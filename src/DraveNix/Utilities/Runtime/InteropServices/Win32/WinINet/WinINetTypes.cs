/*
 * Declares the WinINet option numbers, flag bits, state and error codes, and the struct shapes
 * passed to and from the option calls. The sequential structs keep the native field order so they
 * can be marshalled directly. INTERNET_PER_CONN_OPTION_LIST, INTERNET_PER_CONN_OPTION and
 * INTERNET_PER_CONN_OPTION_VALUE have no layout attribute and hold managed strings and arrays, so
 * they need conversion before they reach native code.
 */
using System;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
    /// <summary>
    /// InternetQueryOption / InternetSetOption のオプション (INTERNET_OPTION_*) です。
    /// </summary>
    public enum InternetOption : uint
    {
        /// <summary>
        /// The option numbers are not contiguous, and each one takes its own buffer shape; the
        /// structs below pair with them by name, for example InternetOptionHttpVersion with
        /// HTTP_VERSION_INFO.
        /// </summary>
        InternetOptionRefresh = 37,
        InternetOptionProxy = 38,
        InternetOptionSettingsChanged = 39,
        /// <summary>セッションクッキーなど、ブラウザセッションの状態を破棄します。</summary>
        InternetOptionEndBrowserSession = 42,
        InternetOptionConnectedState = 50,
        InternetOptionHttpVersion = 59,
        InternetOptionErrorMask = 62,
        InternetOptionDiagnosticSocketInfo = 67,
        InternetOptionPerConnectionOption = 75,
        InternetOptionSuppressBehavior = 81,
    }

    /// <summary>
    /// InternetOpenUrl のフラグです。
    /// </summary>
    [Flags]
    public enum InternetOpenUrlFlags : uint
    {
        /// <summary>
        /// Each flag is a single bit, so flags combine with the | operator. INTERNET_FLAG_RELOAD is
        /// the top bit, 0x80000000, which an int enum could not hold as a positive value, so the
        /// enum is uint.
        /// </summary>
        None = 0x00000000,
        INTERNET_FLAG_RELOAD = 0x80000000,
        INTERNET_FLAG_EXISTING_CONNECT = 0x20000000,
        INTERNET_FLAG_NO_CACHE_WRITE = 0x04000000,
        INTERNET_FLAG_SECURE = 0x00800000,
        INTERNET_FLAG_KEEP_CONNECTION = 0x00400000,
        INTERNET_FLAG_NO_AUTO_REDIRECT = 0x00200000,
        INTERNET_FLAG_NO_COOKIES = 0x00080000,
        INTERNET_FLAG_PRAGMA_NOCACHE = 0x00000100,
    }

    /// <summary>
    /// INTERNET_STATE_* です。
    /// </summary>
    public enum InternetState : uint
    {
        /// <summary>
        /// The values are separate bits, but the enum has no Flags attribute, so a combined value
        /// prints as a plain number.
        /// </summary>
        INTERNET_STATE_CONNECTED = 0x00000001,
        INTERNET_STATE_DISCONNECTED = 0x00000002,
        INTERNET_STATE_DISCONNECTED_BY_USER = 0x00000010,
        INTERNET_STATE_IDLE = 0x00000100,
        INTERNET_STATE_BUSY = 0x00000200,
    }

    /// <summary>
    /// INTERNET_OPTION_SUPPRESS_BEHAVIOR の値です。
    /// </summary>
    public enum InternetSuppress : uint
    {
        /// <summary>
        /// The values run from 0 to 4 and are not bits, so only one of them can be passed at a
        /// time.
        /// </summary>
        INTERNET_SUPPRESS_RESET_ALL = 0,
        INTERNET_SUPPRESS_COOKIE_POLICY = 1,
        INTERNET_SUPPRESS_COOKIE_POLICY_RESET = 2,
        INTERNET_SUPPRESS_COOKIE_PERSIST = 3,
        INTERNET_SUPPRESS_COOKIE_PERSIST_RESET = 4,
    }

    /// <summary>
    /// INTERNET_PER_CONN_OPTION の dwOption です。
    /// </summary>
    public enum InternetPerConnectionOption : int
    {
        /// <summary>
        /// Backed by int to match the int dwOption field of INTERNET_PER_CONN_OPTION; the values
        /// run from 1 to 10.
        /// </summary>
        INTERNET_PER_CONN_FLAGS = 1,
        INTERNET_PER_CONN_PROXY_SERVER = 2,
        INTERNET_PER_CONN_PROXY_BYPASS = 3,
        INTERNET_PER_CONN_AUTOCONFIG_URL = 4,
        INTERNET_PER_CONN_AUTODISCOVERY_FLAGS = 5,
        INTERNET_PER_CONN_AUTOCONFIG_SECONDARY_URL = 6,
        INTERNET_PER_CONN_AUTOCONFIG_RELOAD_DELAY_MINS = 7,
        INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_TIME = 8,
        INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_URL = 9,
        INTERNET_PER_CONN_FLAGS_UI = 10,
    }

    /// <summary>
    /// WinINet のエラーコード (ERROR_INTERNET_*) です。IHttpSecurity.OnSecurityProblem に渡される値を含みます。
    /// </summary>
    public enum InternetErrorCode : int
    {
        /// <summary>
        /// The codes are not contiguous, so a range test from the first member to the last would
        /// also accept codes that are not listed.
        /// </summary>
        ERROR_INTERNET_SEC_CERT_DATE_INVALID = 12037,
        ERROR_INTERNET_SEC_CERT_CN_INVALID = 12038,
        ERROR_INTERNET_HTTP_TO_HTTPS_ON_REDIR = 12039,
        ERROR_INTERNET_HTTPS_TO_HTTP_ON_REDIR = 12040,
        ERROR_INTERNET_MIXED_SECURITY = 12041,
        ERROR_INTERNET_POST_IS_NON_SECURE = 12042,
        ERROR_INTERNET_INVALID_CA = 12045,
        ERROR_INTERNET_SEC_CERT_ERRORS = 12055,
        ERROR_INTERNET_SEC_CERT_NO_REV = 12056,
        ERROR_INTERNET_SEC_CERT_REV_FAILED = 12057,
        ERROR_INTERNET_SEC_CERT_REVOKED = 12170,
    }

    /// <summary>
    /// InternetSetStatusCallback で登録するコールバックです。
    /// </summary>
    public delegate void InternetStatusCallback(IntPtr hInternet, IntPtr dwContext, uint dwInternetStatus, IntPtr lpvStatusInformation, uint dwStatusInformationLength);

    /// <summary>
    /// CharSet.Unicode marshals both strings as UTF-16 pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct INTERNET_PROXY_INFO
    {
        public InternetAccessType dwAccessType;
        public string lpszProxy;
        public string lpszProxyBypass;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct INTERNET_CONNECTED_INFO
    {
        public InternetState dwConnectedState;
        public uint dwFlags;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct HTTP_VERSION_INFO
    {
        public uint dwMajorVersion;
        public uint dwMinorVersion;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct INTERNET_DIAGNOSTIC_SOCKET_INFO
    {
        /// <summary>
        /// Because this field is an IntPtr, the struct's size differs between 32-bit and 64-bit
        /// processes.
        /// </summary>
        public IntPtr Socket;
        public uint SourcePort;
        public uint DestPort;
        public InternetDiagnosticSocketInfoFlags Flags;
    }

    /// <summary>
    /// INTERNET_PER_CONN_OPTION_LIST のマネージドの形です。ネイティブの形への変換は <see cref="WinINetMethods"/> が行います。
    /// </summary>
    public struct INTERNET_PER_CONN_OPTION_LIST
    {
        public int dwSize;
        public string szConnection;
        public int dwOptionCount;
        public int dwOptionError;
        public INTERNET_PER_CONN_OPTION[] pOptions;
    }

    /// <summary>
    /// INTERNET_PER_CONN_OPTION のマネージドの形です。
    /// </summary>
    public struct INTERNET_PER_CONN_OPTION
    {
        public InternetPerConnectionOption dwOption;
        /// <summary>
        /// Value carries all three union members, but only the one selected by dwOption is
        /// meaningful, for example pszValue for INTERNET_PER_CONN_PROXY_SERVER and dwValue for
        /// INTERNET_PER_CONN_FLAGS.
        /// </summary>
        public INTERNET_PER_CONN_OPTION_VALUE Value;
    }

    /// <summary>
    /// INTERNET_PER_CONN_OPTION の値です。ネイティブでは共用体ですが、ここでは別々のフィールドです。
    /// </summary>
    public struct INTERNET_PER_CONN_OPTION_VALUE
    {
        public uint dwValue;
        public string pszValue;
        /// <summary>
        /// This is the ComTypes FILETIME, a 64-bit time split into two 32-bit halves, as used by
        /// INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_TIME.
        /// </summary>
        public FILETIME ftValue;
    }
}
