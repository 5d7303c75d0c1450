/*
 * Sequential codes from 1 to 14 that identify the kind of an internet handle. Each FTP and Gopher
 * find or file kind has a matching _HTML kind numbered one higher, and the HTTP and file request
 * kinds come last; the codes are exclusive, not flags.
 */
namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
    public enum InternetHandleType : int
    {
        INTERNET_HANDLE_TYPE_INTERNET = 1,
        INTERNET_HANDLE_TYPE_CONNECT_FTP = 2,
        INTERNET_HANDLE_TYPE_CONNECT_GOPHER = 3,
        INTERNET_HANDLE_TYPE_CONNECT_HTTP = 4,
        INTERNET_HANDLE_TYPE_FTP_FIND = 5,
        INTERNET_HANDLE_TYPE_FTP_FIND_HTML = 6,
        INTERNET_HANDLE_TYPE_FTP_FILE = 7,
        INTERNET_HANDLE_TYPE_FTP_FILE_HTML = 8,
        INTERNET_HANDLE_TYPE_GOPHER_FIND = 9,
        INTERNET_HANDLE_TYPE_GOPHER_FIND_HTML = 10,
        INTERNET_HANDLE_TYPE_GOPHER_FILE = 11,
        INTERNET_HANDLE_TYPE_GOPHER_FILE_HTML = 12,
        INTERNET_HANDLE_TYPE_HTTP_REQUEST = 13,
        INTERNET_HANDLE_TYPE_FILE_REQUEST = 14,
    }

    
}
