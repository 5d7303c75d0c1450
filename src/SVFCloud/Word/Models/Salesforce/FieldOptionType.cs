using System;
using System.Collections;

namespace SVFCloud.Word.Models.Salesforce
{
	/// <summary>
	/// Kinds of field options that split one Salesforce field into several items.
	/// </summary>
	public enum FieldOptionTypes
	{
		/// <summary>
		/// A rich text area, taken as its text.
		/// </summary>
		TEXT_OPTIONS_TEXTPLACEHOLDER,
	}

	/// <summary>
	/// The option values of a <see cref="FieldOptionTypes"/>.
	/// </summary>
	public class FieldOptionType
	{
		/// <summary>
		/// Option values of <see cref="FieldOptionTypes.TEXT_OPTIONS_TEXTPLACEHOLDER"/>.
		/// </summary>
		public enum TextPlaceholderOption
		{
			TEXT = 0,
		}

		/// <summary>
		/// The option values, each castable to int.
		/// </summary>
		public IList ValueList { get; private set; }

		public static FieldOptionType FieldOptionTypeValues(FieldOptionTypes type)
		{
			switch (type)
			{
				case FieldOptionTypes.TEXT_OPTIONS_TEXTPLACEHOLDER:
					return new FieldOptionType { ValueList = Enum.GetValues(typeof(TextPlaceholderOption)) };
				default:
					throw new ArgumentOutOfRangeException(nameof(type));
			}
		}
	}
}
