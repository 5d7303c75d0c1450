/*
 * Defines the closing Record element, which marks only an end and has the name "/Record" with
 * typeRecord.
 */
using System.ComponentModel;

namespace SVFCloud.Excel.TagEditor.Elements
{
    /// <summary>
    /// RecordClose要素を実装したクラス
    /// </summary>
    public class RecordClose : Element
    {
        #region Properties

        /// <summary>
        /// 要素名を取得/設定します。
        /// </summary>
        [Browsable(false)]
        public override string name
        {
            // The getter always returns an empty string and the setter discards its value.
            // Browsable(false) hides the name from the property grid.
            get { return ""; }
            set {; }
        }
        #endregion


        public RecordClose(XmlFragment doc) : base(doc)
        {
            ElementName = "/Record";
            ElementType = _ScrgElementType.typeRecord;

            // 終了を持つ
            end = true;
        }
    }
}
