namespace SVFCloud.Word.Windows.Forms.Fields.Columns
{
    partial class FieldCheckColumn
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem selectedItemsCheckMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectedItemsUncheckMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem allItemsCheckMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allItemsUncheckMenuItem;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldCheckColumn));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectedItemsCheckMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectedItemsUncheckMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.allItemsCheckMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allItemsUncheckMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectedItemsCheckMenuItem,
            this.selectedItemsUncheckMenuItem,
            this.toolStripSeparator1,
            this.allItemsCheckMenuItem,
            this.allItemsUncheckMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            // 
            // selectedItemsCheckMenuItem
            // 
            resources.ApplyResources(this.selectedItemsCheckMenuItem, "selectedItemsCheckMenuItem");
            this.selectedItemsCheckMenuItem.Name = "selectedItemsCheckMenuItem";
            // 
            // selectedItemsUncheckMenuItem
            // 
            resources.ApplyResources(this.selectedItemsUncheckMenuItem, "selectedItemsUncheckMenuItem");
            this.selectedItemsUncheckMenuItem.Name = "selectedItemsUncheckMenuItem";
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // allItemsCheckMenuItem
            // 
            resources.ApplyResources(this.allItemsCheckMenuItem, "allItemsCheckMenuItem");
            this.allItemsCheckMenuItem.Name = "allItemsCheckMenuItem";
            // 
            // allItemsUncheckMenuItem
            // 
            resources.ApplyResources(this.allItemsUncheckMenuItem, "allItemsUncheckMenuItem");
            this.allItemsUncheckMenuItem.Name = "allItemsUncheckMenuItem";
            // 
            // FieldCheckColumn
            // 
            this.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DataPropertyName = "Checked";
            resources.ApplyResources(this, "$this");
            this.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SyncEditing = true;
            this.contextMenuStrip.ResumeLayout(false);
        }

        #endregion
    }
}
