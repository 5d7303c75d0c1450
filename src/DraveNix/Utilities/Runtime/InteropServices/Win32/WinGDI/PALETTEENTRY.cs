using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinGDI {

	//! \brief Contains information about a logical palette entry.
	//!
	//! To create a palette, fill in the array of PALETTEENTRY structures that
	//! specify the color and usage of each entry in the logical palette, and then
	//! call the CreatePalette function.
	//!
	//! To set the palette entries, fill in the array of PALETTEENTRY structures that
	//! specify the color and usage of each entry in the logical palette, and then
	//! call the SetPaletteEntries function.
	//!
	//! Color values in a LOGPALETTE structure or returned by the GetPaletteEntries
	//! are not gamma corrected. Color values as used by the DIB functions,
	//! specified in the BITMAPINFO structure, are gamma corrected in Windows 2000;
	//! however, they are not gamma corrected in Windows 95/98.
	//!
	//! Windows 98/Me, Windows 2000/XP: You should avoid using PALETTEENTRY structures
	//! because palettes are no longer a significant technique for displaying highly
	//! colorful images on devices with limited color display capabilities.
	//! The system DIB and bitmap manipulation functions still accept PALETTEENTRY
	//! structures for backward compatibility.
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct PALETTEENTRY {
		// Intensity of red in the color entry.
		public byte peRed;
		// Intensity of green in the color entry.
		public byte peGreen;
		// Intensity of blue in the color entry.
		public byte peBlue;
		// Color-type indicator. Specifies how the palette entry is to be used.
		//
		// This list specifies the possible values that the peFlags member can have.
		//
		// Value                 Meaning
		//
		// PC_EXPLICIT - Specifies that the low word of the logical palette entry designates
		// a hardware palette index.
		//
		// PC_NOCOLLAPSE - Specifies that the color be placed in an unused entry in the system
		// palette instead of being matched to an existing color in the system palette. If
		// there are no unused entries in the system palette, the color is matched normally.
		// Once this color is in the system palette, client applications can realize it as often
		// as needed. If an identical RGB value is specified in subsequent calls to the
		// CreatePalette function when this flag is set, duplicate entries are created in the
		// system palette for the RGB value.
		//
		// PC_RESERVED - Specifies that the palette entry is to be used for palette animation;
		// this flag prevents other windows from matching colors to the palette entry because
		// the color frequently changes. If an unused system-palette entry is available, the
		// color is placed in that entry. Otherwise, the color is matched to an existing color
		// in the system palette. If the color is matched to an existing color, the flag is
		// ignored. Unlike the DIB_PAL_COLORS and DIB_RGB_COLORS flags, which specify that
		// an entire logical palette should be copied to the system palette, the
		// PC_RESERVED flag is used to copy a color into a single entry in the system palette
		// and mark the entry as reserved, provided that there is an unused entry available.
		// You can accomplish palette animation by copying a logical palette, whose
		// peFlags members are all PC_RESERVED, to the system palette, and then changing
		// the peFlags member of any entries whose color you want to animate. When you
		// change the colors of entries in the system palette, any windows that are using
		// those entries are changed immediately.
		public PaletteEntryFlags peFlags;

		/// <summary>
		/// Two entries are equal only when all four fields match, so the same RGB color with
		/// different peFlags counts as a different entry.
		/// </summary>
		public override bool Equals(object obj) {
			// The type test rejects null and boxed values of any other type, even ones with
			// identical bytes.
			if (!(obj is PALETTEENTRY))
				return false;

			// The test above guarantees this unboxing cannot throw.
			var entry = (PALETTEENTRY)obj;
			return peRed == entry.peRed && peGreen == entry.peGreen && peBlue == entry.peBlue && peFlags == entry.peFlags;
		}

		/// <summary>
		/// Hashes the same four fields Equals compares, so equal entries always hash alike. Keep
		/// the two methods in step when a field changes.
		/// </summary>
		public override int GetHashCode() {
			// The running value is multiplied before each field is added, so field order matters.
			// Red 1 and blue 2 hash differently from red 2 and blue 1.
			var hashCode = 338931413;
			// The products overflow int and wrap. This relies on the default unchecked context,
			// and a checked build would throw OverflowException here.
			hashCode = hashCode * -1521134295 + peRed.GetHashCode();
			hashCode = hashCode * -1521134295 + peGreen.GetHashCode();
			hashCode = hashCode * -1521134295 + peBlue.GetHashCode();
			hashCode = hashCode * -1521134295 + peFlags.GetHashCode();
			return hashCode;
		}

		/// <summary>
		/// Goes through Equals(object), so each comparison boxes the right-hand operand.
		/// </summary>
		public static bool operator == (PALETTEENTRY paletteEntry1, PALETTEENTRY paletteEntry2) {
			return paletteEntry1.Equals(paletteEntry2);
		}

		/// <summary>
		/// Defined through == so the two operators can never disagree.
		/// </summary>
		public static bool operator != (PALETTEENTRY paletteEntry1, PALETTEENTRY paletteEntry2) {
			return !(paletteEntry1 == paletteEntry2);
		}
	}
}
