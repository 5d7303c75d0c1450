/*
 * Edits the barcode field held in Element. On load it repairs missing or invalid attributes, trims
 * attributes the element's barcode type does not use, and copies the values into the controls. On
 * accept it writes the control values back and trims again. Choosing the "qr_model2" symbol
 * enables the two QR combo boxes and adds default QR attributes to the element when they are
 * missing. Padding is edited as a plain number and stored with a trailing percent sign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Models.Tag.Attribute;
using SVFCloud.Excel.Models.Tag.Attribute.Type;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    public partial class SvfBarcodeFieldEditForm : SvfItemEditForm
    {
        #region コンストラクタ

        /// <summary>
        /// The data sources can only be set after InitializeComponent has created the combo boxes.
        /// The designer's DisplayMember "Label" and ValueMember "Value" decide what each item
        /// shows, and what the getters below read from SelectedValue.
        /// </summary>
        public SvfBarcodeFieldEditForm() {
            InitializeComponent();

            symbolComboBox.DataSource = CreateComboBoxDataSource(SymbolAttr.Range, "ATTRIBUTE_TEXT_SYMBOL_");
            verticalAlignComboBox.DataSource = CreateComboBoxDataSource(VerticalAlignAttr.Range, "ATTRIBUTE_TEXT_VERTICAL_ALIGN_");
            horizontalAlignComboBox.DataSource = CreateComboBoxDataSource(HorizontalAlignAttr.Range, "ATTRIBUTE_TEXT_HORIZONTAL_ALIGN_");
            qrErrorCorrectionLevelComboBox.DataSource = CreateComboBoxDataSource(QrErrorCorrectionLevelAttr.Range, "ATTRIBUTE_TEXT_QR_ERROR_CORRECTION_LEVEL_");
            qrVersionComboBox.DataSource = CreateComboBoxDataSource(QrVersionAttr.Range, "ATTRIBUTE_TEXT_QR_VERSION_LEVEL_");
        }

        #endregion

        #region プロパティ

        private void SetName(string name) {
            nameTextBox.Text = name;
        }

        private string GetName() {
            return nameTextBox.Text;
        }

        private string GetSymbol() {
            return (string)symbolComboBox.SelectedValue;
        }

        private void SetSymbol(string symbol) {
            symbolComboBox.SelectedItem = symbol;
        }

        private decimal GetPadding() {
            return paddingNumericUpDown.Value;
        }

        /// <summary>
        /// The designer limits this control to 0 through 49, so a value outside that range makes
        /// the NumericUpDown setter throw.
        /// </summary>
        private void SetPadding(decimal padding) {
            paddingNumericUpDown.Value = padding;
        }

        /// <summary>
        /// A padding of 12 is stored as "12%"; This_Load strips the unit again before parsing.
        /// </summary>
        private string GetPaddingWithUnit() {
            return string.Format("{0}{1}", GetPadding(), "%");
        }

        private string GetVerticalAlign() {
            return (string)verticalAlignComboBox.SelectedValue;
        }

        private void SetVerticalAlign(string verticalAlign) {
            verticalAlignComboBox.SelectedItem = verticalAlign;
        }

        private string GetHorizontalAlign() {
            return (string)horizontalAlignComboBox.SelectedValue;
        }

        private void SetHorizontalAlign(string horizontalAlign) {
            horizontalAlignComboBox.SelectedItem = horizontalAlign;
        }

        private string GetQrErrorCorrectionLevel() {
            return (string)qrErrorCorrectionLevelComboBox.SelectedValue;
        }

        private void SetQrErrorCorrectionLevel(string qrErrorCorrectionLevel) {
            qrErrorCorrectionLevelComboBox.SelectedItem = qrErrorCorrectionLevel;
        }

        private string GetQrVersion() {
            return (string)qrVersionComboBox.SelectedValue;
        }

        private void SetQrVersion(string qrVersion) {
            qrVersionComboBox.SelectedItem = qrVersion;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// Only this symbol value counts as QR. Any other symbol disables the QR controls and has
        /// its QR attributes removed on accept.
        /// </summary>
        private bool IsQR() {
            return (GetSymbol() == "qr_model2");
        }

        #endregion

        #region イベントハンドラ

        private void This_Load(object sender, EventArgs e) {

            // コントロールのデータバインドの前に項目値が存在しないか、または、不正な値ならば
            // 初期値を設定するように変更する。
            FormUtil.ChangeInvalidValueToDefault(this.Element, "name");
            FormUtil.ChangeInvalidValueToDefault(this.Element, "value");
            FormUtil.ChangeInvalidValueToDefault(this.Element, "symbol");

            // 内容属性が不要な属性を削除
            var source = BarcodeType.GetAttributeNames(this.Element).ToArray();
            FormUtil.RemoveUnknownAttributes(this.Element, source, FieldTag.AttributeNames);
            // 内容属性の不正な値を初期値にする
            FormUtil.ChangeInvalidValuesToDefault(this.Element, source);

            // The repairs above must run first, because the lines below read symbol, padding and
            // alignment values without null checks.
            SetName(GetNameAttrValue());
            // Selecting a QR symbol can raise SymbolComboBox_SelectedValueChanged, which adds
            // qrErrorCorrectionLevel "h" and qrVersion "0" if they are absent. For other symbols
            // those attributes may not exist, so the QR setters below may receive null.
            SetSymbol(Element.Attribute("symbol").Value);
            SetPadding(decimal.Parse(ValidationUtil.RemovePercentUnit(Element.Attribute("padding").Value)));
            SetVerticalAlign(Element.Attribute("verticalAlign").Value);
            SetHorizontalAlign(Element.Attribute("horizontalAlign").Value);
            SetQrErrorCorrectionLevel(Element.Attribute("qrErrorCorrectionLevel")?.Value);
            SetQrVersion(Element.Attribute("qrVersion")?.Value);
        }

        /// <summary>
        /// Writes every control value back into Element, relying on This_Load having ensured the
        /// symbol, padding and alignment attributes exist.
        /// </summary>
        private void This_AcceptClick(object sender, ControlCancelEventArgs e) {

            SetNameAttrValue(GetName());
            Element.Attribute("symbol").Value = GetSymbol();
            Element.Attribute("padding").Value = GetPaddingWithUnit();
            Element.Attribute("verticalAlign").Value = GetVerticalAlign();
            Element.Attribute("horizontalAlign").Value = GetHorizontalAlign();

            // For QR the two attributes already exist, because the symbol handler adds any that
            // are missing.
            if (IsQR()) {
                Element.Attribute("qrErrorCorrectionLevel").Value = GetQrErrorCorrectionLevel();
                Element.Attribute("qrVersion").Value = GetQrVersion();
            } else {
                Element.Attribute("qrErrorCorrectionLevel")?.Remove();
                Element.Attribute("qrVersion")?.Remove();
            }

            // The trim runs again after writing, since a changed symbol can change which attribute
            // names the barcode type yields.
            var source = SVFCloud.Excel.Models.Tag.Attribute.Type.BarcodeType.GetAttributeNames(this.Element).ToArray();
            FormUtil.RemoveUnknownAttributes(this.Element, source, FieldTag.AttributeNames);
        }

        /// <summary>
        /// Runs on every symbol change, including the one made while loading. It adds QR defaults
        /// only when an attribute is absent, so values already stored are kept.
        /// </summary>
        private void SymbolComboBox_SelectedValueChanged(object sender, EventArgs e) {
            qrErrorCorrectionLevelComboBox.Enabled = IsQR();
            qrVersionComboBox.Enabled = IsQR();
            if (IsQR() && Element.Attribute("qrErrorCorrectionLevel") == null) {
                Element.Add(new XAttribute("qrErrorCorrectionLevel", "h"));
                SetQrErrorCorrectionLevel(Element.Attribute("qrErrorCorrectionLevel").Value);
            }
            if (IsQR() && Element.Attribute("qrVersion") == null) {
                Element.Add(new XAttribute("qrVersion", "0"));
                SetQrVersion(Element.Attribute("qrVersion").Value);
            }
        }
        #endregion
    }
}
