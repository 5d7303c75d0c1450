namespace SVFCloud.Word.Windows.Forms
{
    partial class FieldSelectionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldSelectionForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.sobjectTreeView = new System.Windows.Forms.TreeView();
            this.sobjectTreeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel4 = new System.Windows.Forms.TableLayoutPanel();
            this.sobjectLabel = new System.Windows.Forms.Label();
            this.dummyTextBox = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.fieldGridPanel = new SVFCloud.Word.Windows.Forms.Fields.FieldGridPanel();
            this.panel3 = new System.Windows.Forms.TableLayoutPanel();
            this.fieldLabel = new System.Windows.Forms.Label();
            this.fieldFilterText = new SVFCloud.Word.Windows.Forms.Controls.SearchTextBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldGridPanel)).BeginInit();
            this.panel3.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.sobjectTreeView);
            this.panel1.Controls.Add(this.panel4);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // sobjectTreeView
            // 
            resources.ApplyResources(this.sobjectTreeView, "sobjectTreeView");
            this.sobjectTreeView.HideSelection = false;
            this.sobjectTreeView.ImageList = this.sobjectTreeViewImageList;
            this.sobjectTreeView.Name = "sobjectTreeView";
            this.sobjectTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.sobjectTreeView_BeforeExpand);
            this.sobjectTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.sobjectTreeView_BeforeSelect);
            this.sobjectTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.sobjectTreeView_AfterSelect);
            // 
            // sobjectTreeViewImageList
            // 
            this.sobjectTreeViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.sobjectTreeViewImageList, "sobjectTreeViewImageList");
            this.sobjectTreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.sobjectLabel, 0, 0);
            this.panel4.Controls.Add(this.dummyTextBox, 1, 0);
            this.panel4.Name = "panel4";
            // 
            // sobjectLabel
            // 
            resources.ApplyResources(this.sobjectLabel, "sobjectLabel");
            this.sobjectLabel.Name = "sobjectLabel";
            // 
            // dummyTextBox
            // 
            resources.ApplyResources(this.dummyTextBox, "dummyTextBox");
            this.dummyTextBox.Name = "dummyTextBox";
            this.dummyTextBox.ReadOnly = true;
            this.dummyTextBox.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.fieldGridPanel);
            this.panel2.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // fieldGridPanel
            // 
            this.fieldGridPanel.Columns = new SVFCloud.Word.Windows.Forms.Fields.FieldGridPanel.ColumnType[] {
                SVFCloud.Word.Windows.Forms.Fields.FieldGridPanel.ColumnType.Check,
                SVFCloud.Word.Windows.Forms.Fields.FieldGridPanel.ColumnType.Label,
                SVFCloud.Word.Windows.Forms.Fields.FieldGridPanel.ColumnType.Name,
                SVFCloud.Word.Windows.Forms.Fields.FieldGridPanel.ColumnType.DataType};
            resources.ApplyResources(this.fieldGridPanel, "fieldGridPanel");
            this.fieldGridPanel.ItemMoveSupport = false;
            this.fieldGridPanel.Name = "fieldGridPanel";
            this.fieldGridPanel.CheckedChanged += new System.EventHandler(this.fieldGridPanel_CheckedChanged);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.fieldLabel, 0, 0);
            this.panel3.Controls.Add(this.fieldFilterText, 1, 0);
            this.panel3.Name = "panel3";
            // 
            // fieldLabel
            // 
            resources.ApplyResources(this.fieldLabel, "fieldLabel");
            this.fieldLabel.Name = "fieldLabel";
            // 
            // fieldFilterText
            // 
            resources.ApplyResources(this.fieldFilterText, "fieldFilterText");
            this.fieldFilterText.Name = "fieldFilterText";
            this.fieldFilterText.TextChanged += new System.EventHandler(this.fieldFilterText_TextChanged);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.Name = "mainPanel";
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.okButton);
            this.buttonsPanel.Controls.Add(this.cancelButton);
            resources.ApplyResources(this.buttonsPanel, "buttonsPanel");
            this.buttonsPanel.Name = "buttonsPanel";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // FieldSelectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "FieldSelectionForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Shown += new System.EventHandler(this.this_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldGridPanel)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.buttonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Panel buttonsPanel;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView sobjectTreeView;
        private SVFCloud.Word.Windows.Forms.Fields.FieldGridPanel fieldGridPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label sobjectLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label fieldLabel;
        private System.Windows.Forms.TableLayoutPanel panel3;
        private System.Windows.Forms.TableLayoutPanel panel4;
        private System.Windows.Forms.ImageList sobjectTreeViewImageList;
        private SVFCloud.Word.Windows.Forms.Controls.SearchTextBox fieldFilterText;
        private System.Windows.Forms.TextBox dummyTextBox;
    }
}
