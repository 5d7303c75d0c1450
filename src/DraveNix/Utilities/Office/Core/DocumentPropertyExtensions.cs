/*
 * Uses the same pass-through-or-wrap rule as the collection version, but for one property;
 * DocumentPropertiesWrapper calls it on each item it hands out, so items come back typed.
 */
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Office.Core
{
	using DraveNix.Utilities.Office.Core.Internal;

	public static class DocumentPropertyExtensions
	{
		public static Microsoft.Office.Core.DocumentProperty Wrap(object owner)
		{
			if(owner == null || owner is Microsoft.Office.Core.DocumentProperty) return (Microsoft.Office.Core.DocumentProperty)owner;
			if(Marshal.IsComObject(owner)) return new DocumentPropertyWrapper(owner);
			// A non-COM object of another type reaches this cast and throws InvalidCastException.
			return (Microsoft.Office.Core.DocumentProperty)owner;
		}
	}
}
