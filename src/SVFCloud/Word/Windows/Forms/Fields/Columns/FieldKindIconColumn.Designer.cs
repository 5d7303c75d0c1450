namespace SVFCloud.Word.Windows.Forms.Fields.Columns
{
    partial class FieldKindIconColumn
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FieldKindIconColumn
            // 
            this.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DataPropertyName = "Hints";
            this.MinimumWidth = 30;
            this.ReadOnly = true;
            this.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        }

        #endregion
    }
}
