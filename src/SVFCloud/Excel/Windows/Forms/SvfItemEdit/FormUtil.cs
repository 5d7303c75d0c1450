/*
 * Repairs attributes on an XML element for the item edit forms and strips attributes it does not
 * recognise. A named attribute is looked up in a fixed table that pairs each name with a validator
 * and a default string. If the attribute is missing or its validator reports any message, the
 * default is written over it. Validation for linkSheet and recordRows also receives a Spreadsheet,
 * and names absent from the table are left untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Models.Tag.Attribute;

namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    public static partial class FormUtil
    {
        /// <summary>
        /// Example: with no padding attribute, Exists is false, so the validator is never called
        /// and padding="10%" is written. An attribute name that is not in the table makes
        /// GetAttrUtil return null, and the element is left as it is.
        /// </summary>
        public static void ChangeInvalidValueToDefault(XElement el, string attrName, Spreadsheet ss = null)
        {
            var attrUtil = GetAttrUtil(attrName);

            if (attrUtil == null)
            {
                return;
            }

            // The || short-circuits, so validators only ever see attributes that are present; ss
            // is passed on as given, including null.
            if (!attrUtil.Exists(el) || !attrUtil.IsValid(el, ss))
            {
                attrUtil.SetDefaultValue(el);
            }
        }

        /// <summary>
        /// Repairs the attributes one at a time in array order, each through the single-attribute
        /// routine above.
        /// </summary>
        public static void ChangeInvalidValuesToDefault(
            XElement el, string[] attrNames, Spreadsheet ss = null)
        {
            foreach (var attrName in attrNames)
            {
                ChangeInvalidValueToDefault(el, attrName, ss);
            }
        }

        public static void RemoveUnknownAttributes(XElement element, string[] known, string[] anotherKnown = null)
        {
            // The filter is evaluated before removal, so every attribute whose local name is in
            // neither list is dropped in one call.
            element.Attributes()
                .Where(attr => !IsKnownAttribute(attr, known, anotherKnown))
                .Remove();
        }

        /// <summary>
        /// An attribute is kept if its local name, ignoring any namespace, appears in known or,
        /// when supplied, in anotherKnown; a null anotherKnown means only known is checked.
        /// </summary>
        private static bool IsKnownAttribute(XAttribute attr, string[] known, string[] anotherKnown)
        {
            if (anotherKnown != null)
            {
                return ValidationUtil.IsInRange(attr.Name.LocalName, known, false)
                    || ValidationUtil.IsInRange(attr.Name.LocalName, anotherKnown, false);
            }

            return ValidationUtil.IsInRange(attr.Name.LocalName, known, false);
        }

        /// <summary>
        /// Each entry sets exactly one validator: linkSheet and recordRows use the
        /// Spreadsheet-aware form, and all others use the element-only form. Defaults are written
        /// verbatim as attribute text, and several are the empty string.
        /// </summary>
        private static List<AttrUtil> attrUtils = new List<AttrUtil>
        {
            new AttrUtil
            {
                DoValidation = ExtendAttr.DoValidation,
                Name = "extend",
                DefaultValue = "true"
            },
            new AttrUtil
            {
                DoValidation = HorizontalAlignAttr.DoValidation,
                Name = "horizontalAlign",
                DefaultValue = "center"
            },
            new AttrUtil
            {
                DoValidationWithSpreadsheet = LinkSheetAttr.DoValidation,
                Name = "linkSheet",
                DefaultValue = ""
            },
            new AttrUtil
            {
                DoValidation = NameAttr.DoValidation,
                Name = "name",
                DefaultValue = ""
            },
            new AttrUtil
            {
                DoValidation = OnOverflowAttr.DoValidation,
                Name = "onOverflow",
                DefaultValue = "error"
            },
            new AttrUtil
            {
                DoValidation = PaddingAttr.DoValidation,
                Name = "padding",
                DefaultValue = "10%"
            },
            new AttrUtil
            {
                DoValidation = QrErrorCorrectionLevelAttr.DoValidation,
                Name = "qrErrorCorrectionLevel",
                DefaultValue = "h"
            },
            new AttrUtil
            {
                DoValidation = QrVersionAttr.DoValidation,
                Name = "qrVersion",
                DefaultValue = "0"
            },
            new AttrUtil
            {
                DoValidationWithSpreadsheet = RecordRowsAttr.DoValidation,
                Name = "recordRows",
                DefaultValue = "1"
            },
            new AttrUtil
            {
                DoValidation = SortKeyAttr.DoValidation,
                Name = "sortKey",
                DefaultValue = "0"
            },
            new AttrUtil
            {
                DoValidation = SortOrderAttr.DoValidation,
                Name = "sortOrder",
                DefaultValue = "ascending"
            },
            new AttrUtil
            {
                DoValidation = StretchAttr.DoValidation,
                Name = "stretch",
                DefaultValue = "uniform"
            },
            new AttrUtil
            {
                DoValidation = SymbolAttr.DoValidation,
                Name = "symbol",
                DefaultValue = "ean8"
            },
            new AttrUtil
            {
                DoValidation = ValueAttr.DoValidation,
                Name = "value",
                DefaultValue = ""
            },
            new AttrUtil
            {
                DoValidation = VerticalAlignAttr.DoValidation,
                Name = "verticalAlign",
                DefaultValue = "middle"
            }
        };

        private static AttrUtil GetAttrUtil(string attrName)
        {
            // Matching is exact and case-sensitive; List.Find returns the first match, or null
            // when no entry has that name.
            return attrUtils.Find((attrOption) => attrOption.Name == attrName);
        }

        private partial class AttrUtil
        {
            public Func<XElement, List<string>> DoValidation { get; set; }

            public Func<XElement, Spreadsheet, List<string>> DoValidationWithSpreadsheet { get; set; }

            public string Name { get; set; }

            public string DefaultValue { get; set; }

            public bool Exists(XElement el)
            {
                return el.Attribute(Name) != null;
            }

            public bool IsValid(XElement el)
            {
                // A validator returns a list of messages, and an empty list means the value is
                // accepted.
                return this.DoValidation(el).Count == 0;
            }

            public bool IsValid(XElement el, Spreadsheet ss)
            {
                // The Spreadsheet-aware validator takes precedence when present; otherwise ss is
                // ignored and the element-only check is used.
                if (this.DoValidationWithSpreadsheet != null)
                {
                    return this.DoValidationWithSpreadsheet(el, ss).Count == 0;
                }
                else
                {
                    return IsValid(el);
                }
            }

            public void SetDefaultValue(XElement el)
            {
                // Creates the attribute if absent or replaces its value; an empty default yields
                // an empty attribute, not a removed one.
                el.SetAttributeValue(Name, DefaultValue);
            }
        }
    }
}
