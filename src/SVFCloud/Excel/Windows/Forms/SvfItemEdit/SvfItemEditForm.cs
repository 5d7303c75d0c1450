/*
 * Base form for editing one SVF item held as an XML element, with helpers to read and write its
 * name attribute and to build combo box items. Item labels are localised from the Messages
 * resources.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DraveNix.Utilities.ComponentModel;

namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    public class SvfItemEditForm : FaviconForm
    {
        public XElement Element { get; set; }

        /// <summary>
        /// Requires Element to already carry a name attribute.
        /// </summary>
        protected string GetNameAttrValue()
        {
            return Element.Attribute("name").Value;
        }

        protected void SetNameAttrValue(string value)
        {
            Element.Attribute("name").Value = value;
        }

        protected List<LabelItem<string>> CreateComboBoxDataSource(string[] values, string resourcePrefix)
        {
            // Label key is resourcePrefix plus value, falling back to the raw value; e.g. prefix
            // "ALIGN_" and "left" looks up ALIGN_left. An empty or null value uses ALIGN_EMPTY,
            // falling back to "".
            return values.Select(v => new LabelItem<string>
            {
                Label = string.IsNullOrEmpty(v) ? GetString($"{resourcePrefix}EMPTY", "") : GetString($"{resourcePrefix}{v}", v),
                Value = v
            }).ToList();
        }

        private string GetString(string key, string defaultValue)
        {
            return Resources.Messages.ResourceManager.GetString(key, Resources.Messages.Culture) ?? defaultValue;
        }
    }
}
