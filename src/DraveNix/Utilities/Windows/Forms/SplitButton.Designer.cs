using System.ComponentModel;
using SWF = System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// スプリットボタンコントロールを提供します。
    /// </summary>
    public class SplitButton : SWF.Button
    {
        SWF.ToolStripDropDown dropDown;

        private IContainer components = null;
        private SWF.Label separator;
        private SWF.PictureBox iconBox;
        private SWF.Panel separatorPanel;
        private SWF.Panel iconPanel;
        private SWF.Panel panel;

        /// <summary>
        /// ドロップダウンを取得または設定します。
        /// </summary>
        [ActionWinFormsCategory]
        [DefaultValue(null)]
        public SWF.ToolStripDropDown DropDown
        {
            get { return dropDown; }
            set
            {
                this.DettatchDropDown(this.dropDown);
                this.dropDown = value;
                this.AttatchDropDown(this.dropDown);
            }
        }

        [Browsable(false)]
        public new SWF.Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        public SplitButton()
        {
            InitializeComponent();

            this.Padding = this.GetClientPadding();

            foreach (var control in this.panel.GetAllControls(true))
            {
                control.MouseEnter += this.panel_MouseEnter;
                control.MouseLeave += this.panel_MouseLeave;
            }
            foreach (var control in this.iconPanel.GetAllControls(true))
            {
                control.Click += this.panel_Click;
            }
        }

        protected SWF.Padding GetClientPadding()
        {
            var v = this.DefaultPadding;
            v.Right += this.separatorPanel.Width + this.iconPanel.Width;
            return v;
        }

        protected void AttatchDropDown(SWF.ToolStripDropDown dropDown)
        {
            if (dropDown == null)
                return;

            dropDown.VisibleChanged += this.dropDown_VisibleChanged;
        }

        protected void DettatchDropDown(SWF.ToolStripDropDown dropDown)
        {
            if (dropDown == null)
                return;

            dropDown.VisibleChanged -= this.dropDown_VisibleChanged;
        }

        protected bool OpenDropDown()
        {
            var dropDown = this.DropDown;
            if (dropDown == null)
                return false;

            if (!this.Focused)
                this.Focus();

            dropDown.Show(this, new System.Drawing.Point(0, this.Height), SWF.ToolStripDropDownDirection.Default);
            return true;
        }

        protected void PaintDropDownButton(SWF.PaintEventArgs pevent, SWF.VisualStyles.PushButtonState state)
        {
            var graphics = pevent.Graphics;
            var graphicsState = graphics.Save();

            try
            {
                graphics.Clip = new System.Drawing.Region(this.panel.Bounds);
                SWF.ButtonRenderer.DrawButton(graphics, this.ClientRectangle, this.ShowFocusCues && this.Focused, state);
            }
            finally
            {
                graphics.Restore(graphicsState);
            }
        }

        protected override void OnPaint(SWF.PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            if (!this.Enabled)
                return;

            var dropDown = this.DropDown;
            if (dropDown != null && dropDown.Visible)
            {
                this.PaintDropDownButton(pevent, SWF.VisualStyles.PushButtonState.Pressed);
            }
            else
            {
                var p = this.panel.Parent.PointToClient(SWF.Control.MousePosition);
                if (this.panel.Bounds.Contains(p))
                    this.PaintDropDownButton(pevent, SWF.VisualStyles.PushButtonState.Hot);
            }
        }

        void this_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == SWF.Keys.Down)
                e.IsInputKey = true;
        }

        void this_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == SWF.Keys.Down)
            {
                if (this.OpenDropDown())
                    e.Handled = true;
            }
        }

        private void panel_Resize(object sender, System.EventArgs e)
        {
            this.Padding = this.GetClientPadding();
        }
        void panel_MouseEnter(object sender, System.EventArgs e)
        {
            this.Invalidate();
        }

        void panel_MouseLeave(object sender, System.EventArgs e)
        {
            this.Invalidate();
        }

        void panel_Click(object sender, System.EventArgs e)
        {
            this.OpenDropDown();
        }

        void dropDown_VisibleChanged(object sender, System.EventArgs e)
        {
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.separator = new System.Windows.Forms.Label();
            this.iconBox = new System.Windows.Forms.PictureBox();
            this.separatorPanel = new System.Windows.Forms.Panel();
            this.iconPanel = new System.Windows.Forms.Panel();
            this.panel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
            this.separatorPanel.SuspendLayout();
            this.iconPanel.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // separator
            // 
            this.separator.BackColor = System.Drawing.Color.Transparent;
            this.separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator.Dock = System.Windows.Forms.DockStyle.Right;
            this.separator.Location = new System.Drawing.Point(0, 3);
            this.separator.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.separator.MinimumSize = new System.Drawing.Size(2, 0);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(2, 17);
            this.separator.TabIndex = 0;
            // 
            // iconBox
            // 
            this.iconBox.BackColor = System.Drawing.Color.Transparent;
            this.iconBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.iconBox.Image = global::DraveNix.Utilities.Windows.Forms.Properties.Resources.ICON_ARROW_DOWN01;
            this.iconBox.Location = new System.Drawing.Point(3, 0);
            this.iconBox.Name = "iconBox";
            this.iconBox.Size = new System.Drawing.Size(16, 23);
            this.iconBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.iconBox.TabIndex = 0;
            this.iconBox.TabStop = false;
            // 
            // separatorPanel
            // 
            this.separatorPanel.AutoSize = true;
            this.separatorPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.separatorPanel.BackColor = System.Drawing.Color.Transparent;
            this.separatorPanel.Controls.Add(this.separator);
            this.separatorPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorPanel.Location = new System.Drawing.Point(0, 0);
            this.separatorPanel.Name = "separatorPanel";
            this.separatorPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.separatorPanel.Size = new System.Drawing.Size(2, 23);
            this.separatorPanel.TabIndex = 0;
            // 
            // iconPanel
            // 
            this.iconPanel.AutoSize = true;
            this.iconPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.iconPanel.BackColor = System.Drawing.Color.Transparent;
            this.iconPanel.Controls.Add(this.iconBox);
            this.iconPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.iconPanel.Location = new System.Drawing.Point(2, 0);
            this.iconPanel.Name = "iconPanel";
            this.iconPanel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.iconPanel.Size = new System.Drawing.Size(22, 23);
            this.iconPanel.TabIndex = 0;
            // 
            // panel
            // 
            this.panel.AutoSize = true;
            this.panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel.BackColor = System.Drawing.Color.Transparent;
            this.panel.Controls.Add(this.separatorPanel);
            this.panel.Controls.Add(this.iconPanel);
            this.panel.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel.Location = new System.Drawing.Point(51, 0);
            this.panel.Margin = new System.Windows.Forms.Padding(0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(24, 23);
            this.panel.TabIndex = 0;
            this.panel.Resize += new System.EventHandler(this.panel_Resize);
            // 
            // SplitButton
            // 
            this.Controls.Add(this.panel);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.this_KeyDown);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.this_PreviewKeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
            this.separatorPanel.ResumeLayout(false);
            this.iconPanel.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
