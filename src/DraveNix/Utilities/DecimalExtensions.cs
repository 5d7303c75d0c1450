/*
 * Returns a decimal's scale, for example 1.250m gives 3.
 */
using System;

namespace DraveNix.Utilities {
	public static class DecimalExtensions {
		public static int GetDecimalPlaces( this decimal value ) {
			return (Decimal.GetBits( value )[3] >> 16) & 0xFF;
		}
	}
}
