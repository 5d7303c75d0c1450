using Microsoft.Office.Tools.Ribbon;

namespace DraveNix.Utilities.Office.Tools.Ribbon
    .Traversal
{
    /// <summary>
    /// RibbonWalkerの派生クラス。
    /// <paramref name="visitor"/>を使用してビルダーパターンで対象要素をトラバースする。
    /// </summary>
    public class RibbonVisitWalker : RibbonWalker
    {
        #region members

        /// <summary>
        /// Never null after construction; the constructor substitutes a default RibbonVisitor when
        /// none is given.
        /// </summary>
        private IRibbonVisitor visitor;
        #endregion
        #region construct

        /// <summary>
        /// 初期化。
        /// </summary>
        /// <param name="visitor">対象に適用するビルダー</param>
        public RibbonVisitWalker (IRibbonVisitor visitor)
        {
            // Passing null still gives a working walker, so every override below can call the
            // visitor without a null check.
            this.visitor = visitor ?? new RibbonVisitor ();
        }
        #endregion
        #region methods

        #region RibbonBase etc.

        /// <summary>
        /// <see cref="RibbonBase"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="ribbon"/>に対する操作を記述する。
        /// </summary>
        /// <param name="ribbon">対象のリボン</param>
        protected override void Walk (RibbonBase ribbon)
        {
            // The visitor sees the ribbon before any of its tabs, so visits always run parent
            // first, in pre-order.
            this.visitor.Visit (ribbon);
            // Without the base call the tabs under this ribbon would never be walked or visited.
            base.Walk (ribbon);
        }

        /// <summary>
        /// <see cref="RibbonComponent"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="component"/>に対する操作を記述する。
        /// </summary>
        /// <param name="component">対象のリボン要素</param>
        protected override void Walk (RibbonComponent component)
        {
            // A component is visited here and then again by the more specific overload it is
            // dispatched to, so a visitor that handles RibbonComponent sees every element a second
            // time.
            this.visitor.Visit (component);
            // The base dispatches on the runtime type; dropping this stops the walk at this node.
            base.Walk (component);
        }
        #endregion
        #region RibbonTab etc.

        /// <summary>
        /// <see cref="RibbonTab"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="tab"/>に対する操作を記述する。
        /// </summary>
        /// <param name="tab">対象のタブ</param>
        protected override void Walk (RibbonTab tab)
        {
            // The tab is visited before its groups, so the visitor can prepare state the groups
            // rely on.
            this.visitor.Visit (tab);
            base.Walk (tab);
        }

        /// <summary>
        /// <see cref="RibbonGroup"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="group"/>に対する操作を記述する。
        /// </summary>
        /// <param name="group">対象のグループ</param>
        protected override void Walk (RibbonGroup group)
        {
            // The group is visited before its items.
            this.visitor.Visit (group);
            base.Walk (group);
        }

        /// <summary>
        /// <see cref="OfficeRibbon"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="menu"/>に対する操作を記述する。
        /// </summary>
        /// <param name="menu">対象のリボンメニュー</param>
        protected override void Walk (OfficeRibbon menu)
        {
            // The visit comes before the descent into OfficeMenu.
            this.visitor.Visit (menu);
            base.Walk (menu);
        }

        /// <summary>
        /// <see cref="RibbonOfficeMenu"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="menu"/>に対する操作を記述する。
        /// </summary>
        /// <param name="menu">対象のリボンメニュー</param>
        protected override void Walk (RibbonOfficeMenu menu)
        {
            // The menu is visited before its items.
            this.visitor.Visit (menu);
            base.Walk (menu);
        }
        #endregion
        #region RibbonControl etc.

        /// <summary>
        /// <see cref="RibbonControl"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="control"/>に対する操作を記述する。
        /// </summary>
        /// <param name="control">対象のリボン用コントロール</param>
        protected override void Walk (RibbonControl control)
        {
            // A control is visited here and again by its type-specific overload, so each control
            // reaches the visitor twice through two different overloads.
            this.visitor.Visit (control);
            base.Walk (control);
        }

        /// <summary>
        /// <see cref="RibbonBox"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="box"/>に対する操作を記述する。
        /// </summary>
        /// <param name="box">対象のリボンボックス</param>
        protected override void Walk (RibbonBox box)
        {
            // The box is visited before the items it contains.
            this.visitor.Visit (box);
            base.Walk (box);
        }

        /// <summary>
        /// <see cref="RibbonButton"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="button"/>に対する操作を記述する。
        /// </summary>
        /// <param name="button">対象のリボンボタン</param>
        protected override void Walk(RibbonButton button)
        {
            // Buttons are leaves; the base call adds nothing but is kept so overrides of the base
            // still run.
            this.visitor.Visit(button);
            base.Walk (button);
        }

        /// <summary>
        /// <see cref="RibbonButtonGroup"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="group"/>に対する操作を記述する。
        /// </summary>
        /// <param name="group">対象のリボンボタングループ</param>
        protected override void Walk (RibbonButtonGroup group)
        {
            // The button group is visited before its items.
            this.visitor.Visit (group);
            base.Walk (group);
        }

        /// <summary>
        /// <see cref="RibbonCheckBox"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="checkbox"/>に対する操作を記述する。
        /// </summary>
        /// <param name="checkbox">対象のリボンチェックボックス</param>
        protected override void Walk (RibbonCheckBox checkbox)
        {
            // A leaf control; the base walk does nothing further.
            this.visitor.Visit (checkbox);
            base.Walk (checkbox);
        }

        /// <summary>
        /// <see cref="RibbonComboBox"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="comboBox"/>に対する操作を記述する。
        /// </summary>
        /// <param name="comboBox">対象のリボンコンボボックス</param>
        protected override void Walk (RibbonComboBox comboBox)
        {
            // The base walks no items, so the combo box's own items never reach the visitor.
            this.visitor.Visit (comboBox);
            base.Walk (comboBox);
        }

        /// <summary>
        /// <see cref="RibbonDropDown"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="dropDown"/>に対する操作を記述する。
        /// </summary>
        /// <param name="dropDown">対象のリボンドロップダウン</param>
        protected override void Walk (RibbonDropDown dropDown)
        {
            // The drop-down is visited before its buttons and items.
            this.visitor.Visit (dropDown);
            base.Walk (dropDown);
        }

        /// <summary>
        /// <see cref="RibbonDropDownItem"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="dropDownItem"/>に対する操作を記述する。
        /// </summary>
        /// <param name="dropDownItem">対象のリボンドロップダウンアイテム</param>
        protected override void Walk (RibbonDropDownItem dropDownItem)
        {
            // Reached only from the drop-down and gallery item loops, never from the RibbonControl
            // dispatch.
            this.visitor.Visit (dropDownItem);
            base.Walk (dropDownItem);
        }

        /// <summary>
        /// <see cref="RibbonEditBox"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="editBox"/>に対する操作を記述する。
        /// </summary>
        /// <param name="editBox">対象のリボンエディットボックス</param>
        protected override void Walk (RibbonEditBox editBox)
        {
            // A leaf control.
            this.visitor.Visit (editBox);
            base.Walk (editBox);
        }

        /// <summary>
        /// <see cref="RibbonGallery"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="gallery"/>に対する操作を記述する。
        /// </summary>
        /// <param name="gallery">対象のリボンギャラリー</param>
        protected override void Walk (RibbonGallery gallery)
        {
            // The gallery is visited before its buttons and items.
            this.visitor.Visit (gallery);
            base.Walk (gallery);
        }

        /// <summary>
        /// <see cref="RibbonLabel"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="label"/>に対する操作を記述する。
        /// </summary>
        /// <param name="label">対象のリボンラベル</param>
        protected override void Walk (RibbonLabel label)
        {
            // A leaf control.
            this.visitor.Visit (label);
            base.Walk (label);
        }

        /// <summary>
        /// <see cref="RibbonMenu"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="menu"/>に対する操作を記述する。
        /// </summary>
        /// <param name="menu">対象のリボンメニュー</param>
        protected override void Walk (RibbonMenu menu)
        {
            // The menu is visited before its items.
            this.visitor.Visit (menu);
            base.Walk (menu);
        }

        /// <summary>
        /// <see cref="RibbonSeparator"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="separator"/>に対する操作を記述する。
        /// </summary>
        /// <param name="separator">対象のリボンセパレータ</param>
        protected override void Walk (RibbonSeparator separator)
        {
            // A leaf control.
            this.visitor.Visit (separator);
            base.Walk (separator);
        }

        /// <summary>
        /// <see cref="RibbonSplitButton"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="button"/>に対する操作を記述する。
        /// </summary>
        /// <param name="button">対象のリボンスプリットボタン</param>
        protected override void Walk (RibbonSplitButton button)
        {
            // The split button is visited before its items; the dispatch reaches it only when no
            // earlier type test matches first.
            this.visitor.Visit (button);
            base.Walk (button);
        }

        /// <summary>
        /// <see cref="RibbonToggleButton"/>用ビルドメソッド。
        /// <paramref name="visitor"/>によるトラバース処理の前後に、対象の<paramref name="button"/>に対する操作を記述する。
        /// </summary>
        /// <param name="button">対象のリボントグルボタン</param>
        protected override void Walk (RibbonToggleButton button)
        {
            // A leaf control; the dispatch reaches it only when no earlier type test matches
            // first.
            this.visitor.Visit (button);
            base.Walk (button);
        }
        #endregion
        #endregion
    }
}
