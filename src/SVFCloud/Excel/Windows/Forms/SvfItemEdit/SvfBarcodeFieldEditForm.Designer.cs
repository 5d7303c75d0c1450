namespace SVFCloud.Excel.Windows.Forms.SvfItemEdit
{
    partial class SvfBarcodeFieldEditForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvfBarcodeFieldEditForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.symbolLabel = new System.Windows.Forms.Label();
            this.symbolComboBox = new System.Windows.Forms.ComboBox();
            this.paddingLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.paddingNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.paddingUnitLabel = new System.Windows.Forms.Label();
            this.verticalAlignLabel = new System.Windows.Forms.Label();
            this.verticalAlignComboBox = new System.Windows.Forms.ComboBox();
            this.horizontalAlignLabel = new System.Windows.Forms.Label();
            this.horizontalAlignComboBox = new System.Windows.Forms.ComboBox();
            this.qrErrorCorrectionLevelLabel = new System.Windows.Forms.Label();
            this.qrErrorCorrectionLevelComboBox = new System.Windows.Forms.ComboBox();
            this.qrVersionLabel = new System.Windows.Forms.Label();
            this.qrVersionComboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.paddingNumericUpDown)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.nameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.symbolLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.symbolComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.paddingLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.verticalAlignLabel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.verticalAlignComboBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.horizontalAlignLabel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.horizontalAlignComboBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.qrErrorCorrectionLevelLabel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.qrErrorCorrectionLevelComboBox, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.qrVersionLabel, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.qrVersionComboBox, 1, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // nameLabel
            // 
            resources.ApplyResources(this.nameLabel, "nameLabel");
            this.nameLabel.Name = "nameLabel";
            // 
            // nameTextBox
            // 
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            // 
            // symbolLabel
            // 
            resources.ApplyResources(this.symbolLabel, "symbolLabel");
            this.symbolLabel.Name = "symbolLabel";
            // 
            // symbolComboBox
            // 
            resources.ApplyResources(this.symbolComboBox, "symbolComboBox");
            this.symbolComboBox.DisplayMember = "Label";
            this.symbolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.symbolComboBox.FormattingEnabled = true;
            this.symbolComboBox.Name = "symbolComboBox";
            this.symbolComboBox.ValueMember = "Value";
            this.symbolComboBox.SelectedValueChanged += new System.EventHandler(this.SymbolComboBox_SelectedValueChanged);
            // 
            // paddingLabel
            // 
            resources.ApplyResources(this.paddingLabel, "paddingLabel");
            this.paddingLabel.Name = "paddingLabel";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.paddingNumericUpDown, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.paddingUnitLabel, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // paddingNumericUpDown
            // 
            resources.ApplyResources(this.paddingNumericUpDown, "paddingNumericUpDown");
            this.paddingNumericUpDown.Maximum = new decimal(new int[] {
            49,
            0,
            0,
            0});
            this.paddingNumericUpDown.Name = "paddingNumericUpDown";
            // 
            // paddingUnitLabel
            // 
            resources.ApplyResources(this.paddingUnitLabel, "paddingUnitLabel");
            this.paddingUnitLabel.Name = "paddingUnitLabel";
            // 
            // verticalAlignLabel
            // 
            resources.ApplyResources(this.verticalAlignLabel, "verticalAlignLabel");
            this.verticalAlignLabel.Name = "verticalAlignLabel";
            // 
            // verticalAlignComboBox
            // 
            resources.ApplyResources(this.verticalAlignComboBox, "verticalAlignComboBox");
            this.verticalAlignComboBox.DisplayMember = "Label";
            this.verticalAlignComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.verticalAlignComboBox.FormattingEnabled = true;
            this.verticalAlignComboBox.Name = "verticalAlignComboBox";
            this.verticalAlignComboBox.ValueMember = "Value";
            // 
            // horizontalAlignLabel
            // 
            resources.ApplyResources(this.horizontalAlignLabel, "horizontalAlignLabel");
            this.horizontalAlignLabel.Name = "horizontalAlignLabel";
            // 
            // horizontalAlignComboBox
            // 
            resources.ApplyResources(this.horizontalAlignComboBox, "horizontalAlignComboBox");
            this.horizontalAlignComboBox.DisplayMember = "Label";
            this.horizontalAlignComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.horizontalAlignComboBox.FormattingEnabled = true;
            this.horizontalAlignComboBox.Name = "horizontalAlignComboBox";
            this.horizontalAlignComboBox.ValueMember = "Value";
            // 
            // qrErrorCorrectionLevelLabel
            // 
            resources.ApplyResources(this.qrErrorCorrectionLevelLabel, "qrErrorCorrectionLevelLabel");
            this.qrErrorCorrectionLevelLabel.Name = "qrErrorCorrectionLevelLabel";
            // 
            // qrErrorCorrectionLevelComboBox
            // 
            resources.ApplyResources(this.qrErrorCorrectionLevelComboBox, "qrErrorCorrectionLevelComboBox");
            this.qrErrorCorrectionLevelComboBox.DisplayMember = "Label";
            this.qrErrorCorrectionLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qrErrorCorrectionLevelComboBox.FormattingEnabled = true;
            this.qrErrorCorrectionLevelComboBox.Name = "qrErrorCorrectionLevelComboBox";
            this.qrErrorCorrectionLevelComboBox.ValueMember = "Value";
            // 
            // qrVersionLabel
            // 
            resources.ApplyResources(this.qrVersionLabel, "qrVersionLabel");
            this.qrVersionLabel.Name = "qrVersionLabel";
            // 
            // qrVersionComboBox
            // 
            resources.ApplyResources(this.qrVersionComboBox, "qrVersionComboBox");
            this.qrVersionComboBox.DisplayMember = "Label";
            this.qrVersionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qrVersionComboBox.FormattingEnabled = true;
            this.qrVersionComboBox.Name = "qrVersionComboBox";
            this.qrVersionComboBox.ValueMember = "Value";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.okButton, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.cancelButton, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // SvfBarcodeFieldEditForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SvfBarcodeFieldEditForm";
            this.ShowInTaskbar = false;
            this.AcceptClick += new System.EventHandler<DraveNix.Utilities.Windows.Forms.ControlCancelEventArgs>(this.This_AcceptClick);
            this.Load += new System.EventHandler(this.This_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.paddingNumericUpDown)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label verticalAlignLabel;
        private System.Windows.Forms.ComboBox horizontalAlignComboBox;
        private System.Windows.Forms.Label horizontalAlignLabel;
        private System.Windows.Forms.Label paddingLabel;
        private System.Windows.Forms.Label symbolLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.ComboBox verticalAlignComboBox;
        private System.Windows.Forms.ComboBox symbolComboBox;
        private System.Windows.Forms.Label qrVersionLabel;
        private System.Windows.Forms.ComboBox qrErrorCorrectionLevelComboBox;
        private System.Windows.Forms.Label qrErrorCorrectionLevelLabel;
        private System.Windows.Forms.ComboBox qrVersionComboBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.NumericUpDown paddingNumericUpDown;
        private System.Windows.Forms.Label paddingUnitLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    }
}
