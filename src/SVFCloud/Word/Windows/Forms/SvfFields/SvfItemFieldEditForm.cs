/*
 * Validates a field name typed into the edit form and stores it on Field only when it passes.
 * SetNameAttrValue(TextBox) hands the text to the string overload, which runs ValidateName. On
 * failure it shows an error box through MessageBoxService and throws OperationCanceledException.
 * The TextBox overload catches that to refocus and select the text, then rethrows.
 */
using System;
using System.Windows.Forms;
using NLog;
using SVFCloud.UI;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	public partial class SvfItemFieldEditForm : FaviconForm
	{
		/// <summary>
		/// メッセージ ボックスサービスを得るか、設定します。
		/// </summary>
		public IMessageBoxService MessageBoxService { get; set; }

		/// <summary>
		/// フィールド名の属性値を取得します。
		/// </summary>
		/// <returns>フィールド名の属性値。</returns>
		protected string GetNameAttrValue()
		{
			return Field.Name;
		}

		/// <summary>
		/// フィールド名を検証します。
		/// </summary>
		/// <param name="value">入力フィールド名</param>
		/// <returns>異常メッセージ。正常なら NULL 。</returns>
		protected string ValidateName( string value )
		{
			if ( string.IsNullOrEmpty( value ) )
			{
				return string.Format( Messages.VALIDATION_ERROR_REQUIRED, Field.Type, Messages.LABEL_SUFFIX_NAME );
			}

			// Clip cuts the name to MAX_BYTES, so a result that differs means the input is over
			// the byte limit.
			string clip = SvfFieldNameConverter.Clip( value, SvfFieldNameConverter.MAX_BYTES );
			if ( value != clip )
			{
				return string.Format( Messages.VALIDATION_ERROR_CHARACTER_LIMIT, Field.Type, Messages.LABEL_SUFFIX_NAME, SvfFieldNameConverter.MAX_BYTES );
			}

			// If Convert changes anything, the input was not already in the form Convert produces,
			// so it is rejected.
			string conv = SvfFieldNameConverter.Convert( value );
			if ( value != conv )
			{
				return string.Format( Messages.VALIDATION_ERROR_ILLEGAL_VALUE, Field.Type, Messages.LABEL_SUFFIX_NAME );
			}

			// A unique name that differs from the input means the input clashes with a name in
			// NameCollection.
			string unique = NameCollection.GetUniqueName( value );
			if ( value != unique )
			{
				return string.Format( Messages.VALIDATION_ERROR_NOT_UNIQUE_ATTRIBUTE, Messages.LABEL_SUFFIX_NAME, value );
			}

			return null;
		}

		/// <summary>
		/// テキストボックス コントロールのテキストからフィールド名の属性値を設定します。
		/// </summary>
		/// <param name="control">テキストボックス コントロール。</param>
		protected void SetNameAttrValue( TextBox control )
		{
			try
			{
				SetNameAttrValue( control.Text );
			}
			catch ( OperationCanceledException )
			{
				control.Focus();
				control.SelectAll();
				// The rethrow lets the caller stop as well, with the text already selected for
				// retyping.
				throw;
			}
		}

		/// <summary>
		/// フィールド名の属性値を設定します。
		/// </summary>
		/// <param name="value">属性値。</param>
		protected void SetNameAttrValue( string value )
		{
			string message = this.ValidateName( value );
			if ( message != null )
			{
				MessageBoxService.Show( this, message, null, MessageBoxButtonsType.OK, MessageBoxIconType.Error, MessageBoxButtonType.OK );
				// Throwing here leaves Field.Name unchanged when validation fails.
				throw new OperationCanceledException( "Name" );
			}
			Field.Name = value;
		}
	}
}
