using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Models.Tag.Attribute;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    /// <summary>
    /// Edit form laid out in code: one row per attribute of the element, filled on Load and
    /// written back on OK. A name that fails <see cref="NameAttr.DoValidation"/> keeps the form
    /// open with the error shown beside the name box.
    /// </summary>
    public class SvfAttributeEditForm : SvfItemEditForm
    {
        private readonly TableLayoutPanel grid = FormLayout.CreateGrid();
        private readonly ErrorProvider errorProvider = new ErrorProvider();
        private readonly Dictionary<string, Control> editors = new Dictionary<string, Control>();
        private readonly Dictionary<string, string> units = new Dictionary<string, string>();
        private TextBox nameTextBox;

        public SvfAttributeEditForm()
        {
            FormLayout.Arrange(this, grid, FormLayout.CreateButton("OK", DialogResult.OK), FormLayout.CreateButton("Cancel", DialogResult.Cancel));
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            Disposed += (sender, e) => errorProvider.Dispose();
            Load += This_Load;
            AcceptClick += This_AcceptClick;
        }

        protected TextBox AddNameRow()
        {
            nameTextBox = AddRow(NameAttr.Name, "Name", new TextBox());
            return nameTextBox;
        }

        protected ComboBox AddComboRow(string attrName, string label, string[] values, string resourcePrefix)
        {
            var comboBox = AddRow(attrName, label, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Label", ValueMember = "Value" });
            comboBox.DataSource = CreateComboBoxDataSource(values, resourcePrefix);
            return comboBox;
        }

        protected NumericUpDown AddNumberRow(string attrName, string label, int minimum, int maximum, string unit = "")
        {
            units[attrName] = unit;
            return AddRow(attrName, string.IsNullOrEmpty(unit) ? label : $"{label} ({unit})", new NumericUpDown { Minimum = minimum, Maximum = maximum });
        }

        private T AddRow<T>(string attrName, string label, T control) where T : Control
        {
            editors[attrName] = control;
            return FormLayout.AddRow(grid, label, control);
        }

        /// <summary>
        /// Brings the element into shape before it is shown: unknown attributes are dropped and
        /// missing or invalid ones get their defaults.
        /// </summary>
        protected virtual void NormalizeElement()
        {
        }

        /// <summary>
        /// Called after the edited values are in the element, before the name check.
        /// </summary>
        protected virtual void AfterStore()
        {
        }

        protected string GetEditorValue(string attrName)
        {
            switch (editors[attrName])
            {
                case ComboBox comboBox:
                    return (string)comboBox.SelectedValue;
                case NumericUpDown numeric:
                    return ((int)numeric.Value).ToString(CultureInfo.InvariantCulture) + units[attrName];
                default:
                    return editors[attrName].Text;
            }
        }

        private void SetEditorValue(string attrName, string value)
        {
            switch (editors[attrName])
            {
                case ComboBox comboBox:
                    comboBox.SelectedValue = value ?? "";
                    break;
                case NumericUpDown numeric:
                    // Values out of the box's range are clamped, the same value the check would
                    // have replaced with its default.
                    if (decimal.TryParse(ValidationUtil.RemovePercentUnit(value ?? ""), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var number))
                    {
                        numeric.Value = Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, number));
                    }
                    break;
                default:
                    editors[attrName].Text = value;
                    break;
            }
        }

        private void This_Load(object sender, EventArgs e)
        {
            NormalizeElement();
            foreach (var attrName in editors.Keys)
            {
                SetEditorValue(attrName, Element.Attribute(attrName)?.Value);
            }
        }

        private void This_AcceptClick(object sender, ControlCancelEventArgs e)
        {
            foreach (var attrName in editors.Keys.Where(name => editors[name].Enabled))
            {
                Element.SetAttributeValue(attrName, GetEditorValue(attrName));
            }
            AfterStore();

            if (nameTextBox != null)
            {
                var errors = NameAttr.DoValidation(Element);
                errorProvider.SetError(nameTextBox, string.Join(Environment.NewLine, errors));
                if (errors.Any())
                {
                    e.Cancel = true;
                    nameTextBox.Focus();
                    nameTextBox.SelectAll();
                }
            }
        }
    }
}
