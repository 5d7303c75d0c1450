/*
 * Defines the NW7 barcode element as a BarcodeBase that only adds a symbol property, with editor
 * choices from _ScrgSymbol_NW7. Its constructor lets BarcodeBase add the shared defaults first and
 * then sets the symbol attribute to "CODABAR".
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace SVFCloud.Excel.TagEditor.Elements.Barcodes
{
    /// <summary>
    /// Barcode要素を実装したクラス
    /// </summary>
    public class NW7: BarcodeBase
    {
        #region Properties

        /// <summary>
        /// barcode要素の attribute symbol を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("BarcodeSymbol", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("symbol", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgSymbol_NW7>))]
        public override string symbol
        {
            // Uses the shared symbol key. Only the converter type differs from the other barcode
            // subclasses.
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.symbol); }
            set { SetAttributeValue(Attribute._ScrgAttribute.symbol, value); }
        }
        #endregion

        /// <summary>
        /// The default symbol text is "CODABAR", not the class name NW7, so the stored value and
        /// the class name differ.
        /// </summary>
        public NW7(XmlFragment doc) : base(doc)
        {
            // 初期化
            AddAttribute(Attribute._ScrgAttribute.symbol, "CODABAR");
        }
    }
}
