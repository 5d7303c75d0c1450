/*
 * Defines the opening Record element, which has a name chosen from RecordNames. It sets only
 * start, and RecordClose supplies the matching end.
 */
namespace SVFCloud.Excel.TagEditor.Elements
{
    /// <summary>
    /// Record要素を実装したクラス
    /// </summary>
    public class Record : Element
    {
        #region Properties

        /// <summary>
        /// record要素の attribute name を取得/設定します。
        /// </summary>
        [DraveNix.Utilities.ComponentModel.LocalizedCategory("Attribute", typeof(Resources.Prop.Category))]
        [DraveNix.Utilities.ComponentModel.LocalizedDescription("name", typeof(Resources.Prop.Description))]
        [System.ComponentModel.TypeConverter(typeof(StringListConverter<RecordNames>))]
        public override string name
        {
            // The setter takes any string, and RecordNames only drives the editor list.
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.name); }
            set { SetAttributeValue(Attribute._ScrgAttribute.name, value); }
        }
        #endregion

        /// <summary>
        /// No attribute defaults are added here.
        /// </summary>
        public Record(XmlFragment doc) : base(doc)
        {
            ElementName = "Record";
            ElementType = _ScrgElementType.typeRecord;

            // 開始を持つ
            start = true;
        }
    }
}
