/*
 * Defines the closing List element, which hides its name and only marks an end, sharing typeList
 * with List.
 */
using System.ComponentModel;

namespace SVFCloud.Excel.TagEditor.Elements
{
    /// <summary>
    /// ListClose要素を実装したクラス
    /// </summary>
    public class ListClose : Element
    {
        #region Element
        /// <summary>
        /// 要素名を取得/設定します。
        /// </summary>
        [Browsable(false)]
        public override string name
        {
            // Always returns an empty string and discards any value set. Browsable(false) keeps it
            // out of the property grid.
            get { return ""; }
            set {; }
        }
        #endregion


        public ListClose(XmlFragment doc) : base(doc)
        {
            ElementName = "/List";
            ElementType = _ScrgElementType.typeList;

            // 終了を持つ
            end = true;
        }
    }
}
