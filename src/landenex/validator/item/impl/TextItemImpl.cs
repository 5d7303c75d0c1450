/*
 * Holds a text item's value and its two formula strings, each stored unchanged by its one-argument
 * setter.
 */
namespace landenex.validator.item.impl
{
    /// <summary>
    /// テキストアイテム。文字列、数値、ブール値、日付のフィールドに使う。
    /// </summary>
    public class TextItemImpl : ItemImpl
    {
        /// <summary>
        /// All three stay null until their setter runs, and an empty string is kept as empty.
        /// </summary>
        private string value;
        private string fieldCalcFormula;
        private string fieldEditFormula;

        public void setValue(string value)
        {
            this.value = value;
        }

        public void setFieldCalcFormula(string fieldCalcFormula)
        {
            this.fieldCalcFormula = fieldCalcFormula;
        }

        public void setFieldEditFormula(string fieldEditFormula)
        {
            this.fieldEditFormula = fieldEditFormula;
        }
    }
}
