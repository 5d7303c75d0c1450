/*
 * Defines the Text element, which has a name chosen from Names and a reportKeyNo attribute whose
 * choices come from Attribute._ScrgReportKeyNo. Its constructor sets the element identity, adds
 * reportKeyNo with the default "0", and sets both start and end, as Image does.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace SVFCloud.Excel.TagEditor.Elements
{
    /// <summary>
    /// Text要素を実装したクラス
    /// </summary>
    public class Text : Element
    {
        #region Properties
        /// <summary>
        /// text要素の attribute name を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("name", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Names>))]
        public override string name
        {
            // The setter does no check, and Names only supplies the editor's choices.
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.name); }
            set { SetAttributeValue(Attribute._ScrgAttribute.name, value); }
        }

        /// <summary>
        /// text要素の attribute reportKeyNo を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("reportKeyNo", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgReportKeyNo>))]
        public string reportKeyNo
        {
            // reportKeyNo is a string, so its default is the text "0" rather than the number 0.
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.reportKeyNo); }
            set { SetAttributeValue(Attribute._ScrgAttribute.reportKeyNo, value); }
        }
        #endregion

        /// <summary>
        /// The Element constructor runs first, then the identity fields are set, then the default
        /// is added.
        /// </summary>
        public Text(XmlFragment doc) : base(doc)
        {
            ElementName = "Text";
            ElementType = _ScrgElementType.typeText;

            // 初期化
            AddAttribute(Attribute._ScrgAttribute.reportKeyNo, "0");

            // 開始・終了を持つ
            start = true;
            // Setting end as well as start means no separate closing class is needed, unlike List
            // and Record.
            end = true;
        }
    }
}
