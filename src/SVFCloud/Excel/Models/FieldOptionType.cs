using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SVFCloud.Excel.Resources;

namespace SVFCloud.Excel.Models
{
	/// <summary>
	/// Kinds of field options that split one Salesforce field into several items.
	/// </summary>
	public enum FieldOptionTypes
	{
		/// <summary>
		/// A rich text area, referred to by one of <see cref="FieldOptionType.RefFieldOption"/>.
		/// </summary>
		REF_FIELD_OPTION_TYPE,
	}

	/// <summary>
	/// The option values of a <see cref="FieldOptionTypes"/>, written after "?" in a value path.
	/// </summary>
	public class FieldOptionType
	{
		/// <summary>
		/// Option values of <see cref="FieldOptionTypes.REF_FIELD_OPTION_TYPE"/>.
		/// </summary>
		public enum RefFieldOption
		{
			text = 0,
		}

		/// <summary>
		/// The enum type of the option values.
		/// </summary>
		public Type Type { get; private set; }

		/// <summary>
		/// The option values, each castable to int.
		/// </summary>
		public IList ValueList { get; private set; }

		public static FieldOptionType FieldOptionTypeValues(FieldOptionTypes type)
		{
			switch (type)
			{
				case FieldOptionTypes.REF_FIELD_OPTION_TYPE:
					return new FieldOptionType { Type = typeof(RefFieldOption), ValueList = Enum.GetValues(typeof(RefFieldOption)) };
				default:
					throw new ArgumentOutOfRangeException(nameof(type));
			}
		}

		/// <summary>
		/// Checks one value option (the text after "?"); an unknown option gives a message that
		/// names the allowed ones.
		/// </summary>
		public static IEnumerable<string> DoValidation(string option)
		{
			var names = Enum.GetNames(typeof(RefFieldOption));
			if (names.Contains(option))
				return new string[0];
			return new[] { string.Format(Messages.VALIDATION_ERROR_VALUE_OPTION, string.Join("', '", names)) };
		}
	}
}
