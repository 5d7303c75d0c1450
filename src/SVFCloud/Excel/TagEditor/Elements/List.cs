/*
 * Defines the opening List element, whose name choices come from ListNames rather than Names and
 * which adds a sizeExpand attribute defaulting to "NONE". It sets only start, and ListClose
 * supplies the matching end with the same ElementType.
 */
using System.ComponentModel;

namespace SVFCloud.Excel.TagEditor.Elements
{
    /// <summary>
    /// List要素を実装したクラス
    /// </summary>
    public class List : Element
    {
        #region Element
        /// <summary>
        /// 要素名を取得します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("name", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<ListNames>))]
        public override string name
        {
            // The setter does no check. ListNames only shapes the editor's choices.
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.name); }
            set { SetAttributeValue(Attribute._ScrgAttribute.name, value); }
        }
        #endregion

        /// <summary>
        /// リストを満たすようにサイズを拡大する方法 を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("sizeExpand", typeof(Resources.Prop.Description))]
        [TypeConverter(typeof(StringListConverter<Attribute._ScrgSizeExpand>))]
        public string sizeExpand
        {
            // sizeExpand is stored as text with choices from Attribute._ScrgSizeExpand.
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.sizeExpand); }
            set { SetAttributeValue(Attribute._ScrgAttribute.sizeExpand, value); }
        }

        /// <summary>
        /// Runs after the Element constructor and then adds the one default.
        /// </summary>
        public List(XmlFragment doc) : base(doc)
        {
            // "List" pairs with "/List" in ListClose. Both use typeList, so ElementType alone does
            // not tell an opening element from a closing one.
            ElementName = "List";
            ElementType = _ScrgElementType.typeList;

            // 初期化
            AddAttribute(Attribute._ScrgAttribute.sizeExpand, "NONE");

            // 開始を持つ
            start = true;
        }
    }
}
