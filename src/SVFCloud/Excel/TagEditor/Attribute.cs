/*
 * Models one XML attribute of a tag-editor element: a kind chosen from a fixed enum plus an
 * arbitrary object value that is written out as name="value" text. The XML name for each kind
 * comes from a static Hashtable. The first construction fills it by passing every enum value
 * through the DisplayName extension, which reads a parallel string array. The nested IStringArray
 * classes hold the fixed choices that property-grid drop-downs offer for particular attributes.
 */
using System;
using System.Collections;

namespace SVFCloud.Excel.TagEditor
{
    static internal class _ScrgAttributeExt
    {
        /// <summary>
        /// Indexed by the enum's integer value, so the entries must keep the same order and count
        /// as _ScrgAttribute; for example paddingLeft has value 5 and maps to index 5,
        /// "paddingLeft".
        /// </summary>
        static string[] names =
        {
            "name",
            "reportKeyNo",
            "fit",
            "paddingTop",
            "paddingBottom",
            "paddingLeft",
            "paddingRight",
            "align",
            "resol",
            "symbol",
            "designMode",
            "narrowW",
            "addon",
            "wideW",
            "appendCD",
            "ec",
            "ver",
            "cellSz",
            "sizeExpand",
        };

        public static string DisplayName(this Attribute._ScrgAttribute attr)
        {
            // An enum value outside the array's range, such as one cast from an int of 19 or more,
            // throws IndexOutOfRangeException.
            return names[(int)attr];
        }
    }

    public class Attribute
    {
        private _ScrgAttribute m_AttrType;
        private object m_objValue;
        /// <summary>
        /// Shared by every instance: maps each _ScrgAttribute to its _AttrInfo, and is filled once
        /// by the first constructor call through Init.
        /// </summary>
        private static Hashtable m_mapAttrInfo;
        private static bool m_bInit;

        public _ScrgAttribute AttributeType
        {
            get { return m_AttrType; }
        }

        public object Value
        {
            get { return m_objValue; }
            set { m_objValue = value; }
        }

        public string Name
        {
            // Reads the XML name from the shared map rather than calling DisplayName, so it
            // depends on Init having run, which every constructor does.
            get { return ((_AttrInfo)m_mapAttrInfo[m_AttrType])._name; }
        }

        public Attribute(_ScrgAttribute type)
        {
            m_AttrType = type;
            m_objValue = null;

            Init();
        }

        public override string ToString()
        {
            // A null value, or one whose text is empty, yields an empty string, so the attribute
            // is left out of the opening tag altogether.
            if (m_objValue == null || m_objValue.ToString() == "")
            {
                return "";
            }
            else
            {
                // The value is written with XML escaping. For example, name=a"b produces the
                // text  name="a&quot;b".
                return " " + Name + "=\"" + System.Security.SecurityElement.Escape(m_objValue.ToString()) + "\"";
            }
        }

        private void Init()
        {
            if (m_bInit)
            {
                return;
            }

            // The flag guards the static map: later instances return at once, so the map is built
            // only once for the whole process.
            m_bInit = true;
            m_mapAttrInfo = new Hashtable();

            InitElementSpecific();
        }

        private void RegistAttrInfo(_ScrgAttribute type, String name)
        {
            _AttrInfo _info = new _AttrInfo();
            _info._type = type;
            _info._name = name;

            // Hashtable.Add throws on a duplicate key; InitElementSpecific passes each enum value
            // once, so every call adds a new key.
            m_mapAttrInfo.Add(_info._type, _info);
        }

        private void InitElementSpecific()
        {
            // Registers every enum member with its display name; the Name property and Element's
            // lookups by XML name rely on this covering all members.
            foreach (_ScrgAttribute _type in Enum.GetValues(typeof(_ScrgAttribute)))
            {
                RegistAttrInfo(_type, _type.DisplayName());
            }
        }

        private class _AttrInfo
        {
            public _ScrgAttribute _type;
            public String _name;
        }

        public enum _ScrgAttribute
        {
            name,
            reportKeyNo,
            fit,
            paddingTop,
            paddingBottom,
            paddingLeft,
            paddingRight,
            align,
            resol,
            symbol,
            designMode,
            narrowW,
            addon,
            wideW,
            appendCD,
            ec,
            ver,
            cellSz,
            sizeExpand,
        }

        /// <summary>
        /// These IStringArray classes supply the fixed choices that a property using
        /// StringListConverter of that class shows as an exclusive drop-down, as Barcode does for
        /// symbol and align.
        /// </summary>
        public class _ScrgReportKeyNo : IStringArray
        {
            static private string[] v = { "0", "1" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgFit : IStringArray
        {
            static private string[] v = { "FIXED_ASPECT_RATIO_FIT", "VARIABLE_ASPECT_RATIO_FIT", "SPECIFY_RESOLUTION" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgAlign : IStringArray
        {
            static private string[] v = { "TOP_LEFT", "TOP_CENTER", "TOP_RIGHT", "MIDDLE_LEFT", "MIDDLE_CENTER", "MIDDLE_RIGHT", "BOTTOM_LEFT", "BOTTOM_CENTER", "BOTTOM_RIGHT" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgSymbol : IStringArray
        {
            /// <summary>
            /// The leading empty choice lets a user clear the symbol; Attribute.ToString then
            /// leaves the empty value out of the tag.
            /// </summary>
            static private string[] v = { "", "CODABAR", "CODE39", "ITF", "EAN13", "EAN8", "QR_MODEL2" };
            public string[] Values { get { return v; } }
        }

        // barcode symbol for each barcode type.
        public class _ScrgSymbol_EAN8_13 : IStringArray
        {
            /// <summary>
            /// AddElement maps both EAN13 and EAN8 to the same element class, so this list offers
            /// both.
            /// </summary>
            static private string[] v = { "EAN13", "EAN8" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgSymbol_NW7 : IStringArray
        {
            static private string[] v = { "CODABAR" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgSymbol_Code39 : IStringArray
        {
            static private string[] v = { "CODE39" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgSymbol_ITF : IStringArray
        {
            static private string[] v = { "ITF" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgSymbol_QR : IStringArray
        {
            static private string[] v = { "QR_MODEL2" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgDesignMode : IStringArray
        {
            static private string[] v = { "AUTO", "SEMI_AUTO" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgAddOn : IStringArray
        {
            static private string[] v = { "NONE", "ADDON_2", "ADDON_5" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgAppendCD : IStringArray
        {
            /// <summary>
            /// Stored as text; Element.GetAttributeBooleanValue uses Boolean.TryParse, which
            /// ignores case, so these entries read back as false and true.
            /// </summary>
            static private string[] v = { "FALSE", "TRUE" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgEC : IStringArray
        {
            static private string[] v = { "L", "M", "Q", "H" };
            public string[] Values { get { return v; } }
        }

        public class _ScrgDesignModeQR : IStringArray
        {
            static private string[] v = { "AUTO", "SEMI_AUTO", "MANUAL" };
            public string[] Values { get { return v; } }
        }

        // その他
        public class _ScrgSizeExpand : IStringArray
        {
            static private string[] v = { "NONE", "EXPAND" };
            public string[] Values { get { return v; } }
        }
    }
}
