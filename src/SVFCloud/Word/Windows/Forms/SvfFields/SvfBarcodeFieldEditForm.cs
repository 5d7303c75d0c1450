/*
 * Adds the barcode rows below the shared name and value rows and copies them to and from an
 * SvfBarcodeField. The base form's load calls LoadField, and its OK handler calls SaveField after
 * writing the name and value. Choosing a symbol enables the two QR rows only when it is qr_model2.
 * Each choice shows the localized message keyed by its prefix plus the value.
 */
using System;
using System.Windows.Forms;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	/// <summary>
	/// Edits a barcode field: its name, symbol, width, height, value and, for the QR symbol, the
	/// error correction level and version.
	/// </summary>
	public class SvfBarcodeFieldEditForm : SvfItemFieldEditForm
	{
		private readonly ComboBox symbolComboBox;
		private readonly TextBox widthTextBox;
		private readonly TextBox heightTextBox;
		private readonly ComboBox qrErrorCorrectionLevelComboBox;
		private readonly ComboBox qrVersionComboBox;

		public SvfBarcodeFieldEditForm()
		{
			Text = Messages.ITEM_TEXT_TYPE_BARCODE;
			Name = nameof(SvfBarcodeFieldEditForm);
			symbolComboBox = AddComboBox(nameof(symbolComboBox), "Symbol", SvfBarcodeField.SYMBOL_ATTRIBUTE.Values, "ITEM_TEXT_TYPE_BARCODE_SYMBOL_");
			widthTextBox = AddTextBox(nameof(widthTextBox), "Width");
			heightTextBox = AddTextBox(nameof(heightTextBox), "Height");
			// The two QR rows keep their values while disabled, and SaveField writes them whatever
			// the symbol.
			qrErrorCorrectionLevelComboBox = AddComboBox(nameof(qrErrorCorrectionLevelComboBox), "QR", SvfBarcodeField.QR_ERROR_CORRECTION_LEVEL_ATTRIBUTE.Values, "ITEM_TEXT_TYPE_BARCODE_QR_ERROR_CORRECTION_LEVEL_");
			qrVersionComboBox = AddComboBox(nameof(qrVersionComboBox), "QR", SvfBarcodeField.QR_VERSION_ATTRIBUTE.Values, "ITEM_TEXT_TYPE_BARCODE_QR_VERSION_");
			symbolComboBox.SelectedIndexChanged += SymbolComboBox_SelectedIndexChanged;
		}

		private bool IsQR()
		{
			return GetValue(symbolComboBox) == SvfBarcodeField.SymbolType.qr_model2.ToString();
		}

		protected override void LoadField()
		{
			var field = (SvfBarcodeField)Field;
			// When this selects a symbol, the index change raises the handler that enables or
			// disables the QR rows. A symbol not among the choices leaves no selection, which
			// SaveField writes back as null.
			SetValue(symbolComboBox, field.Symbol);
			widthTextBox.Text = field.Width;
			heightTextBox.Text = field.Height;
			SetValue(qrErrorCorrectionLevelComboBox, field.QrErrorCorrectionLevel);
			SetValue(qrVersionComboBox, field.QrVersion);
		}

		protected override void SaveField()
		{
			var field = (SvfBarcodeField)Field;
			field.Symbol = GetValue(symbolComboBox);
			// The sizes are trimmed but not otherwise checked.
			field.Width = widthTextBox.Text.Trim();
			field.Height = heightTextBox.Text.Trim();
			field.QrErrorCorrectionLevel = GetValue(qrErrorCorrectionLevelComboBox);
			field.QrVersion = GetValue(qrVersionComboBox);
		}

		private void SymbolComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			qrErrorCorrectionLevelComboBox.Enabled = IsQR();
			qrVersionComboBox.Enabled = IsQR();
		}
	}
}
