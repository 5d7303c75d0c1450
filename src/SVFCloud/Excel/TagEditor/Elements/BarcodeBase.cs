/*
 * Holds the barcode attributes shared by the barcode element classes derived from it, exposing
 * each one as a property backed by an attribute entry instead of a field. Every getter reads with
 * GetAttributeStringValue or GetAttributeIntValue under an Attribute._ScrgAttribute key, and every
 * setter writes the same key through SetAttributeValue, so the element's attribute store is the
 * only state these properties touch. The constructor runs the AbstractBarcode constructor with the
 * XmlFragment first and then adds defaults for designMode, narrowW, wideW and appendCD. Code39,
 * ITF and NW7 build on it and add only their symbol default afterwards.
 */
using System;
using System.ComponentModel;

namespace SVFCloud.Excel.TagEditor.Elements
{
    /// <summary>
    /// Barcode要素における共通処理を実装する抽象クラス
    /// </summary>
    public abstract class BarcodeBase : AbstractBarcode
    {
        #region Properties

        /// <summary>
        /// barcode要素の attribute name を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("name", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Names>))]
        public override string name
        {
            // The getter and setter share the name key, so a value written here is the one read
            // back. The TypeConverter offers the choices from Names in a property editor, but the
            // setter does no check of its own and hands any string straight to SetAttributeValue.
            get
            {
                return GetAttributeStringValue(Attribute._ScrgAttribute.name);
            }
            set
            {
                // Writes under the same key the getter reads, so the two stay in step.
                SetAttributeValue(Attribute._ScrgAttribute.name, value);
            }
        }
        /// <summary>
        /// barcode要素の attribute padding-top を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("padding", typeof(Resources.Prop.Description))]
        public override int paddingTop
        {
            // paddingTop is stored as an integer attribute. Neither accessor checks its range, so
            // a negative value goes to SetAttributeValue exactly as given.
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
            // Follows the paddingTop pattern under its own key. All four padding properties use
            // the same "padding" description resource, so a property editor shows them with the
            // same help text.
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
            // Same integer pass-through as the other paddings, keyed by paddingLeft.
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
            // Same integer pass-through as the other paddings, keyed by paddingRight.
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
            // align is kept as text, and its editor choices come from Attribute._ScrgAlign.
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
            // designMode has no override, so it exists only on BarcodeBase and its subclasses.
            // EAN8_13 declares its own copy because it derives from AbstractBarcode directly. The
            // constructor gives it the default "AUTO".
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
            // narrowW is an integer attribute that the constructor starts at 0, and neither
            // accessor checks its range.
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
        /// barcode要素の attribute wideW を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("wideW", typeof(Resources.Prop.Description))]
        public int wideW
        {
            // wideW is declared here but not in EAN8_13, so only BarcodeBase subclasses expose it.
            // Its default is 0.
            get
            {
                return GetAttributeIntValue(Attribute._ScrgAttribute.wideW);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.wideW, value);
            }
        }

        /// <summary>
        /// barcode要素の attribute appendCD を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("appendCD", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgAppendCD>))]
        public string appendCD
        {
            // appendCD is a string rather than a bool. Its default is the text "FALSE", and the
            // editor lists the choices from Attribute._ScrgAppendCD.
            get
            {
                return GetAttributeStringValue(Attribute._ScrgAttribute.appendCD);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.appendCD, value);
            }
        }
        #endregion

        /// <summary>
        /// The base constructor runs first with the same XmlFragment, so whatever AbstractBarcode
        /// sets up exists before these defaults are added. This constructor adds only designMode,
        /// narrowW, wideW and appendCD. The name, padding and align keys read above are not added
        /// here.
        /// </summary>
        public BarcodeBase(XmlFragment doc) : base(doc)
        {
            // 初期化
            AddAttribute(Attribute._ScrgAttribute.designMode, "AUTO");
            // narrowW and wideW are added as int values, whereas designMode and appendCD are added
            // as strings.
            AddAttribute(Attribute._ScrgAttribute.narrowW, 0);
            AddAttribute(Attribute._ScrgAttribute.wideW, 0);
            // "FALSE" is added as text to match the string type of the appendCD property.
            AddAttribute(Attribute._ScrgAttribute.appendCD, "FALSE");
        }
    }
}
