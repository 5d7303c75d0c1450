/*
 * Defines property-grid category attributes, each of which passes a fixed resource key to
 * PropertyCategoryAttribute. That base class localizes the key through LocalizedCategoryAttribute,
 * using a ResourceManager for the base name "System" in the assembly that contains
 * CategoryAttribute. No key format is passed, so the default "{0}" applies and the key is looked
 * up unchanged. When no string is found, the key text itself becomes the category shown.
 */
using System.ComponentModel;

namespace DraveNix.Utilities.ComponentModel {
    /// <summary>
    /// Each subclass only fixes a key, so adding a category means adding a subclass with a new key
    /// string.
    /// </summary>
    public class WindowStylePropertyCategoryAttribute : PropertyCategoryAttribute {
        public WindowStylePropertyCategoryAttribute() : base("PropertyCategoryWindowStyle") { }
    }

    public class TextPropertyCategoryAttribute : PropertyCategoryAttribute {
        public TextPropertyCategoryAttribute() : base("PropertyCategoryText") { }
    }

    public class ScalePropertyCategoryAttribute : PropertyCategoryAttribute {
        public ScalePropertyCategoryAttribute() : base("PropertyCategoryScale") { }
    }

    public class PositionPropertyCategoryAttribute : PropertyCategoryAttribute {
        public PositionPropertyCategoryAttribute() : base("PropertyCategoryPosition") { }
    }

    public class MousePropertyCategoryAttribute : PropertyCategoryAttribute {
        public MousePropertyCategoryAttribute() : base("PropertyCategoryMouse") { }
    }

    public class ListPropertyCategoryAttribute : PropertyCategoryAttribute {
        public ListPropertyCategoryAttribute() : base("PropertyCategoryList") { }
    }

    public class LayoutPropertyCategoryAttribute : PropertyCategoryAttribute {
        public LayoutPropertyCategoryAttribute() : base("PropertyCategoryLayout") { }
    }

    public class KeyPropertyCategoryAttribute : PropertyCategoryAttribute {
        public KeyPropertyCategoryAttribute() : base("PropertyCategoryKey") { }
    }

    public class FormatPropertyCategoryAttribute : PropertyCategoryAttribute {
        public FormatPropertyCategoryAttribute() : base("PropertyCategoryFormat") { }
    }

    public class FontPropertyCategoryAttribute : PropertyCategoryAttribute {
        public FontPropertyCategoryAttribute() : base("PropertyCategoryFont") { }
    }

    public class FocusPropertyCategoryAttribute : PropertyCategoryAttribute {
        public FocusPropertyCategoryAttribute() : base("PropertyCategoryFocus") { }
    }

    public class DragDropPropertyCategoryAttribute : PropertyCategoryAttribute {
        public DragDropPropertyCategoryAttribute() : base("PropertyCategoryDragDrop") { }
    }

    public class DesignPropertyCategoryAttribute : PropertyCategoryAttribute {
        public DesignPropertyCategoryAttribute() : base("PropertyCategoryDesign") { }
    }

    public class DefaultPropertyCategoryAttribute : PropertyCategoryAttribute {
        public DefaultPropertyCategoryAttribute() : base("PropertyCategoryDefault") { }
    }

    public class DDEPropertyCategoryAttribute : PropertyCategoryAttribute {
        public DDEPropertyCategoryAttribute() : base("PropertyCategoryDDE") { }
    }

    public class DataPropertyCategoryAttribute : PropertyCategoryAttribute {
        public DataPropertyCategoryAttribute() : base("PropertyCategoryData") { }
    }

    public class ConfigPropertyCategoryAttribute : PropertyCategoryAttribute {
        public ConfigPropertyCategoryAttribute() : base("PropertyCategoryConfig") { }
    }

    public class BehaviorPropertyCategoryAttribute : PropertyCategoryAttribute {
        public BehaviorPropertyCategoryAttribute() : base("PropertyCategoryBehavior") { }
    }

    public class AsynchronousPropertyCategoryAttribute : PropertyCategoryAttribute {
        public AsynchronousPropertyCategoryAttribute() : base("PropertyCategoryAsynchronous") { }
    }

    public class AppearancePropertyCategoryAttribute : PropertyCategoryAttribute {
        public AppearancePropertyCategoryAttribute() : base("PropertyCategoryAppearance") { }
    }

    public class ActionPropertyCategoryAttribute : PropertyCategoryAttribute {
        public ActionPropertyCategoryAttribute() : base("PropertyCategoryAction") { }
    }

    /// <summary>
    /// Every attribute in this file derives from this class, so changing its resource source
    /// changes how all of them are localized.
    /// </summary>
    public class PropertyCategoryAttribute : LocalizedCategoryAttribute {
        /// <summary>
        /// The assembly-type constructor is chosen, so the ResourceManager is built from the
        /// assembly found through typeof(CategoryAttribute), not from this library's own resources.
        /// </summary>
        public PropertyCategoryAttribute(string resourceKey) : base(resourceKey, "System", typeof(CategoryAttribute)) { }
    }
}
