/*
 * Exposes a late-bound COM property through the typed DocumentProperty interface. Each read and
 * write goes straight to the COM object, and nothing is cached here.
 */
using System;
using System.Runtime.CompilerServices;

namespace DraveNix.Utilities.Office.Core.Internal
{
	using Microsoft.Office.Core;

	internal class DocumentPropertyWrapper : DocumentProperty
	{
		public DocumentPropertyWrapper(object owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Members are bound at run time, so a member the COM object lacks fails at the call rather
		/// than at construction.
		/// </summary>
		private dynamic owner;

		public object Parent => owner.Parent;

		public string Name
		{
			get => owner.Name;
			set => owner.Name = value;
		}

		public bool LinkToContent
		{
			get => owner.LinkToContent;
			set => owner.LinkToContent = value;
		}

		public string LinkSource
		{
			get => owner.LinkSource;
			set => owner.LinkSource = value;
		}

		/// <summary>
		/// Whatever the COM object reports is cast to the enum, which works only for an integral
		/// value.
		/// </summary>
		public MsoDocProperties Type => (MsoDocProperties)owner.Type;

		public bool IsLinkValid => owner.IsLinkValid;

		public bool AutoUpdate
		{
			get => owner.AutoUpdate;
			set => owner.AutoUpdate = value;
		}

		public object Value
		{
			get => owner.Value;
			set => owner.Value = value;
		}
	}
}
