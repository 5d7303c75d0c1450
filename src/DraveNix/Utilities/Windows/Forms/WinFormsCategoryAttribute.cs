/*
 * Property-grid category attributes for this library's controls, such as [ActionWinFormsCategory]
 * on AcceptForm's events. Each subclass hard-codes one key in a parameterless constructor so it
 * can be applied without arguments. All of them pass the same remaining arguments to the base, so
 * only the key tells them apart.
 */
namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// Category named by a System.Windows.Forms resource key ("CatAction", "CatAppearance", ...), so
    /// the properties appear under the same localized categories as the framework's own.
    /// </summary>
    public class WinFormsCategoryAttribute : DraveNix.Utilities.ComponentModel.LocalizedCategoryAttribute
    {
        /// <summary>
        /// The base receives the key with the fixed source "System.Windows.Forms" and
        /// typeof(Control); a new category needs only one more single-line subclass with a
        /// different key.
        /// </summary>
        public WinFormsCategoryAttribute(string key) : base(key, "System.Windows.Forms", typeof(System.Windows.Forms.Control)) { }
    }

    /// <summary>
    /// Every key below begins with "Cat", matching the examples in the class comment above.
    /// </summary>
    public class WindowStyleWinFormsCategoryAttribute : WinFormsCategoryAttribute { public WindowStyleWinFormsCategoryAttribute() : base("CatWindowStyle") { } }
    public class PropertyChangedWinFormsCategoryAttribute : WinFormsCategoryAttribute { public PropertyChangedWinFormsCategoryAttribute() : base("CatPropertyChanged") { } }
    public class PrivateWinFormsCategoryAttribute : WinFormsCategoryAttribute { public PrivateWinFormsCategoryAttribute() : base("CatPrivate") { } }
    public class MouseWinFormsCategoryAttribute : WinFormsCategoryAttribute { public MouseWinFormsCategoryAttribute() : base("CatMouse") { } }
    public class LayoutWinFormsCategoryAttribute : WinFormsCategoryAttribute { public LayoutWinFormsCategoryAttribute() : base("CatLayout") { } }
    public class KeyWinFormsCategoryAttribute : WinFormsCategoryAttribute { public KeyWinFormsCategoryAttribute() : base("CatKey") { } }
    public class ItemsWinFormsCategoryAttribute : WinFormsCategoryAttribute { public ItemsWinFormsCategoryAttribute() : base("CatItems") { } }
    public class FolderBrowsingWinFormsCategoryAttribute : WinFormsCategoryAttribute { public FolderBrowsingWinFormsCategoryAttribute() : base("CatFolderBrowsing") { } }
    public class FocusWinFormsCategoryAttribute : WinFormsCategoryAttribute { public FocusWinFormsCategoryAttribute() : base("CatFocus") { } }
    public class DragDropWinFormsCategoryAttribute : WinFormsCategoryAttribute { public DragDropWinFormsCategoryAttribute() : base("CatDragDrop") { } }
    public class DisplayWinFormsCategoryAttribute : WinFormsCategoryAttribute { public DisplayWinFormsCategoryAttribute() : base("CatDisplay") { } }
    public class DataWinFormsCategoryAttribute : WinFormsCategoryAttribute { public DataWinFormsCategoryAttribute() : base("CatData") { } }
    public class ColorsWinFormsCategoryAttribute : WinFormsCategoryAttribute { public ColorsWinFormsCategoryAttribute() : base("CatColors") { } }
    public class BehaviorWinFormsCategoryAttribute : WinFormsCategoryAttribute { public BehaviorWinFormsCategoryAttribute() : base("CatBehavior") { } }
    public class AsynchronousWinFormsCategoryAttribute : WinFormsCategoryAttribute { public AsynchronousWinFormsCategoryAttribute() : base("CatAsynchronous") { } }
    public class AppearanceWinFormsCategoryAttribute : WinFormsCategoryAttribute { public AppearanceWinFormsCategoryAttribute() : base("CatAppearance") { } }
    public class ActionWinFormsCategoryAttribute : WinFormsCategoryAttribute { public ActionWinFormsCategoryAttribute() : base("CatAction") { } }
}
