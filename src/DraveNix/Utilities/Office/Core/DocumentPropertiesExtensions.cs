/*
 * Adapts a COM document-properties object, typed or late-bound, to the typed DocumentProperties
 * interface and turns it into a typed sequence of properties. Wrap picks between passing through,
 * wrapping and casting, and ToEnumerable relies on the result being enumerable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Office.Core
{
	using System.Linq;
	using DraveNix.Utilities.Office.Core.Internal;

	public static class DocumentPropertiesExtensions
	{
		public static Microsoft.Office.Core.DocumentProperties Wrap(object owner)
		{
			// Objects that already implement the interface, including wrappers, are returned as
			// they are, so wrapping twice never nests wrappers.
			if(owner == null || owner is Microsoft.Office.Core.DocumentProperties) return (Microsoft.Office.Core.DocumentProperties)owner;
			if(Marshal.IsComObject(owner)) return new DocumentPropertiesWrapper(owner);
			return (Microsoft.Office.Core.DocumentProperties)owner;
		}

		public static IEnumerable<Microsoft.Office.Core.DocumentProperty> ToEnumerable(this Microsoft.Office.Core.DocumentProperties props)
		{
			// Null input gives null rather than an empty sequence, so callers must check before
			// iterating.
			if(props == null) return null;
			return ((IEnumerable)props).Cast<Microsoft.Office.Core.DocumentProperty>();
		}
	}
}
