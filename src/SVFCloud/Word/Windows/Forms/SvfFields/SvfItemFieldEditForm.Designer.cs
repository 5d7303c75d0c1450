using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraveNix.Utilities.ComponentModel;
using DraveNix.Utilities.Windows.Forms;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Resources;

namespace SVFCloud.Word.Windows.Forms.SvfFields
{
	/// <summary>
	/// The layout shared by the field edit forms: one row per attribute (label and control), the
	/// name and value rows first, and OK/Cancel at the bottom. OK writes the rows into
	/// <see cref="Field"/>; a rejected name keeps the form open.
	/// </summary>
	partial class SvfItemFieldEditForm
	{
		/// <summary>
		/// 編集するフィールドを得るか、設定します。
		/// </summary>
		public SvfItemField Field { get; set; }

		/// <summary>
		/// 他のフィールドの名前を得るか、設定します。名前の重複の確認に使われます。
		/// </summary>
		public SvfItemFieldNameCollector NameCollection { get; set; }

		private System.ComponentModel.IContainer components = null;
		private TableLayoutPanel fieldPanel;
		private TextBox nameTextBox;
		private TextBox valueTextBox;
		private Button okButton;
		private Button cancelButton;

		public SvfItemFieldEditForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Reads the type's attributes from <see cref="Field"/> into the rows.
		/// </summary>
		protected virtual void LoadField()
		{
		}

		/// <summary>
		/// Writes the rows of the type's attributes into <see cref="Field"/>.
		/// </summary>
		protected virtual void SaveField()
		{
		}

		protected TextBox AddTextBox(string name, string label)
		{
			var textBox = new TextBox { Name = name, Dock = DockStyle.Fill, Width = 240 };
			AddRow(label, textBox);
			return textBox;
		}

		/// <summary>
		/// Each choice shows the message named prefix + value, or the value when there is none.
		/// </summary>
		protected ComboBox AddComboBox(string name, string label, IEnumerable<string> values, string resourcePrefix = null)
		{
			var comboBox = new ComboBox { Name = name, Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
			foreach (var value in values)
			{
				var text = resourcePrefix == null ? null : Messages.ResourceManager.GetString(resourcePrefix + value, Messages.Culture);
				comboBox.Items.Add(new LabelItem<string>(text ?? value, value));
			}
			AddRow(label, comboBox);
			return comboBox;
		}

		/// <summary>
		/// Adds the format row of a number or date field: one of the formats the attribute allows.
		/// </summary>
		protected void AddFormatRow(Model.Fields.Attributes.EnumAttribute attribute, Func<string> get, Action<string> set)
		{
			var formatComboBox = AddComboBox("formatComboBox", "Format", attribute.Values);
			Load += (sender, e) => SetValue(formatComboBox, get());
			AcceptClick += (sender, e) => { if (!e.Cancel) set(GetValue(formatComboBox)); };
		}

		protected static string GetValue(ComboBox comboBox)
		{
			return (comboBox.SelectedItem as LabelItem<string>)?.Value;
		}

		protected static void SetValue(ComboBox comboBox, string value)
		{
			comboBox.SelectedIndex = comboBox.Items.Cast<LabelItem<string>>().ToList().FindIndex(item => item.Equals(value));
		}

		private void AddRow(string label, Control control)
		{
			var row = fieldPanel.RowCount++;
			fieldPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			fieldPanel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
			fieldPanel.Controls.Add(control, 1, row);
		}

		private void This_Load(object sender, EventArgs e)
		{
			nameTextBox.Text = GetNameAttrValue();
			valueTextBox.Text = (Field as SvfValueItemField)?.Value;
			LoadField();
		}

		private void This_AcceptClick(object sender, ControlCancelEventArgs e)
		{
			try
			{
				SetNameAttrValue(nameTextBox);
			}
			catch (OperationCanceledException)
			{
				e.Cancel = true;
				return;
			}
			if (Field is SvfValueItemField valueField)
			{
				valueField.Value = valueTextBox.Text;
			}
			SaveField();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			fieldPanel = new TableLayoutPanel { Name = "fieldPanel", Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
			fieldPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			fieldPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			okButton = DialogLayout.CreateButton("okButton", "OK", DialogResult.OK);
			cancelButton = DialogLayout.CreateButton("cancelButton", "Cancel", DialogResult.Cancel);
			nameTextBox = AddTextBox("nameTextBox", "Name");
			valueTextBox = AddTextBox("valueTextBox", "Value");
			SuspendLayout();
			DialogLayout.Apply(this, fieldPanel, true, okButton, cancelButton);
			Name = "SvfItemFieldEditForm";
			AcceptClick += This_AcceptClick;
			Load += This_Load;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
