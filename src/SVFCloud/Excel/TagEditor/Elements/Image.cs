/*
 * Defines the Image element directly on Element, exposing name, fit, four paddings, align and
 * resol as properties over the element's attribute store. Each getter reads a value keyed by
 * Attribute._ScrgAttribute, and each setter writes the same key through SetAttributeValue with no
 * checks. The constructor fixes ElementName and ElementType, adds defaults for every attribute
 * except name, and marks the element as having both a start and an end.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace SVFCloud.Excel.TagEditor.Elements
{
    /// <summary>
    /// Image要素を実装したクラス
    /// </summary>
    public class Image : Element
    {
        #region Properties

        /// <summary>
        /// image要素の attribute name を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("name", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Names>))]
        public override string name
        {
            // name is read and written under its key. Editor choices come from Names, but the
            // setter accepts any string.
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.name); }
            set { SetAttributeValue(Attribute._ScrgAttribute.name, value); }
        }

        /// <summary>
        /// image要素の attribute fit を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("fit", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgFit>))]
        public string fit
        {
            // fit is stored as text with choices from Attribute._ScrgFit. The constructor starts
            // it at "FIXED_ASPECT_RATIO_FIT".
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.fit); }
            set { SetAttributeValue(Attribute._ScrgAttribute.fit, value); }
        }

        /// <summary>
        /// image要素の attribute padding-top を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("padding", typeof(Resources.Prop.Description))]
        public int paddingTop
        {
            // These padding properties have no override, unlike the barcode ones, so they are
            // declared on Image itself. The value is an integer with no range check, and the
            // constructor starts it at 0.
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
        /// image要素の attribute padding-bottom を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("padding", typeof(Resources.Prop.Description))]
        public int paddingBottom
        {
            // Same integer pass-through as paddingTop, keyed by paddingBottom and starting at 0.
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
        /// image要素の attribute padding-left を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("padding", typeof(Resources.Prop.Description))]
        public int paddingLeft
        {
            // Same integer pass-through, keyed by paddingLeft and starting at 0.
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
        /// image要素の attribute padding-right を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("padding", typeof(Resources.Prop.Description))]
        public int paddingRight
        {
            // Same integer pass-through, keyed by paddingRight and starting at 0.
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
        /// image要素の attribute align を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("align", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgAlign>))]
        public string align
        {
            // align is also non-override here. It is stored as text with choices from
            // Attribute._ScrgAlign, and its default is "TOP_LEFT".
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.align); }
            set { SetAttributeValue(Attribute._ScrgAttribute.align, value); }
        }

        /// <summary>
        /// image要素の attribute resol を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("resol", typeof(Resources.Prop.Description))]
        public int resol
        {
            // resol is an integer attribute with no range check. The constructor gives it the
            // default 400.
            get
            {
                return GetAttributeIntValue(Attribute._ScrgAttribute.resol);
            }
            set
            {
                SetAttributeValue(Attribute._ScrgAttribute.resol, value);
            }
        }
        #endregion

        /// <summary>
        /// The Element constructor runs first, and then this body sets the identity fields before
        /// adding defaults.
        /// </summary>
        public Image(XmlFragment doc) : base(doc)
        {
            // "Image" is the element name that matches this class. The closing classes elsewhere
            // use a leading slash instead.
            ElementName = "Image";
            // typeImage is not shared with any other class in this document.
            ElementType = _ScrgElementType.typeImage;
            
            // 初期化
            AddAttribute(Attribute._ScrgAttribute.fit, "FIXED_ASPECT_RATIO_FIT");
            // The paddings are added as ints, which matches the int getters that read them.
            AddAttribute(Attribute._ScrgAttribute.paddingTop, 0);
            AddAttribute(Attribute._ScrgAttribute.paddingBottom, 0);
            AddAttribute(Attribute._ScrgAttribute.paddingLeft, 0);
            AddAttribute(Attribute._ScrgAttribute.paddingRight, 0);
            // "TOP_LEFT" is the align default, kept as text like the other string attributes.
            AddAttribute(Attribute._ScrgAttribute.align, "TOP_LEFT");
            // 400 is stored as an int and read back through GetAttributeIntValue.
            AddAttribute(Attribute._ScrgAttribute.resol, 400);

            // 開始・終了を持つ
            start = true;
            // Image and Text are the only classes here that set both start and end. List and
            // Record set only start, and their Close classes set only end.
            end = true;
        }

    }
}
