using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet
{
	/// <summary>
	/// Wrap methods of WinINet.dll
	/// </summary>
	public static class WinINetMethods
	{
		/// <summary>
		/// Initializes an application's use of the WinINet functions.
		/// </summary>
		/// <param name="dwAccessType">Type of access required.</param>
		/// <param name="lpszProxyName">Name of the proxy.</param>
		/// <param name="lpszProxyBypass">Server bypass list.</param>
		/// <param name="dwFlags">Internet open options.</param>
		/// <returns>Internet access handle.</returns>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetopena"/>.</remarks>
		public static SafeInternetHandle InternetOpenCurrentProcess(InternetAccessType dwAccessType, string lpszProxyName = null, string lpszProxyBypass = null, InternetOpenFlags dwFlags = InternetOpenFlags.None)
		{
			// The agent name is only the file name of this process's main module, with the
			// directory removed.
			string agent = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
			return InternetOpen(agent, dwAccessType, lpszProxyName, lpszProxyBypass, dwFlags);
		}

		/// <summary>
		/// Initializes an application's use of the WinINet functions.
		/// </summary>
		/// <param name="lpszAgent">Name of the application or entity calling the WinINet functions.</param>
		/// <param name="dwAccessType">Type of access required.</param>
		/// <param name="lpszProxyName">Name of the proxy.</param>
		/// <param name="lpszProxyBypass">Server bypass list.</param>
		/// <param name="dwFlags">Internet open options.</param>
		/// <returns>Internet access handle.</returns>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetopena"/>.</remarks>
		public static SafeInternetHandle InternetOpen(string lpszAgent, InternetAccessType dwAccessType, string lpszProxyName = null, string lpszProxyBypass = null, InternetOpenFlags dwFlags = InternetOpenFlags.None)
		{
			if (!TryInternetOpen(lpszAgent, dwAccessType, out var hInternet, lpszProxyName, lpszProxyBypass, dwFlags))
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}

			return hInternet;
		}

		/// <summary>
		/// Initializes an application's use of the WinINet functions.
		/// </summary>
		/// <param name="lpszAgent">Name of the application or entity calling the WinINet functions.</param>
		/// <param name="dwAccessType">Type of access required.</param>
		/// <param name="hInternet">Internet access handle.</param>
		/// <param name="lpszProxyName">Name of the proxy.</param>
		/// <param name="lpszProxyBypass">Server bypass list.</param>
		/// <param name="dwFlags">Internet open options.</param>
		/// <returns>true if the function succeeds.otherwise, false. To get extended error information, call GetLastError.</returns>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetopena"/>.</remarks>
		public static bool TryInternetOpen(string lpszAgent, InternetAccessType dwAccessType, out SafeInternetHandle hInternet, string lpszProxyName = null, string lpszProxyBypass = null, InternetOpenFlags dwFlags = InternetOpenFlags.None)
		{
			hInternet = NativeMethods.InternetOpen(lpszAgent, dwAccessType, lpszProxyName, lpszProxyBypass, dwFlags);

			// A null handle is the only failure signal here. The caller reads the reason from the
			// last Win32 error, which the import keeps through SetLastError = true.
			return !hInternet.IsNull();
		}

		/// <summary>
		/// Registers the status callback function that WinINet calls to indicate the progress of an Internet operation.
		/// </summary>
		/// <param name="hInternet">Internet handle that was returned from InternetOpen.</param>
		/// <param name="lpfnInternetCallback">Address of a callback function.</param>
		/// <returns>Pointer to the previously defined status callback function, or NULL if no previous callback function is defined.</returns>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetstatuscallback"/>.</remarks>
		public static InternetStatusCallback InternetSetStatusCallback(this SafeInternetHandle hInternet, InternetStatusCallback lpfnInternetCallback)
		{
			// WinINet returns this value instead of a previous callback when the given callback is
			// rejected.
			var INTERNET_INVALID_STATUS_CALLBACK = new IntPtr(-1);
			var ptr = IntPtr.Zero;
			if (lpfnInternetCallback != null)
			{
				// Only the function pointer goes to native code, so the caller must keep
				// lpfnInternetCallback alive while it is registered. Otherwise the delegate may be
				// collected while WinINet still calls it.
				ptr = Marshal.GetFunctionPointerForDelegate(lpfnInternetCallback);
			}

			// Passing a null delegate sends a zero pointer, which removes the current callback.
			var result = NativeMethods.InternetSetStatusCallback(hInternet.OrNull(), ptr);
			if (result == IntPtr.Zero)
			{
				return null;
			}
			if (result == INTERNET_INVALID_STATUS_CALLBACK)
			{
				throw new ArgumentException("The callback function is not valid.", "lpfnInternetCallback");
			}

			// The previous native callback is wrapped in a new delegate. It is not the same
			// delegate instance that was registered before.
			return Marshal.GetDelegateForFunctionPointer<InternetStatusCallback>(result);
		}

		/// <summary>
		/// Opens a resource specified by a complete FTP, gopher, HTTP or HTTPS URL.
		/// </summary>
		/// <param name="hInternet">Handle returned by a previous call to InternetOpen.</param>
		/// <param name="lpszUrl">URL to begin reading. Only URLs beginning with either ftp:, gopher:, http: or https: are supported.</param>
		/// <param name="lpszHeaders">Additional HTTP headers to be sent to the HTTP server.</param>
		/// <param name="dwFlags">Flags that control the caching behavior and security check options.</param>
		/// <param name="dwContext">The context value to identify the application context associated with hInternet. (64bit Only)</param>
		/// <returns>Handle to the requested URL. This value is NULL on failure.</returns>
		/// <remarks>For details, see MSDN: <see href="https://msdn.microsoft.com/en-us/library/windows/desktop/aa385125.aspx"/>.</remarks>
		/// <exception cref="Win32Exception">Thrown if the requested URL could not be opened.</exception>
		public static SafeInternetHandle InternetOpenUrl(this SafeInternetHandle hInternet, string lpszUrl, string lpszHeaders, InternetOpenUrlFlags dwFlags, IntPtr dwContext)
		{
			// The header length is in characters. -1 is passed for null headers, which WinINet
			// reads as a null-terminated or absent string.
			SafeInternetHandle hUrl = NativeMethods.InternetOpenUrl(hInternet.OrNull(), lpszUrl, lpszHeaders, lpszHeaders == null ? -1 : lpszHeaders.Length, dwFlags, dwContext);

			// Failure is detected through IsInvalid on the returned handle, and the last Win32
			// error is then raised as an exception.
			if (hUrl.IsInvalid)
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}

			return hUrl;
		}

		/// <summary>
		/// Queries an Internet option on the specified handle.
		/// </summary>
		/// <param name="hInternet">Handle on which to query information.</param>
		/// <param name="dwOption">Internet option to query.</param>
		/// <param name="lpBuffer">Pointer to a buffer in which the option is returned.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetqueryoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetQueryOption(this SafeInternetHandle hInternet, InternetOption dwOption, out string lpBuffer)
		{
			lpBuffer = null;

			// For a string option, size is a byte count. The same value is updated by the query
			// and then bounds the string read.
			int size = InternetQueryBufferSize(hInternet, dwOption);

			using (var ptr = MarshalExtensions.AllocHGlobalBuffer(size))
			{
				InternetQueryOption(hInternet, dwOption, ptr.Pointer, ref size);
				lpBuffer = PtrToString(ptr.Pointer, size);
			}
		}

		/// <summary>
		/// Queries an Internet option on the specified handle.
		/// </summary>
		/// <param name="hInternet">Handle on which to query information.</param>
		/// <param name="dwOption">Internet option to query.</param>
		/// <param name="lpBuffer">Pointer to a buffer in which the option is returned.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetqueryoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetQueryOption(this SafeInternetHandle hInternet, InternetOption dwOption, out INTERNET_PROXY_INFO lpBuffer)
		{
			lpBuffer = default;

			int size = InternetQueryBufferSize(hInternet, dwOption);
			// A required size of 0 or less means there is nothing to read into the structure, so
			// this throws instead of allocating an empty buffer.
			if (size <= 0) { throw new InvalidOperationException("No required buffer operation: " + dwOption); }

			using (var ptr = MarshalExtensions.AllocHGlobalBuffer(size))
			{
				InternetQueryOption(hInternet, dwOption, ptr.Pointer, ref size);
				// The returned structure still holds pointers into this buffer, and the buffer is
				// freed when the using block ends.
				lpBuffer = Marshal.PtrToStructure<INTERNET_PROXY_INFO>(ptr.Pointer);
			}
		}

		/// <summary>
		/// Queries an Internet option on the specified handle.
		/// </summary>
		/// <param name="hInternet">Handle on which to query information.</param>
		/// <param name="dwOption">Internet option to query.</param>
		/// <param name="lpBuffer">Pointer to a buffer in which the option is returned.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetqueryoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetQueryOption(this SafeInternetHandle hInternet, InternetOption dwOption, ref INTERNET_PER_CONN_OPTION_LIST lpBuffer)
		{
			// The size comes from the caller's list rather than from InternetQueryBufferSize,
			// because this buffer is built from that list.
			int size = SizeOfAll(ref lpBuffer);
			if (size <= 0) { throw new InvalidOperationException("No required buffer operation: " + dwOption); }

			using (var ptr = MarshalExtensions.AllocHGlobalBuffer(size))
			{
				try
				{
					// The caller's pOptions must list the option ids to query before the call. An
					// empty or null list writes a header with no options.
					WriteAll(ref lpBuffer, ptr.Pointer);

					// The block passed in already holds the option ids, so WinINet fills in values
					// for the options the caller listed and writes them in place.
					InternetQueryOption(hInternet, dwOption, ptr.Pointer, ref size);

					ReadAll(ref lpBuffer, ptr.Pointer);
				}
				finally
				{
					// Cleanup is in finally so that the marshaled connection name and any strings
					// returned by the query are released even when the query throws.
					FreeAll(ref lpBuffer, ptr.Pointer, queryOption: true);
				}
			}
		}

		/// <summary>
		/// Queries an Internet option on the specified handle.
		/// </summary>
		/// <param name="hInternet">Handle on which to query information.</param>
		/// <param name="dwOption">Internet option to query.</param>
		/// <param name="lpBuffer">Pointer to a buffer in which the option is returned.</param>
		/// <param name="lpdwBufferLength">Pointer to an unsigned long integer variable that contains the size, in bytes, of the lpBuffer buffer.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetqueryoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetQueryOption(this SafeInternetHandle hInternet, InternetOption dwOption, IntPtr lpBuffer, ref int lpdwBufferLength)
		{
			if(!NativeMethods.InternetQueryOption(hInternet.OrNull(), dwOption, lpBuffer, ref lpdwBufferLength))
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}
		}

		/// <summary>
		/// Calculate size of required buffer for the operation.
		/// </summary>
		/// <param name="hInternet">A handle will be passed to <see cref="InternetQueryOption(SafeInternetHandle, InternetOption, IntPtr, ref int)"/> method.</param>
		/// <param name="dwOption">An option will be passed to <see cref="InternetQueryOption(SafeInternetHandle, InternetOption, IntPtr, ref int)"/> method.</param>
		/// <returns>Size of required buffer for the operation.</returns>
		public static int InternetQueryBufferSize(this SafeInternetHandle hInternet, InternetOption dwOption)
		{
			// A query with a null buffer is expected to fail with ERROR_INSUFFICIENT_BUFFER and
			// report the needed size in result. Only a different error code throws.
			const int ERROR_INSUFFICIENT_BUFFER = 0x7A;

			int result = 0;

			// If WinINet accepts a null buffer, result holds whatever size it reported, which can
			// be 0.
			if (NativeMethods.InternetQueryOption(hInternet.OrNull(), dwOption, IntPtr.Zero, ref result))
			{
				return result;
			}

			if (Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER)
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}

			return result;
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption)
		{
			if (!NativeMethods.InternetSetOption(hInternet.OrNull(), dwOption, IntPtr.Zero, 0))
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="lpBuffer">Pointer to a buffer that contains the buffer.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, bool lpBuffer)
		{
			// A bool option is sent as a 4-byte DWORD holding 1 or 0.
			uint value = lpBuffer ? 1u : 0u;

			InternetSetOption(hInternet, dwOption, value);
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="lpBuffer">Pointer to a buffer that contains the buffer.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, uint lpBuffer)
		{
			if (!NativeMethods.InternetSetOption(hInternet.OrNull(), dwOption, ref lpBuffer, Marshal.SizeOf<uint>()))
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}
		}


		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="lpBuffer">Pointer to a buffer that contains the buffer.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, string lpBuffer)
		{
			// Length is the character count plus one for the terminator. A null string is sent
			// with length 0.
			if (!NativeMethods.InternetSetOption(hInternet.OrNull(), dwOption, lpBuffer, lpBuffer == null ? 0 : lpBuffer.Length + 1))
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="proxyInfo">Pointer to a INTERNET_PROXY_INFO structure identifying the proxy name and bypass list.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, INTERNET_PROXY_INFO proxyInfo)
		{
			if (!NativeMethods.InternetSetOption(hInternet.OrNull(), dwOption, ref proxyInfo, Marshal.SizeOf<INTERNET_PROXY_INFO>()))
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="state">Pointer to a INTERNET_STATE structure identifying the state name.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, InternetState state)
		{
			// The enum is passed through as its DWORD value.
			InternetSetOption(hInternet, dwOption, (uint)state);
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="connectedInfo">Pointer to a INTERNET_CONNECTED_INFO structure identifying the connected state.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, INTERNET_CONNECTED_INFO connectedInfo)
		{
			if (!NativeMethods.InternetSetOption(hInternet.OrNull(), dwOption, ref connectedInfo, Marshal.SizeOf<INTERNET_CONNECTED_INFO>()))
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="versionInfo">Pointer to a HTTP_VERSION_INFO structure identifying the protocol version.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, HTTP_VERSION_INFO versionInfo)
		{
			if (!NativeMethods.InternetSetOption(hInternet.OrNull(), dwOption, ref versionInfo, Marshal.SizeOf<HTTP_VERSION_INFO>()))
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="mask">Bitmask produced by combining one or more values of the INTERNET_ERROR_MASK.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, InternetErrorMask mask)
		{
			InternetSetOption(hInternet, dwOption, (uint)mask);
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="optionList">Pointer to a INTERNET_PER_CONN_OPTION_LIST structure used to set options associated with a connection.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, INTERNET_PER_CONN_OPTION_LIST optionList)
		{
			// SizeOfAll covers the header, one slot per option and each option's string bytes. The
			// whole list is passed as one buffer of that size.
			int size = SizeOfAll(ref optionList);

			using (var ptr = MarshalExtensions.AllocHGlobalBuffer(size))
			{
				try
				{
					WriteAll(ref optionList, ptr.Pointer);

					InternetSetOption(hInternet, dwOption, ptr.Pointer, size);
				}
				finally
				{
					// queryOption is false because every string pointer in this block was written
					// by WriteAll and lives inside this buffer.
					FreeAll(ref optionList, ptr.Pointer, queryOption: false);
				}
			}
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="suppress">Bitmask produced by combining one or more values of the INTERNET_SUPPRESS_COOKIE_PERSIST.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, InternetSuppress suppress)
		{
			InternetSetOption(hInternet, dwOption, (uint)suppress);
		}

		/// <summary>
		/// Sets an Internet option.
		/// </summary>
		/// <param name="hInternet">Handle on which to set the option.</param>
		/// <param name="dwOption">Internet option to set.</param>
		/// <param name="lpBuffer">Pointer to a buffer that contains the buffer to set.</param>
		/// <param name="dwBufferLength">Length of the buffer.</param>
		/// <remarks>For details, see MSDN: <see href="https://docs.microsoft.com/en-us/windows/win32/api/wininet/nf-wininet-internetsetoptiona"/>.</remarks>
		/// <exception cref="Win32Exception">If something goes wrong.</exception>
		public static void InternetSetOption(this SafeInternetHandle hInternet, InternetOption dwOption, IntPtr lpBuffer, int dwBufferLength)
		{
			if (!NativeMethods.InternetSetOption(hInternet.OrNull(), dwOption, lpBuffer, dwBufferLength))
			{
				MarshalExtensions.ThrowExceptionForLastWin32Error();
			}
		}

		/// <summary>
		/// Size of the whole native block: header, one slot per option, and each option's string
		/// bytes. A null pOptions counts the header only.
		/// </summary>
		static int SizeOfAll(ref INTERNET_PER_CONN_OPTION_LIST target)
		{
			int size = Marshal.SizeOf<_INTERNET_PER_CONN_OPTION_LIST>();
			var pOptions = target.pOptions;
			if (pOptions != null)
			{
				for (int i = 0; i < pOptions.Length; ++i)
				{
					size += SizeOfAll(ref pOptions[i]);
				}
			}

			return size;
		}

		/// <summary>
		/// Only a non-null string adds bytes. DWORD and FILETIME values fit inside the fixed slot.
		/// </summary>
		static int SizeOfAll(ref INTERNET_PER_CONN_OPTION target)
		{
			int size = Marshal.SizeOf<_INTERNET_PER_CONN_OPTION>();
			if (target.Value.pszValue != null)
			{
				size += SizeOfString(target.Value.pszValue);
			}

			return size;
		}

		static void WriteAll(ref INTERNET_PER_CONN_OPTION_LIST target, IntPtr buffer)
		{
			var native = new _INTERNET_PER_CONN_OPTION_LIST()
			{
				dwSize = Marshal.SizeOf<_INTERNET_PER_CONN_OPTION_LIST>(),
				szConnection = target.szConnection,
				dwOptionCount = target.pOptions?.Length ?? 0,
				dwOptionError = target.dwOptionError,
			};
			// The native list is laid out in one block: the list header first, then the option
			// array right after it, then the option strings after the array. SizeOfAll must count
			// exactly these three parts, or the writes below run past the buffer. On 64-bit with
			// Pack = 1 the header is 4+8+4+4+8 = 28 bytes and each option is 4+8 = 12 bytes, so
			// two options put the array at offset 28 and the strings at offset 52.
			var conn_opt = buffer + native.dwSize; // Pointer to an array of INTERNET_PER_CONN_OPTION managed structures. (Unmanaged memory)

			// write default values
			native.pOptions = conn_opt;
			// The header is written before any option, with pOptions already pointing into this
			// same buffer. The native side gets one self-contained block and needs no separate
			// pointer for the array.
			Marshal.StructureToPtr(native, buffer, false);

			int opt_size = Marshal.SizeOf<_INTERNET_PER_CONN_OPTION>(); // sizeof(INTERNET_PER_CONN_OPTION)

			// Strings start right after the last array slot. WriteAll for each option moves this
			// cursor forward by the bytes it wrote, so each string gets its own region in the
			// block.
			var buf_str = conn_opt + (opt_size * native.dwOptionCount); // Unmanaged memory for strings. (After array of INTERNET_PER_CONN_OPTION managed structures)
			if (native.dwOptionCount > 0)
			{
				var pOptions = target.pOptions;
				for (int i = 0; i < pOptions.Length; ++i)
				{
					// Each option is written at its array slot, and conn_opt then moves by exactly
					// one native option size. This keeps the slots packed in the order of
					// target.pOptions.
					WriteAll(ref pOptions[i], conn_opt, ref buf_str);
					conn_opt += opt_size;
				}
			}
			else
			{
				native.pOptions = IntPtr.Zero;
			}
		}

		static void WriteAll(ref INTERNET_PER_CONN_OPTION target, IntPtr buffer, ref IntPtr stringBuffer)
		{
			var native = new _INTERNET_PER_CONN_OPTION()
			{
				dwOption = target.dwOption,
			};

			// Which union member gets filled depends on the managed value, not on dwOption. A
			// non-null string wins, then a non-zero DWORD, and anything else is copied as the
			// FILETIME. A DWORD option whose value is 0 therefore goes out through ftValue, which
			// shares offset 0.
			if(target.Value.pszValue != null)
			{
				// The native option stores the address inside this buffer where the string is
				// about to be written. The string lives only as long as the buffer.
				native.Value.pszValue = stringBuffer;
				stringBuffer += WriteString(stringBuffer, 0, target.Value.pszValue);
			}
			else if (target.Value.dwValue != 0U)
			{
				native.Value.dwValue = target.Value.dwValue;
			}
			else
			{
				native.Value.ftValue = target.Value.ftValue;
			}

			Marshal.StructureToPtr(native, buffer, false);
		}

		static void ReadAll(ref INTERNET_PER_CONN_OPTION_LIST target, IntPtr buffer)
		{
			var native = Marshal.PtrToStructure<_INTERNET_PER_CONN_OPTION_LIST>(buffer);

			target.dwSize = native.dwSize;
			target.szConnection = native.szConnection;
			target.dwOptionCount = native.dwOptionCount;
			target.dwOptionError = native.dwOptionError;

			// The managed array grows only when the native count is larger, and an array that is
			// long enough is reused. Slots beyond dwOptionCount keep their old contents, and
			// dwOptionCount, not the array length, tells how many are valid.
			if ((target.pOptions?.Length ?? 0) < native.dwOptionCount)
			{
				target.pOptions = new INTERNET_PER_CONN_OPTION[native.dwOptionCount];
			}

			var conn_opt = native.pOptions;
			// A zero pOptions means no option array was returned, so the options are left
			// untouched.
			if (conn_opt != IntPtr.Zero)
			{
				int opt_size = Marshal.SizeOf<_INTERNET_PER_CONN_OPTION>(); // sizeof(INTERNET_PER_CONN_OPTION)
				for (int i = 0; i < native.dwOptionCount; ++i)
				{
					ReadAll(ref target.pOptions[i], conn_opt);
					conn_opt += opt_size;
				}
			}
		}

		/// <summary>
		/// Reading goes by the option id, through GetValueType, and not by which managed field was
		/// set before. Value is reset first so no member from an earlier use is left behind. An
		/// unknown id is treated as a string.
		/// </summary>
		static void ReadAll(ref INTERNET_PER_CONN_OPTION target, IntPtr buffer)
		{
			var native = Marshal.PtrToStructure<_INTERNET_PER_CONN_OPTION>(buffer);

			target.dwOption = native.dwOption;
			target.Value = default;
			switch (GetValueType(native.dwOption))
			{
				case ValueType.String:
					// A null string pointer from the native side leaves pszValue null rather than
					// giving an empty string.
					if (native.Value.pszValue != IntPtr.Zero)
					{
						target.Value.pszValue = PtrToString(native.Value.pszValue);
					}
					break;
				case ValueType.DWORD:
					target.Value.dwValue = native.Value.dwValue;
					break;
				case ValueType.FILETIME:
					target.Value.ftValue = native.Value.ftValue;
					break;
			}
		}

		/// <summary>
		/// Releases what WriteAll and the native call left in the buffer: the marshaled
		/// szConnection in the header, and each option slot. It walks target.pOptions by its
		/// length, so it must be called with the same list shape that was written.
		/// </summary>
		static void FreeAll(ref INTERNET_PER_CONN_OPTION_LIST target, IntPtr buffer, bool queryOption = false)
		{
			// DestroyStructure frees the native copy of szConnection that StructureToPtr made for
			// the header.
			Marshal.DestroyStructure<_INTERNET_PER_CONN_OPTION_LIST>(buffer);

			var conn_opt = buffer + Marshal.SizeOf<_INTERNET_PER_CONN_OPTION_LIST>(); // Pointer to an array of INTERNET_PER_CONN_OPTION managed structures. (Unmanaged memory)
			var pOptions = target.pOptions;
			if (pOptions != null)
			{
				for (int i = 0; i < pOptions.Length; ++i)
				{
					// After a query the string pointers in the slots are ones written back by
					// WinINet and no longer point into this buffer. ReadAll has already copied
					// them into managed strings, so they are released here. After a set, the
					// pointers still point inside this buffer and must not be freed on their own.
					if (queryOption)
					{
						var native = Marshal.PtrToStructure<_INTERNET_PER_CONN_OPTION>(conn_opt);
						if (GetValueType(native.dwOption) == ValueType.String)
						{
							if (native.Value.pszValue != IntPtr.Zero)
							{
								// pszValue has been copied to string independently, so I need to free it now.
								Marshal.FreeHGlobal(native.Value.pszValue);
							}
						}
					}

					Marshal.DestroyStructure<_INTERNET_PER_CONN_OPTION>(conn_opt);
					conn_opt += Marshal.SizeOf<_INTERNET_PER_CONN_OPTION>(); // sizeof(INTERNET_PER_CONN_OPTION)
				}
			}
		}

		/// <summary>
		/// Maps each per-connection option id to the union member it uses. Ids not listed fall back
		/// to String, which ReadAll and FreeAll then treat as string pointers.
		/// </summary>
		static ValueType GetValueType(InternetPerConnectionOption option) => option switch
		{
			InternetPerConnectionOption.INTERNET_PER_CONN_PROXY_SERVER => ValueType.String,
			InternetPerConnectionOption.INTERNET_PER_CONN_PROXY_BYPASS => ValueType.String,
			InternetPerConnectionOption.INTERNET_PER_CONN_AUTOCONFIG_URL => ValueType.String,
			InternetPerConnectionOption.INTERNET_PER_CONN_AUTOCONFIG_SECONDARY_URL => ValueType.String,
			InternetPerConnectionOption.INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_URL => ValueType.String,

			InternetPerConnectionOption.INTERNET_PER_CONN_FLAGS => ValueType.DWORD,
			InternetPerConnectionOption.INTERNET_PER_CONN_AUTODISCOVERY_FLAGS => ValueType.DWORD,
			InternetPerConnectionOption.INTERNET_PER_CONN_AUTOCONFIG_RELOAD_DELAY_MINS => ValueType.DWORD,
			InternetPerConnectionOption.INTERNET_PER_CONN_FLAGS_UI => ValueType.DWORD,

			InternetPerConnectionOption.INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_TIME => ValueType.FILETIME,

			_ => ValueType.String,
		};

		static int SizeOfString(string target) => MarshalExtensions.SizeOfString(target, CharSet.Unicode);
		static int WriteString(IntPtr ptr, int offset, string text) => MarshalExtensions.WriteString(ptr, offset, text, CharSet.Unicode);
		static string PtrToString(IntPtr ptr) => MarshalExtensions.PtrToString(ptr, CharSet.Unicode);
		static string PtrToString(IntPtr ptr, int length) => MarshalExtensions.PtrToString(ptr, length, CharSet.Unicode);

		/// <summary>
		/// Pack = 1 makes the native layout a 4-byte id followed directly by the 8-byte union, with
		/// no padding.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		struct _INTERNET_PER_CONN_OPTION
		{
			public InternetPerConnectionOption dwOption;
			public _INTERNET_PER_CONN_OPTION_VALUE Value;

			/// <inheritdoc/>
			public override bool Equals(object obj)
			{
				if (!(obj is _INTERNET_PER_CONN_OPTION)) return false;

				var option = (_INTERNET_PER_CONN_OPTION)obj;
				return dwOption == option.dwOption &&
					   EqualityComparer<_INTERNET_PER_CONN_OPTION_VALUE>.Default.Equals(Value, option.Value);
			}

			/// <inheritdoc/>
			public override int GetHashCode()
			{
				var hashCode = -719499801;
				hashCode = hashCode * -1521134295 + dwOption.GetHashCode();
				hashCode = hashCode * -1521134295 + EqualityComparer<_INTERNET_PER_CONN_OPTION_VALUE>.Default.GetHashCode(Value);
				return hashCode;
			}

			/// <inheritdoc/>
			public static bool operator ==(_INTERNET_PER_CONN_OPTION option1, _INTERNET_PER_CONN_OPTION option2)
			{
				return option1.Equals(option2);
			}

			/// <inheritdoc/>
			public static bool operator !=(_INTERNET_PER_CONN_OPTION option1, _INTERNET_PER_CONN_OPTION option2)
			{
				return !(option1 == option2);
			}
		};

		/// <summary>
		/// The field order and packing must match the native list header that WriteAll writes and
		/// ReadAll reads back. szConnection is marshaled as a separate native string that
		/// DestroyStructure frees.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		struct _INTERNET_PER_CONN_OPTION_LIST
		{
			public int dwSize;
			public string szConnection;
			public int dwOptionCount;
			public int dwOptionError;
			public IntPtr pOptions;

			/// <inheritdoc/>
			public override bool Equals(object obj)
			{
				if (!(obj is _INTERNET_PER_CONN_OPTION_LIST)) return false;

				var list = (_INTERNET_PER_CONN_OPTION_LIST)obj;
				return dwSize == list.dwSize &&
					   szConnection == list.szConnection &&
					   dwOptionCount == list.dwOptionCount &&
					   dwOptionError == list.dwOptionError &&
					   EqualityComparer<IntPtr>.Default.Equals(pOptions, list.pOptions);
			}

			/// <inheritdoc/>
			public override int GetHashCode()
			{
				var hashCode = -1723593443;
				hashCode = hashCode * -1521134295 + dwSize.GetHashCode();
				hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(szConnection);
				hashCode = hashCode * -1521134295 + dwOptionCount.GetHashCode();
				hashCode = hashCode * -1521134295 + dwOptionError.GetHashCode();
				hashCode = hashCode * -1521134295 + EqualityComparer<IntPtr>.Default.GetHashCode(pOptions);
				return hashCode;
			}

			/// <inheritdoc/>
			public static bool operator ==(_INTERNET_PER_CONN_OPTION_LIST list1, _INTERNET_PER_CONN_OPTION_LIST list2)
			{
				return list1.Equals(list2);
			}

			/// <inheritdoc/>
			public static bool operator !=(_INTERNET_PER_CONN_OPTION_LIST list1, _INTERNET_PER_CONN_OPTION_LIST list2)
			{
				return !(list1 == list2);
			}
		}

		/// <summary>
		/// All three members overlap at offset 0, and the union is 8 bytes wide. Equality compares
		/// all three views of the same bytes.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		struct _INTERNET_PER_CONN_OPTION_VALUE
		{
			[FieldOffset(0)]
			public UInt32 dwValue;
			[FieldOffset(0)]
			public IntPtr pszValue;
			[FieldOffset(0)]
			public FILETIME ftValue;

			/// <inheritdoc/>
			public override bool Equals(object obj)
			{
				if (!(obj is _INTERNET_PER_CONN_OPTION_VALUE)) return false;

				var value = (_INTERNET_PER_CONN_OPTION_VALUE)obj;
				return dwValue == value.dwValue &&
					   EqualityComparer<IntPtr>.Default.Equals(pszValue, value.pszValue) &&
					   EqualityComparer<FILETIME>.Default.Equals(ftValue, value.ftValue);
			}

			/// <inheritdoc/>
			public override int GetHashCode()
			{
				var hashCode = 1861810412;
				hashCode = hashCode * -1521134295 + dwValue.GetHashCode();
				hashCode = hashCode * -1521134295 + EqualityComparer<IntPtr>.Default.GetHashCode(pszValue);
				hashCode = hashCode * -1521134295 + EqualityComparer<FILETIME>.Default.GetHashCode(ftValue);
				return hashCode;
			}

			/// <inheritdoc/>
			public static bool operator ==(_INTERNET_PER_CONN_OPTION_VALUE value1, _INTERNET_PER_CONN_OPTION_VALUE value2)
			{
				return value1.Equals(value2);
			}

			/// <inheritdoc/>
			public static bool operator !=(_INTERNET_PER_CONN_OPTION_VALUE value1, _INTERNET_PER_CONN_OPTION_VALUE value2)
			{
				return !(value1 == value2);
			}
		}

		/// <summary>
		/// Every import uses the Unicode entry points with SetLastError = true, so failures can be
		/// read through the last Win32 error after each call.
		/// </summary>
		static class NativeMethods
		{
			const string MODULE_NAME = "wininet.dll";

			public const CharSet CHARSET = CharSet.Unicode;

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern SafeInternetHandle InternetOpen(string lpszAgent, InternetAccessType dwAccessType, string lpszProxyName, string lpszProxyBypass, InternetOpenFlags dwFlags);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern IntPtr InternetSetStatusCallback(SafeInternetHandle hInternet, IntPtr lpfnInternetCallback);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern SafeInternetHandle InternetOpenUrl(SafeInternetHandle hInternet, string lpszUrl, string lpszHeaders, int dwHeadersLength, InternetOpenUrlFlags dwFlags, IntPtr dwContext);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern bool InternetQueryOption(SafeInternetHandle hInternet, InternetOption dwOption, ref INTERNET_PROXY_INFO lpBuffer, ref int lpdwBufferLength);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern bool InternetQueryOption(SafeInternetHandle hInternet, InternetOption dwOption, IntPtr lpBuffer, ref int lpdwBufferLength);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern bool InternetSetOption(SafeInternetHandle hInternet, InternetOption dwOption, IntPtr lpBuffer, int dwBufferLength);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern bool InternetSetOption(SafeInternetHandle hInternet, InternetOption dwOption, string lpBuffer, int dwBufferLength);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern bool InternetSetOption(SafeInternetHandle hInternet, InternetOption dwOption, ref UInt32 lpBuffer, int dwBufferLength);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern bool InternetSetOption(SafeInternetHandle hInternet, InternetOption dwOption, ref INTERNET_PROXY_INFO lpBuffer, int dwBufferLength);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern bool InternetSetOption(SafeInternetHandle hInternet, InternetOption dwOption, ref INTERNET_CONNECTED_INFO lpBuffer, int dwBufferLength);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern bool InternetSetOption(SafeInternetHandle hInternet, InternetOption dwOption, ref HTTP_VERSION_INFO lpBuffer, int dwBufferLength);

			[DllImport(MODULE_NAME, CharSet = CHARSET, SetLastError = true)]
			public static extern bool InternetSetOption(SafeInternetHandle hInternet, InternetOption dwOption, ref INTERNET_DIAGNOSTIC_SOCKET_INFO lpBuffer, int dwBufferLength);
		}

		/// <summary>
		/// The kinds of value a per-connection option can hold, matching the three union members.
		/// </summary>
		enum ValueType
		{
			String,
			DWORD,
			FILETIME,
		};
	}
}
