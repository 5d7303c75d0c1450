using Microsoft.Office.Tools.Ribbon;

namespace DraveNix.Utilities.Office.Tools.Ribbon.Traversal
{
    /// <summary>
    /// RibbonControlを訪れるビジター
    /// </summary>
    public interface IRibbonVisitor
    {
        /// <summary>
        /// RibbonComponentが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="component">訪問者を受け入れたコントロール</param>
        void Visit(RibbonComponent component);

        /// <summary>
        /// RibbonTabが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="tab">訪問者を受け入れたコントロール</param>
        void Visit(RibbonTab tab);

        /// <summary>
        /// RibbonGroupが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="group">訪問者を受け入れたコントロール</param>
        void Visit(RibbonGroup group);

        /// <summary>
        /// OfficeRibbonが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="menu">訪問者を受け入れたコントロール</param>
        void Visit(OfficeRibbon menu);

        /// <summary>
        /// RibbonOfficeMenuが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="menu">訪問者を受け入れたコントロール</param>
        void Visit(RibbonOfficeMenu menu);

        /// <summary>
        /// RibbonControlが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="control">訪問者を受け入れたコントロール</param>
        void Visit(RibbonControl control);

        /// <summary>
        /// RibbonBoxが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="box">訪問者を受け入れたコントロール</param>
        void Visit(RibbonBox box);

        /// <summary>
        /// RibbonButtonが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="button">訪問者を受け入れたコントロール</param>
        void Visit(RibbonButton button);

        /// <summary>
        /// RibbonButtonGroupが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="group">訪問者を受け入れたコントロール</param>
        void Visit(RibbonButtonGroup group);

        /// <summary>
        /// RibbonCheckBoxが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="checkbox">訪問者を受け入れたコントロール</param>
        void Visit(RibbonCheckBox checkbox);

        /// <summary>
        /// RibbonComboBoxが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="comboBox">訪問者を受け入れたコントロール</param>
        void Visit(RibbonComboBox comboBox);

        /// <summary>
        /// RibbonDropDownが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="dropDown">訪問者を受け入れたコントロール</param>
        void Visit(RibbonDropDown dropDown);

        /// <summary>
        /// RibbonDropDownItemが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="dropDownItem">訪問者を受け入れたコントロール</param>
        void Visit(RibbonDropDownItem dropDownItem);

        /// <summary>
        /// RibbonEditBoxが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="editBox">訪問者を受け入れたコントロール</param>
        void Visit(RibbonEditBox editBox);

        /// <summary>
        /// RibbonGalleryが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="gallery">訪問者を受け入れたコントロール</param>
        void Visit(RibbonGallery gallery);

        /// <summary>
        /// RibbonLabelが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="label">訪問者を受け入れたコントロール</param>
        void Visit(RibbonLabel label);

        /// <summary>
        /// RibbonMenuが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="menu">訪問者を受け入れたコントロール</param>
        void Visit(RibbonMenu menu);

        /// <summary>
        /// RibbonSeparatorが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="separator">訪問者を受け入れたコントロール</param>
        void Visit(RibbonSeparator separator);

        /// <summary>
        /// RibbonSplitButtonが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="button">訪問者を受け入れたコントロール</param>
        void Visit(RibbonSplitButton button);

        /// <summary>
        /// RibbonToggleButtonが訪問者を受け入れたときに呼び出されるメソッド
        /// </summary>
        /// <param name="button">訪問者を受け入れたコントロール</param>
        void Visit(RibbonToggleButton button);
    }
}
