/*
 * Recursively walks a ribbon tree, dispatching each node to a Walk overload by its runtime type
 * and descending into the node's children. Walk(object) is the only public entry; it accepts a
 * ribbon or a ribbon component and ignores anything else, including null. Container overloads loop
 * over their child collections and call Walk again. Leaf overloads, such as those for buttons,
 * check boxes and labels, are empty and end the recursion. Every overload is virtual, so a derived
 * walker like RibbonVisitWalker can act on a node and then call the base to continue the descent.
 */
using Microsoft.Office.Tools.Ribbon;

namespace DraveNix.Utilities.Office.Tools.Ribbon
    .Traversal
{
    /// <summary>
    /// IRibbonVisitorをトラバースする。
    /// </summary>
    public class RibbonWalker
    {
        #region construct

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public RibbonWalker ()
        {
        }
        #endregion
        #region methods

        /// <summary>
        /// ビルダー用トラバースメソッド。
        /// </summary>
        /// <param name="target">対象のUIコンポーネント</param>
        public virtual void Walk (object target)
        {
            // Checked before RibbonComponent, so an object matching both takes the RibbonBase
            // path. Example: a ribbon with one tab holding one group with a button goes through
            // Walk(RibbonBase), Walk(RibbonTab), Walk(RibbonGroup) and Walk(RibbonControl), then
            // to Walk(RibbonButton), which does nothing.
            if (target is RibbonBase) {
                this.Walk ((RibbonBase)target);

            } else if (target is RibbonComponent) {
                this.Walk ((RibbonComponent)target);
            }
        }

        #region RibbonBase etc.

        /// <summary>
        /// <see cref="RibbonBase"/>用ビルドメソッド。
        /// </summary>
        /// <param name="ribbon">対象のリボン</param>
        protected virtual void Walk (RibbonBase ribbon)
        {
            // The overload is chosen at compile time from the collection's element type, so each
            // tab goes straight to Walk(RibbonTab) without the type tests.
            foreach (var tab in ribbon.Tabs) {
                this.Walk (tab);
            }
        }

        /// <summary>
        /// <see cref="RibbonComponent"/>用ビルドメソッド。
        /// </summary>
        /// <param name="component">対象のリボン要素</param>
        protected virtual void Walk (RibbonComponent component)
        {
            // The first matching test wins, so the order of these checks decides which overload a
            // component reaches; a component matching none of them is skipped.
            if (component is RibbonBase) {
                this.Walk ((RibbonBase)component);

            } else if (component is RibbonTab) {
                this.Walk ((RibbonTab)component);

            } else if (component is RibbonGroup) {
                this.Walk ((RibbonGroup)component);

            } else if (component is OfficeRibbon) {
                this.Walk ((OfficeRibbon)component);

            } else if (component is RibbonOfficeMenu) {
                this.Walk ((RibbonOfficeMenu)component);

            } else if (component is RibbonControl) {
                // Controls are forwarded to the RibbonControl overload, which does a second type
                // dispatch.
                this.Walk ((RibbonControl)component);
            }
        }
        #endregion
        #region RibbonTab etc.

        /// <summary>
        /// <see cref="RibbonTab"/>用ビルドメソッド。
        /// </summary>
        /// <param name="tab">対象のタブ</param>
        protected virtual void Walk (RibbonTab tab)
        {
            // Tabs contribute only their groups; the walk goes tab, group, item, depth first in
            // collection order.
            foreach (var grp in tab.Groups) {
                this.Walk (grp);
            }
        }

        /// <summary>
        /// <see cref="RibbonGroup"/>用ビルドメソッド。
        /// </summary>
        /// <param name="group">対象のグループ</param>
        protected virtual void Walk (RibbonGroup group)
        {
            // Group items go through the general RibbonControl dispatch, since a group can hold
            // any kind of control.
            foreach (var item in group.Items) {
                this.Walk (item);
            }
        }

        /// <summary>
        /// <see cref="OfficeRibbon"/>用ビルドメソッド。
        /// </summary>
        /// <param name="menu">対象のリボンメニュー</param>
        protected virtual void Walk (OfficeRibbon menu)
        {
            // This overload descends only into OfficeMenu.
            this.Walk (menu.OfficeMenu);
        }

        /// <summary>
        /// <see cref="RibbonOfficeMenu"/>用ビルドメソッド。
        /// </summary>
        /// <param name="menu">対象のリボンメニュー</param>
        protected virtual void Walk (RibbonOfficeMenu menu)
        {
            // Each menu item is walked, and recursed into, in collection order.
            foreach (var item in menu.Items) {
                this.Walk (item);
            }
        }
        #endregion
        #region RibbonControl etc.

        /// <summary>
        /// <see cref="RibbonControl"/>用ビルドメソッド。
        /// </summary>
        /// <param name="control">対象のリボン用コントロール</param>
        protected virtual void Walk (RibbonControl control)
        {
            // Same first-match rule as the component dispatch; a control whose type is not listed
            // is skipped together with any children it has.
            if (control is RibbonBox) {
                this.Walk ((RibbonBox)control);

            } else if (control is RibbonButton) {
                this.Walk ((RibbonButton)control);

            } else if (control is RibbonButtonGroup) {
                this.Walk ((RibbonButtonGroup)control);

            } else if (control is RibbonCheckBox) {
                this.Walk ((RibbonCheckBox)control);

            } else if (control is RibbonComboBox) {
                this.Walk ((RibbonComboBox)control);

            } else if (control is RibbonDropDown) {
                this.Walk ((RibbonDropDown)control);

            } else if (control is RibbonEditBox) {
                this.Walk ((RibbonEditBox)control);

            } else if (control is RibbonGallery) {
                this.Walk ((RibbonGallery)control);

            } else if (control is RibbonLabel) {
                this.Walk ((RibbonLabel)control);

            } else if (control is RibbonMenu) {
                this.Walk ((RibbonMenu)control);

            } else if (control is RibbonSeparator) {
                this.Walk ((RibbonSeparator)control);

            } else if (control is RibbonSplitButton) {
                this.Walk ((RibbonSplitButton)control);

            } else if (control is RibbonToggleButton) {
                this.Walk ((RibbonToggleButton)control);
            }
        }

        /// <summary>
        /// <see cref="RibbonBox"/>用ビルドメソッド。
        /// </summary>
        /// <param name="box">対象のリボンボックス</param>
        protected virtual void Walk (RibbonBox box)
        {
            // A box's items are walked like a group's, so boxes nested in boxes are reached at any
            // depth.
            foreach (var item in box.Items) {
                this.Walk (item);
            }
        }

        /// <summary>
        /// <see cref="RibbonButton"/>用ビルドメソッド。
        /// </summary>
        /// <param name="button">対象のリボンボタン</param>
        protected virtual void Walk(RibbonButton button)
        {
        }

        /// <summary>
        /// <see cref="RibbonButtonGroup"/>用ビルドメソッド。
        /// </summary>
        /// <param name="group">対象のリボンボタングループ</param>
        protected virtual void Walk (RibbonButtonGroup group)
        {
            // Button group members are walked like group items, depth first.
            foreach (var item in group.Items) {
                this.Walk (item);
            }
        }

        /// <summary>
        /// <see cref="RibbonCheckBox"/>用ビルドメソッド。
        /// </summary>
        /// <param name="checkbox">対象のリボンチェックボックス</param>
        protected virtual void Walk (RibbonCheckBox checkbox)
        {
        }

        /// <summary>
        /// <see cref="RibbonComboBox"/>用ビルドメソッド。
        /// </summary>
        /// <param name="comboBox">対象のリボンコンボボックス</param>
        protected virtual void Walk (RibbonComboBox comboBox)
        {
        }

        /// <summary>
        /// <see cref="RibbonDropDown"/>用ビルドメソッド。
        /// </summary>
        /// <param name="dropDown">対象のリボンドロップダウン</param>
        protected virtual void Walk (RibbonDropDown dropDown)
        {
            // Buttons are walked before the list items, so an overriding walker sees a drop-down's
            // buttons first; the items land in the empty RibbonDropDownItem overload.
            foreach (var item in dropDown.Buttons) {
                this.Walk (item);
            }
            foreach (var item in dropDown.Items) {
                this.Walk (item);
            }
        }

        /// <summary>
        /// <see cref="RibbonDropDownItem"/>用ビルドメソッド。
        /// </summary>
        /// <param name="dropDownItem">対象のリボンドロップダウンアイテム</param>
        protected virtual void Walk (RibbonDropDownItem dropDownItem)
        {
        }

        /// <summary>
        /// <see cref="RibbonEditBox"/>用ビルドメソッド。
        /// </summary>
        /// <param name="editBox">対象のリボンエディットボックス</param>
        protected virtual void Walk (RibbonEditBox editBox)
        {
        }

        /// <summary>
        /// <see cref="RibbonGallery"/>用ビルドメソッド。
        /// </summary>
        /// <param name="gallery">対象のリボンギャラリー</param>
        protected virtual void Walk (RibbonGallery gallery)
        {
            // Same order as the drop-down: buttons first, then items.
            foreach (var item in gallery.Buttons) {
                this.Walk (item);
            }
            foreach (var item in gallery.Items) {
                this.Walk (item);
            }
        }

        /// <summary>
        /// <see cref="RibbonLabel"/>用ビルドメソッド。
        /// </summary>
        /// <param name="label">対象のリボンラベル</param>
        protected virtual void Walk (RibbonLabel label)
        {
        }

        /// <summary>
        /// <see cref="RibbonMenu"/>用ビルドメソッド。
        /// </summary>
        /// <param name="menu">対象のリボンメニュー</param>
        protected virtual void Walk (RibbonMenu menu)
        {
            // Items are dispatched again by type, so a menu nested in a menu is walked at any
            // depth.
            foreach (var item in menu.Items) {
                this.Walk (item);
            }
        }

        /// <summary>
        /// <see cref="RibbonSeparator"/>用ビルドメソッド。
        /// </summary>
        /// <param name="separator">対象のリボンセパレータ</param>
        protected virtual void Walk (RibbonSeparator separator)
        {
        }

        /// <summary>
        /// <see cref="RibbonSplitButton"/>用ビルドメソッド。
        /// </summary>
        /// <param name="button">対象のリボンスプリットボタン</param>
        protected virtual void Walk (RibbonSplitButton button)
        {
            // Only the split button's Items are descended into; nested containers among them are
            // walked recursively, as with menus.
            foreach (var item in button.Items) {
                this.Walk (item);
            }
        }

        /// <summary>
        /// <see cref="RibbonToggleButton"/>用ビルドメソッド。
        /// </summary>
        /// <param name="button">対象のリボントグルボタン</param>
        protected virtual void Walk (RibbonToggleButton button)
        {
        }
        #endregion
        #endregion
    }
}
