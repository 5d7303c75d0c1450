/*
 * Adapts a late-bound COM property collection to the typed interface by forwarding each member
 * through a dynamic reference. Items from the indexer and Add pass through
 * DocumentPropertyExtensions.Wrap, so callers never see the raw COM object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraveNix.Utilities.Office.Core.Internal
{
	internal class DocumentPropertiesWrapper : Microsoft.Office.Core.DocumentProperties, IEnumerable
	{
		public DocumentPropertiesWrapper(object owner)
		{
			this.owner = owner;
		}

		private dynamic owner;

		public IEnumerator GetEnumerator()
		{
			// Counts from 1 to Count inclusive, so Count 3 yields items 1, 2 and 3; Count is read
			// from the COM object again on each pass.
			for(int i = 1; i <= this.Count; i++)
			{
				yield return this[i];
			}
		}

		public Microsoft.Office.Core.DocumentProperty this[object Index] => DocumentPropertyExtensions.Wrap(owner[Index]);

		public object Application => owner.Application;

		public int Count => owner.Count;

		public int Creator => owner.Creator;

		public object Parent => owner.Parent;

		public Microsoft.Office.Core.DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource)
		{
			// A MsoDocProperties value is passed to the late-bound call as its integer value; any
			// other Type goes through unchanged.
			if(Type is Microsoft.Office.Core.MsoDocProperties) Type = (int)(Microsoft.Office.Core.MsoDocProperties)Type;

			return DocumentPropertyExtensions.Wrap(owner.Add(Name, LinkToContent, Type, Value, LinkSource));
		}
	}
}
