using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinBase {
	//! \brief Contains the security descriptor for an object and specifies whether the handle retrieved
	//! by specifying this structure is inheritable. This structure provides security settings for objects
	//! created by various functions, such as CreateFile, CreatePipe, CreateProcess, RegCreateKeyEx, or
	//! RegSaveKeyEx.
	[StructLayout(LayoutKind.Sequential)]
	public struct SECURITY_ATTRIBUTES {
		// The size, in bytes, of this structure. Set this value to the size of the SECURITY_ATTRIBUTES structure.
		public int nLength;
		// A pointer to a SECURITY_DESCRIPTOR structure that controls access to the object. If the value of this
		// member is NULL, the object is assigned the default security descriptor associated with the access token
		// of the calling process. This is not the same as granting access to everyone by assigning a NULL discretionary
		// access control list (DACL). By default, the default DACL in the access token of a process allows access only
		// to the user represented by the access token.
		public nint lpSecurityDescriptor;
		// A Boolean value that specifies whether the returned handle is inherited when a new process is created.
		// If this member is TRUE, the new process inherits the handle.
		public System.Boolean bInheritHandle;

		/// <summary>
		/// Equality is field by field, with the same null and type rules as PALETTEENTRY.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is SECURITY_ATTRIBUTES))
				return false;

			var attributes = (SECURITY_ATTRIBUTES)obj;
			// The descriptor is compared by address only. Two records that point to identical
			// descriptors at different addresses are unequal.
			return this.nLength == attributes.nLength && EqualityComparer<nint>.Default.Equals(lpSecurityDescriptor, attributes.lpSecurityDescriptor) && bInheritHandle == attributes.bInheritHandle;
		}

		/// <summary>
		/// Uses the same three fields as Equals, in declaration order. A field added to one method
		/// must be added to the other.
		/// </summary>
		public override int GetHashCode() {
			var hashCode = 1282674189;
			hashCode = hashCode * -1521134295 + nLength.GetHashCode();
			hashCode = hashCode * -1521134295 + EqualityComparer<nint>.Default.GetHashCode(lpSecurityDescriptor);
			hashCode = hashCode * -1521134295 + bInheritHandle.GetHashCode();
			return hashCode;
		}

		/// <summary>
		/// Compares through Equals(object), boxing the second operand each time.
		/// </summary>
		public static Boolean operator == (SECURITY_ATTRIBUTES attributes1, SECURITY_ATTRIBUTES attributes2) {
			return attributes1.Equals(attributes2);
		}

		public static Boolean operator != (SECURITY_ATTRIBUTES attributes1, SECURITY_ATTRIBUTES attributes2) {
			return !(attributes1 == attributes2);
		}
	}
}
