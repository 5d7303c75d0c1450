using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32
{
    /// <summary>
    /// Represents a Windows error.
    /// </summary>
    [System.Serializable]
    public class WindowsException : System.ComponentModel.Win32Exception
    {
        /// <summary>
        /// Reads the calling thread's last Win32 error, so construct this right after the failing
        /// native call, before anything else can overwrite it.
        /// </summary>
        public WindowsException() : this(Marshal.GetLastWin32Error()) { }
        public WindowsException(int error) : base(error)
        {
            // Win32Exception automatically translates an internal error code to an HResult, but only works for 0x80070000 facility errors.
            // Not only does the wapper code in the .NET framework assume that the user supplies an HResult instead of a Win32 error, but it ignores any other facility.
            HResult = MarshalExtensions.GetHRForLastWin32Error(error);
        }
        public WindowsException(int error, string message) : base(error, message)
        {
            // Same HResult mapping as above; the custom message does not affect it.
            HResult = MarshalExtensions.GetHRForLastWin32Error(error);
        }
        protected WindowsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
