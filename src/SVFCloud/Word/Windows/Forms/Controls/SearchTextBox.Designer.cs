namespace SVFCloud.Word.Windows.Forms.Controls
{
    partial class SearchTextBox
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList iconList;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.iconList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // iconList
            // 
            this.iconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.iconList.ImageSize = new System.Drawing.Size(16, 16);
            this.iconList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // SearchTextBox
            // 
            this.IconAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.IconClick += new System.EventHandler(this.this_IconClick);
            this.TextChanged += new System.EventHandler(this.this_TextChanged);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
