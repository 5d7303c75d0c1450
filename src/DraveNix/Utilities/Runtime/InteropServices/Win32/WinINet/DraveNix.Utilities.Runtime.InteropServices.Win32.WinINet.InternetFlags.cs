using System;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
    /// <summary>
    /// Flags used in various Wininet.dll functions.
    /// </summary>
    [Flags]
    [Obsolete("各関数で使用できるフラグは決まっているため、この enum から使用できるものをコピーして新規フラグを作成する。")]
    internal enum InternetFlags : uint
    {
        /// <summary>
        /// Several names below share a value, for example DONT_CACHE and NO_CACHE_WRITE, and
        /// FROM_CACHE and OFFLINE. Formatting a value prints only one of the names.
        /// </summary>
        None = 0,

        /// <summary>
        /// Forces a download of the requested file, object, or directory listing from
        /// the origin server, not from the cache.
        /// </summary>
        INTERNET_FLAG_RELOAD = 0x80000000,

        /// <summary>
        /// Returns the file as an array of bytes.
        /// </summary>
        INTERNET_FLAG_RAW_DATA = 0x40000000,

        /// <summary>
        /// Uses the active FTP session.
        /// </summary>
        INTERNET_FLAG_EXISTING_CONNECT = 0x20000000,

        /// <summary>
        /// Enables asynchronous requests.
        /// </summary>
        INTERNET_FLAG_ASYNC = 0x10000000,

        /// <summary>
        /// Uses passive FTP.
        /// </summary>
        INTERNET_FLAG_PASSIVE = 0x08000000,

        /// <summary>
        /// In Gopher, obsolete. Use INTERNET_FLAG_DONT_CACHE.
        /// Does not save results in the cache to GopherFindFirstFile,
        /// GopherOpenFile, GopherFindNextFile, or GopherGetAttribute.
        /// </summary>
        INTERNET_FLAG_NO_CACHE_WRITE = 0x04000000,

        /// <summary>
        /// In Gopher, causes HttpOpenRequest to return a HINTERNET handle to a File object that can be
        /// used for subsequent calls to the CreateUrlCacheEntry, CommitUrlCacheEntry,
        /// and RetrieveUrlCacheEntryFile functions. (Gopher support is deprecated.)
        /// </summary>
        INTERNET_FLAG_DONT_CACHE = 0x04000000,

        /// <summary>
        /// In Gopher, obsolete. Use INTERNET_FLAG_DONT_CACHE.
        /// Does not add the returned entity to the cache.
        /// </summary>
        INTERNET_FLAG_MAKE_PERSISTENT = 0x02000000,

        /// <summary>
        /// Does not make network requests. All entities are returned from the cache.
        /// </summary>
        INTERNET_FLAG_FROM_CACHE = 0x01000000,

        /// <summary>
        /// Identical to INTERNET_FLAG_FROM_CACHE.
        /// In Gopher, always fails unless INTERNET_FLAG_FROM_CACHE is also set.
        /// No network requests are made. All entities are obtained from the cache.
        /// </summary>
        INTERNET_FLAG_OFFLINE = 0x01000000,

        /// <summary>
        /// Uses Secure Sockets Layer (SSL) or private communications technology (PCT)/TLS/HTTPS.
        /// </summary>
        INTERNET_FLAG_SECURE = 0x00800000,

        /// <summary>
        /// Does not terminate the connection to the server after the request completes.
        /// </summary>
        INTERNET_FLAG_KEEP_CONNECTION = 0x00400000,

        /// <summary>
        /// Disables automatic redirect handling for HTTP requests.
        /// </summary>
        INTERNET_FLAG_NO_AUTO_REDIRECT = 0x00200000,

        /// <summary>
        /// Same value as SECURITY_SQOS_PRESENT and FILE_FLAG_OPEN_NO_RECALL in the file enums, but
        /// this one belongs to a different enum.
        /// </summary>
        INTERNET_FLAG_READ_PREFETCH = 0x00100000,

        /// <summary>
        /// Does not automatically add cookie headers to requests and does not automatically
        /// add returned cookies to the cookie database.
        /// </summary>
        INTERNET_FLAG_NO_COOKIES = 0x00080000,

        /// <summary>
        /// Disables checking for Integrated Windows authentication.
        /// </summary>
        INTERNET_FLAG_NO_AUTH = 0x00040000,

        /// <summary>
        /// If an HTTP request is redirected to a region that would normally be
        /// blocked because of security settings, overrides the security manager
        /// and allows the redirection. Applies only to zone blocking through the
        /// registry, not zone blocking through group policy.
        /// </summary>
        INTERNET_FLAG_RESTRICTED_ZONE = 0x00020000,

        /// <summary>
        /// If the requested item is not in the cache and a network
        /// request fails because the user is offline or the server
        /// cannot be reached, then return the existing cache item
        /// if it is expired, else return an error.
        /// </summary>
        INTERNET_FLAG_CACHE_IF_NET_FAIL = 0x00010000,

        /// <summary>
        /// Ignores a redirection from an HTTP site to an HTTPS site.
        /// </summary>
        INTERNET_FLAG_IGNORE_REDIRECT_TO_HTTP = 0x00008000,

        /// <summary>
        /// Ignores a redirection from an HTTPS site to an HTTP site.
        /// </summary>
        INTERNET_FLAG_IGNORE_REDIRECT_TO_HTTPS = 0x00004000,

        /// <summary>
        /// Vestigial. Do not use.
        /// </summary>
        INTERNET_FLAG_IGNORE_CERT_DATE_INVALID = 0x00002000,

        /// <summary>
        /// Ignores incorrect common names in security certificates.
        /// </summary>
        INTERNET_FLAG_IGNORE_CERT_CN_INVALID = 0x00001000,

        /// <summary>
        /// Not implemented for Windows Internet (WinINet) Protocols 5.0 and later.
        /// To perform a conditional get request, use the HTTP_ADDREQ_FLAG_IF_NEW flag
        /// with the HttpAddRequestHeaders function to specify the date to compare.
        /// Causes a file or object to be retrieved from the origin server, but
        /// checks whether a newer file or object is available. If there is not,
        /// then a file or object is obtained from the cache associated with the
        /// request handle.
        /// </summary>
        INTERNET_FLAG_RESYNCHRONIZE = 0x00000800,

        /// <summary>
        /// In Gopher, treats a Gopher locator as an .lnk (shortcut) file.
        /// </summary>

        INTERNET_FLAG_HYPERLINK = 0x00000400,

        /// <summary>
        /// Disables the cookie user interface.
        /// </summary>
        INTERNET_FLAG_NO_UI = 0x00000200,

        /// <summary>
        /// In HttpOpenRequest, forces the URL to be added to the cache as a new entry.
        /// A wise application should specify this flag on each request that a cache entry
        /// must be created. Failure to do this results in the request working, but the URL
        /// is not added to the cache as a new entry.
        /// Historically, this flag forced the entity and headers to be (re-)cached, even if
        /// the result was the same (that is, they overwrote an existing cache entry). This
        /// is really only applicable when INTERNET_FLAG_RELOAD or INTERNET_FLAG_RESYNCHRONIZE
        /// is also specified. With this change, the stored entity is deleted and the extra
        /// metadata is reset, then INTERNET_FLAG_PRAGMA_NOCACHE is processed.
        /// </summary>
        INTERNET_FLAG_PRAGMA_NOCACHE = 0x00000100,

        /// <summary>
        /// Not implemented. Returns ERROR_INTERNET_INVALID_OPERATION.
        /// Allows HttpOpenRequest to return successfully the handle of a request that the
        /// wininet.dll file would have otherwise made asynchronous. This handle is only
        /// valid for use in the HttpSendRequestEx function.
        /// </summary>
        INTERNET_FLAG_CACHE_ASYNC = 0x00000080,

        /// <summary>
        /// Does not send referrer information when following a hyperlink.
        /// </summary>
        INTERNET_FLAG_FORMS_SUBMIT = 0x00000040,

        /// <summary>
        /// In HttpOpenRequest, forces a reload if there was no Expires time and no
        /// LastModified time returned from the server when determining whether to
        /// reload the item from the network. Does not override other cache directives.
        /// </summary>
        INTERNET_FLAG_FWD_BACK = 0x00000020,

        /// <summary>
        /// In HttpOpenRequest, obsolete. Use INTERNET_FLAG_MUST_CACHE_REQUEST.
        /// Causes the temporary file to be converted to a cache file.
        /// In Gopher, obsolete. Generates a Find (HINTERNET) handle if the GopherOpenFile function was used.
        /// </summary>
        INTERNET_FLAG_NEED_FILE = 0x00000010,

        /// <summary>
        /// In HttpOpenRequest, obsolete. Use INTERNET_FLAG_MUST_CACHE_REQUEST.
        /// </summary>
        INTERNET_FLAG_MUST_CACHE_REQUEST = 0x00000010,

        /// <summary>
        /// Forces the use of ASCII transfer mode for FTP file transfers.
        /// </summary>
        INTERNET_FLAG_TRANSFER_ASCII = 0x00000001,

        /// <summary>
        /// Forces the use of binary transfer mode for FTP file transfers.
        /// </summary>
        INTERNET_FLAG_TRANSFER_BINARY = 0x00000002,
    }

    
}
