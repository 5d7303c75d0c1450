/*
 * Defines the EAN8_13 barcode element. It derives from AbstractBarcode directly rather than
 * BarcodeBase, so it redeclares name, the four paddings, align, designMode and narrowW with the
 * same attribute keys and converters. It leaves out wideW and appendCD and adds an addon property
 * instead. Each property passes straight through to GetAttributeStringValue, GetAttributeIntValue
 * or SetAttributeValue with no checks. The constructor adds the symbol, designMode, narrowW and
 * addon defaults after the AbstractBarcode constructor has run, so defaults changed in BarcodeBase
 * never reach this class.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace SVFCloud.Excel.TagEditor.Elements.Barcodes
{
    /// <summary>
    /// Barcode要素を実装したクラス
    /// </summary>
    public class EAN8_13 : AbstractBarcode
    {
        #region Properties
        /// <summary>
        /// barcode要素の attribute symbol を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("BarcodeSymbol", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("symbol", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgSymbol_EAN8_13>))]
        public override string symbol
        {
            // symbol uses the shared key, but its editor choices come from _ScrgSymbol_EAN8_13,
            // which separates it from the other barcode classes.
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.symbol); }
            set { SetAttributeValue(Attribute._ScrgAttribute.symbol, value); }
        }

        /// <summary>
        /// barcode要素の attribute name を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("name", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Names>))]
        public override string name
        {
            // Identical to BarcodeBase.name: same key, same Names converter and no check in the
            // setter.
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.name); }
            set { SetAttributeValue(Attribute._ScrgAttribute.name, value); }
        }
        /// <summary>
        /// barcode要素の attribute padding-top を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("padding", typeof(Resources.Prop.Description))]
        public override int paddingTop
        {
            // Declared here again because this class does not inherit BarcodeBase. The integer is
            // passed through with no range check.
            get
            {
                return GetAttributeIntValue(Attribute._ScrgAttribute.paddingTop);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.paddingTop, value);
            }
        }
        /// <summary>
        /// barcode要素の attribute padding-bottom を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("padding", typeof(Resources.Prop.Description))]
        public override int paddingBottom
        {
            // Same integer pass-through as paddingTop, keyed by paddingBottom.
            get
            {
                return GetAttributeIntValue(Attribute._ScrgAttribute.paddingBottom);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.paddingBottom, value);
            }
        }
        /// <summary>
        /// barcode要素の attribute padding-left を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("padding", typeof(Resources.Prop.Description))]
        public override int paddingLeft
        {
            // Same integer pass-through, keyed by paddingLeft.
            get
            {
                return GetAttributeIntValue(Attribute._ScrgAttribute.paddingLeft);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.paddingLeft, value);
            }
        }
        /// <summary>
        /// barcode要素の attribute padding-right を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("padding", typeof(Resources.Prop.Description))]
        public override int paddingRight
        {
            // Same integer pass-through, keyed by paddingRight.
            get
            {
                return GetAttributeIntValue(Attribute._ScrgAttribute.paddingRight);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.paddingRight, value);
            }
        }
        /// <summary>
        /// barcode要素の attribute align を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("align", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgAlign>))]
        public override string align
        {
            // Stored as text, with editor choices from Attribute._ScrgAlign, matching the
            // BarcodeBase version.
            get
            {
                return GetAttributeStringValue(Attribute._ScrgAttribute.align);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.align, value);
            }
        }

        /// <summary>
        /// barcode要素の attribute designMode を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("designMode", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgDesignMode>))]
        public string designMode
        {
            // A separate non-override copy of the BarcodeBase property. Keep the two copies in
            // step if the key or converter changes.
            get
            {
                return GetAttributeStringValue(Attribute._ScrgAttribute.designMode);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.designMode, value);
            }
        }
        /// <summary>
        /// barcode要素の attribute narrowW を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("narrowW", typeof(Resources.Prop.Description))]
        public int narrowW
        {
            // narrowW is the only bar-width property on this class, because wideW is not declared
            // here.
            get
            {
                return GetAttributeIntValue(Attribute._ScrgAttribute.narrowW);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.narrowW, value);
            }
        }

        /// <summary>
        /// barcode要素の attribute addon を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("addon", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgAddOn>))]
        public string addon
        {
            // addon exists only on EAN8_13. It is a string whose editor choices come from
            // Attribute._ScrgAddOn, and its default is "NONE".
            get
            {
                return GetAttributeStringValue(Attribute._ScrgAttribute.addon);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.addon, value);
            }
        }
        #endregion

        /// <summary>
        /// The base constructor runs first, then four defaults are added. The symbol default is
        /// "EAN13", even though the converter may list other _ScrgSymbol_EAN8_13 values.
        /// </summary>
        public EAN8_13(XmlFragment doc) : base(doc)
        {
            // 初期化
            AddAttribute(Attribute._ScrgAttribute.symbol, "EAN13");
            // Same default as BarcodeBase's designMode, written out again because BarcodeBase's
            // constructor is not in this class's chain.
            AddAttribute(Attribute._ScrgAttribute.designMode, "AUTO");
            // Added as an int 0, as in BarcodeBase.
            AddAttribute(Attribute._ScrgAttribute.narrowW, 0);
            // addon starts as the text "NONE".
            AddAttribute(Attribute._ScrgAttribute.addon, "NONE");
        }
    }
}
