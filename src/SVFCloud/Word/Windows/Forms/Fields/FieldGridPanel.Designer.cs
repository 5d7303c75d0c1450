using DraveNix.Utilities.Windows.Forms;
using SVFCloud.Word.Windows.Forms.Fields.Columns;


namespace SVFCloud.Word.Windows.Forms.Fields {

	partial class FieldGridPanel {
		/// <summary> 
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナーで生成されたコード

		/// <summary> 
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldGridPanel));
			System.Windows.Forms.DataGridViewCellStyle fieldGridViewColumnHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle kindColumnCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.moveButtonPanel = new System.Windows.Forms.TableLayoutPanel();
			this.moveButtonInnerPanel = new System.Windows.Forms.TableLayoutPanel();
			this.moveFirstButton = new System.Windows.Forms.Button();
			this.moveUpRepeat = new DraveNix.Utilities.Windows.Forms.RepeatButton();
			this.moveDownRepeat = new DraveNix.Utilities.Windows.Forms.RepeatButton();
			this.moveLastButton = new System.Windows.Forms.Button();
			this.fieldGridView = new DraveNix.Utilities.Windows.Forms.DataGridView2();
			this.checkColumn = new SVFCloud.Word.Windows.Forms.Fields.Columns.FieldCheckColumn(this.components);
			this.kindColumn = new SVFCloud.Word.Windows.Forms.Fields.Columns.FieldKindIconColumn(this.components);
			this.labelColumn = new SVFCloud.Word.Windows.Forms.Fields.Columns.FieldGridTextBoxColumn(this.components);
			this.nameColumn = new SVFCloud.Word.Windows.Forms.Fields.Columns.FieldGridTextBoxColumn(this.components);
			this.pathLabelColumn = new SVFCloud.Word.Windows.Forms.Fields.Columns.FieldGridTextBoxColumn(this.components);
			this.pathColumn = new SVFCloud.Word.Windows.Forms.Fields.Columns.FieldGridTextBoxColumn(this.components);
			this.dataTypeColumn = new SVFCloud.Word.Windows.Forms.Fields.Columns.FieldGridTextBoxColumn(this.components);
			this.listedColumn = new SVFCloud.Word.Windows.Forms.Fields.Columns.FieldGridCheckBoxColumn(this.components);
			this.fillColumn = new DraveNix.Utilities.Windows.Forms.DataGridViewFillColumn();
			this.fieldGridViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.unselectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.switchSelectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fieldGridViewMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.moveButtonPanel.SuspendLayout();
			this.moveButtonInnerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fieldGridView)).BeginInit();
			this.fieldGridViewContextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// moveButtonPanel
			// 
			resources.ApplyResources(this.moveButtonPanel, "moveButtonPanel");
			this.moveButtonPanel.Controls.Add(this.moveButtonInnerPanel, 0, 0);
			this.moveButtonPanel.Name = "moveButtonPanel";
			// 
			// moveButtonInnerPanel
			// 
			resources.ApplyResources(this.moveButtonInnerPanel, "moveButtonInnerPanel");
			this.moveButtonInnerPanel.Controls.Add(this.moveFirstButton);
			this.moveButtonInnerPanel.Controls.Add(this.moveUpRepeat);
			this.moveButtonInnerPanel.Controls.Add(this.moveDownRepeat);
			this.moveButtonInnerPanel.Controls.Add(this.moveLastButton);
			this.moveButtonInnerPanel.Name = "moveButtonInnerPanel";
			// 
			// moveFirstButton
			// 
			this.moveFirstButton.Image = global::SVFCloud.Word.Properties.Resources.ICON_ARROW_UP03;
			resources.ApplyResources(this.moveFirstButton, "moveFirstButton");
			this.moveFirstButton.Name = "moveFirstButton";
			this.toolTip.SetToolTip(this.moveFirstButton, resources.GetString("moveFirstButton.ToolTip"));
			this.moveFirstButton.Click += new System.EventHandler(this.moveTopButton_Click);
			// 
			// moveUpRepeat
			// 
			this.moveUpRepeat.Delay = 500;
			this.moveUpRepeat.DownClick = true;
			this.moveUpRepeat.Image = global::SVFCloud.Word.Properties.Resources.ICON_ARROW_UP02;
			this.moveUpRepeat.Interval = 33;
			resources.ApplyResources(this.moveUpRepeat, "moveUpRepeat");
			this.moveUpRepeat.Name = "moveUpRepeat";
			this.toolTip.SetToolTip(this.moveUpRepeat, resources.GetString("moveUpRepeat.ToolTip"));
			this.moveUpRepeat.UseVisualStyleBackColor = true;
			this.moveUpRepeat.Click += new System.EventHandler(this.moveUpButton_Click);
			// 
			// moveDownRepeat
			// 
			this.moveDownRepeat.Delay = 500;
			this.moveDownRepeat.DownClick = true;
			this.moveDownRepeat.Image = global::SVFCloud.Word.Properties.Resources.ICON_ARROW_DOWN02;
			this.moveDownRepeat.Interval = 33;
			resources.ApplyResources(this.moveDownRepeat, "moveDownRepeat");
			this.moveDownRepeat.Name = "moveDownRepeat";
			this.toolTip.SetToolTip(this.moveDownRepeat, resources.GetString("moveDownRepeat.ToolTip"));
			this.moveDownRepeat.UseVisualStyleBackColor = true;
			this.moveDownRepeat.Click += new System.EventHandler(this.moveDownButton_Click);
			// 
			// moveLastButton
			// 
			this.moveLastButton.Image = global::SVFCloud.Word.Properties.Resources.ICON_ARROW_DOWN03;
			resources.ApplyResources(this.moveLastButton, "moveLastButton");
			this.moveLastButton.Name = "moveLastButton";
			this.toolTip.SetToolTip(this.moveLastButton, resources.GetString("moveLastButton.ToolTip"));
			this.moveLastButton.Click += new System.EventHandler(this.moveBottomButton_Click);
			// 
			// fieldGridView
			// 
			this.fieldGridView.AllowUserToAddRows = false;
			this.fieldGridView.AllowUserToDeleteRows = false;
			this.fieldGridView.AllowUserToResizeColumns = false;
			this.fieldGridView.AllowUserToResizeRows = false;
			this.fieldGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			this.fieldGridView.BackgroundColor = System.Drawing.SystemColors.Window;
			this.fieldGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			fieldGridViewColumnHeaderCellStyle.Font = new System.Drawing.Font("Meiryo UI", 9F);
			fieldGridViewColumnHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.fieldGridView.ColumnHeadersDefaultCellStyle = fieldGridViewColumnHeaderCellStyle;
			this.fieldGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.fieldGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.checkColumn,
			this.kindColumn,
			this.labelColumn,
			this.nameColumn,
			this.pathLabelColumn,
			this.pathColumn,
			this.dataTypeColumn,
			this.listedColumn,
			this.fillColumn});
			this.fieldGridView.ContextMenuStrip = this.fieldGridViewContextMenuStrip;
			resources.ApplyResources(this.fieldGridView, "fieldGridView");
			this.fieldGridView.GridColor = System.Drawing.SystemColors.Control;
			this.fieldGridView.Name = "fieldGridView";
			this.fieldGridView.RowHeadersVisible = false;
			this.fieldGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.fieldGridView.StandardTab = true;
			this.fieldGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.fieldGridView_CellPainting);
			this.fieldGridView.SelectionChanged += new System.EventHandler(this.fieldGridView_SelectionChanged);
			this.fieldGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.fieldGridView_KeyUp);
			// 
			// checkColumn
			// 
			this.checkColumn.Name = "checkColumn";
			resources.ApplyResources(this.checkColumn, "checkColumn");
			this.checkColumn.CheckChanged += new System.ComponentModel.ListChangedEventHandler(this.checkColumn_CheckChanged);
			// 
			// kindColumn
			// 
			kindColumnCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			kindColumnCellStyle.NullValue = null;
			this.kindColumn.DefaultCellStyle = kindColumnCellStyle;
			resources.ApplyResources(this.kindColumn, "kindColumn");
			this.kindColumn.Name = "kindColumn";
			// 
			// labelColumn
			// 
			this.labelColumn.DataPropertyName = "Label";
			resources.ApplyResources(this.labelColumn, "labelColumn");
			this.labelColumn.Name = "labelColumn";
			this.labelColumn.ReadOnly = true;
			this.labelColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// nameColumn
			// 
			this.nameColumn.DataPropertyName = "Name";
			resources.ApplyResources(this.nameColumn, "nameColumn");
			this.nameColumn.Name = "nameColumn";
			this.nameColumn.ReadOnly = true;
			this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// pathLabelColumn
			// 
			this.pathLabelColumn.DataPropertyName = "PathLabel";
			resources.ApplyResources(this.pathLabelColumn, "pathLabelColumn");
			this.pathLabelColumn.Name = "pathLabelColumn";
			this.pathLabelColumn.ReadOnly = true;
			this.pathLabelColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// pathColumn
			// 
			this.pathColumn.DataPropertyName = "Path";
			resources.ApplyResources(this.pathColumn, "pathColumn");
			this.pathColumn.Name = "pathColumn";
			this.pathColumn.ReadOnly = true;
			this.pathColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataTypeColumn
			// 
			this.dataTypeColumn.DataPropertyName = "DataType";
			resources.ApplyResources(this.dataTypeColumn, "dataTypeColumn");
			this.dataTypeColumn.Name = "dataTypeColumn";
			this.dataTypeColumn.ReadOnly = true;
			this.dataTypeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// listedColumn
			// 
			this.listedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			resources.ApplyResources(this.listedColumn, "listedColumn");
			this.listedColumn.Name = "listedColumn";
			this.listedColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// fillColumn
			// 
			this.fillColumn.Name = "fillColumn";
			// 
			// fieldGridViewContextMenuStrip
			// 
			this.fieldGridViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.selectAllMenuItem,
			this.unselectAllMenuItem,
			this.switchSelectMenuItem,
			this.fieldGridViewMenuSeparator});
			this.fieldGridViewContextMenuStrip.Name = "fieldGridViewContextMenuStrip";
			resources.ApplyResources(this.fieldGridViewContextMenuStrip, "fieldGridViewContextMenuStrip");
			this.fieldGridViewContextMenuStrip.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.fieldGridViewContextMenuStrip_Closed);
			this.fieldGridViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.fieldGridViewContextMenuStrip_Opening);
			this.fieldGridViewContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.fieldGridViewContextMenuStrip_ItemClicked);
			// 
			// selectAllMenuItem
			// 
			this.selectAllMenuItem.Name = "selectAllMenuItem";
			resources.ApplyResources(this.selectAllMenuItem, "selectAllMenuItem");
			// 
			// unselectAllMenuItem
			// 
			this.unselectAllMenuItem.Name = "unselectAllMenuItem";
			resources.ApplyResources(this.unselectAllMenuItem, "unselectAllMenuItem");
			// 
			// switchSelectMenuItem
			// 
			this.switchSelectMenuItem.Name = "switchSelectMenuItem";
			resources.ApplyResources(this.switchSelectMenuItem, "switchSelectMenuItem");
			// 
			// fieldGridViewMenuSeparator
			// 
			this.fieldGridViewMenuSeparator.Name = "fieldGridViewMenuSeparator";
			resources.ApplyResources(this.fieldGridViewMenuSeparator, "fieldGridViewMenuSeparator");
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.fieldGridView);
			this.Controls.Add(this.moveButtonPanel);
			this.Name = "FieldGridPanel";
			this.Load += new System.EventHandler(this.this_Load);
			this.moveButtonPanel.ResumeLayout(false);
			this.moveButtonPanel.PerformLayout();
			this.moveButtonInnerPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fieldGridView)).EndInit();
			this.fieldGridViewContextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DraveNix.Utilities.Windows.Forms.DataGridView2 fieldGridView;
		private System.Windows.Forms.TableLayoutPanel moveButtonPanel;
		private DraveNix.Utilities.Windows.Forms.RepeatButton moveUpRepeat;
		private System.Windows.Forms.Button moveFirstButton;
		private System.Windows.Forms.Button moveLastButton;
		private DraveNix.Utilities.Windows.Forms.RepeatButton moveDownRepeat;
		private System.Windows.Forms.TableLayoutPanel moveButtonInnerPanel;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ContextMenuStrip fieldGridViewContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem switchSelectMenuItem;
		private System.Windows.Forms.ToolStripMenuItem selectAllMenuItem;
		private System.Windows.Forms.ToolStripSeparator fieldGridViewMenuSeparator;
		private System.Windows.Forms.ToolStripMenuItem unselectAllMenuItem;
		private FieldCheckColumn checkColumn;
		private FieldKindIconColumn kindColumn;
		private FieldGridTextBoxColumn labelColumn;
		private FieldGridTextBoxColumn nameColumn;
		private FieldGridTextBoxColumn pathLabelColumn;
		private FieldGridTextBoxColumn pathColumn;
		private FieldGridTextBoxColumn dataTypeColumn;
		private FieldGridCheckBoxColumn listedColumn;
		private DataGridViewFillColumn fillColumn;
	}
}
