namespace ValtaVan.DataLogForm
{
    partial class DataLogForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip mToolStrip;
        private System.Windows.Forms.ToolStripButton mTransferAllButton;
        private System.Windows.Forms.ToolStripButton mTransferSelectedButton;
        private System.Windows.Forms.TableLayoutPanel mTableLayoutPanel;
        private System.Windows.Forms.Label mUnitLabel;
        private System.Windows.Forms.Label mComputerLabel;
        private System.Windows.Forms.ListView mUnitListView;
        private System.Windows.Forms.ListView mComputerListView;
        private System.Windows.Forms.ColumnHeader mUnitDateColumnHeader;
        private System.Windows.Forms.ColumnHeader mComputerDateColumnHeader;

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
            this.mToolStrip = new System.Windows.Forms.ToolStrip();
            this.mTransferAllButton = new System.Windows.Forms.ToolStripButton();
            this.mTransferSelectedButton = new System.Windows.Forms.ToolStripButton();
            this.mTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.mUnitLabel = new System.Windows.Forms.Label();
            this.mComputerLabel = new System.Windows.Forms.Label();
            this.mUnitListView = new System.Windows.Forms.ListView();
            this.mUnitDateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.mComputerListView = new System.Windows.Forms.ListView();
            this.mComputerDateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.mToolStrip.SuspendLayout();
            this.mTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mToolStrip
            // 
            this.mToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mTransferAllButton,
            this.mTransferSelectedButton});
            this.mToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mToolStrip.Name = "mToolStrip";
            this.mToolStrip.Size = new System.Drawing.Size(600, 25);
            this.mToolStrip.TabIndex = 0;
            // 
            // mTransferAllButton
            // 
            this.mTransferAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mTransferAllButton.Name = "mTransferAllButton";
            this.mTransferAllButton.Text = "Transfer All";
            this.mTransferAllButton.Click += new System.EventHandler(this.mTransferAllButton_Click);
            // 
            // mTransferSelectedButton
            // 
            this.mTransferSelectedButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mTransferSelectedButton.Name = "mTransferSelectedButton";
            this.mTransferSelectedButton.Text = "Transfer Selected";
            this.mTransferSelectedButton.Click += new System.EventHandler(this.mTransferSelectedButton_Click);
            // 
            // mTableLayoutPanel
            // 
            this.mTableLayoutPanel.ColumnCount = 2;
            this.mTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mTableLayoutPanel.Controls.Add(this.mUnitLabel, 0, 0);
            this.mTableLayoutPanel.Controls.Add(this.mComputerLabel, 1, 0);
            this.mTableLayoutPanel.Controls.Add(this.mUnitListView, 0, 1);
            this.mTableLayoutPanel.Controls.Add(this.mComputerListView, 1, 1);
            this.mTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTableLayoutPanel.Location = new System.Drawing.Point(0, 25);
            this.mTableLayoutPanel.Name = "mTableLayoutPanel";
            this.mTableLayoutPanel.RowCount = 2;
            this.mTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.mTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mTableLayoutPanel.Size = new System.Drawing.Size(600, 375);
            this.mTableLayoutPanel.TabIndex = 1;
            // 
            // mUnitLabel
            // 
            this.mUnitLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mUnitLabel.Name = "mUnitLabel";
            this.mUnitLabel.Text = "Logged days on the unit";
            this.mUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mComputerLabel
            // 
            this.mComputerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mComputerLabel.Name = "mComputerLabel";
            this.mComputerLabel.Text = "Logged days on this computer";
            this.mComputerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mUnitListView
            // 
            this.mUnitListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.mUnitDateColumnHeader});
            this.mUnitListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mUnitListView.FullRowSelect = true;
            this.mUnitListView.HideSelection = false;
            this.mUnitListView.Name = "mUnitListView";
            this.mUnitListView.TabIndex = 2;
            this.mUnitListView.UseCompatibleStateImageBehavior = false;
            this.mUnitListView.View = System.Windows.Forms.View.Details;
            this.mUnitListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.mUnitListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.mUnitListView_ItemDrag);
            this.mUnitListView.SelectedIndexChanged += new System.EventHandler(this.mUnitListView_SelectedIndexChanged);
            // 
            // mUnitDateColumnHeader
            // 
            this.mUnitDateColumnHeader.Text = "Date";
            this.mUnitDateColumnHeader.Width = 160;
            // 
            // mComputerListView
            // 
            this.mComputerListView.AllowDrop = true;
            this.mComputerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.mComputerDateColumnHeader});
            this.mComputerListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mComputerListView.FullRowSelect = true;
            this.mComputerListView.HideSelection = false;
            this.mComputerListView.Name = "mComputerListView";
            this.mComputerListView.TabIndex = 3;
            this.mComputerListView.UseCompatibleStateImageBehavior = false;
            this.mComputerListView.View = System.Windows.Forms.View.Details;
            this.mComputerListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
            this.mComputerListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.mComputerListView_DragDrop);
            this.mComputerListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.mComputerListView_DragEnter);
            // 
            // mComputerDateColumnHeader
            // 
            this.mComputerDateColumnHeader.Text = "Date";
            this.mComputerDateColumnHeader.Width = 160;
            // 
            // DataLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mTableLayoutPanel);
            this.Controls.Add(this.mToolStrip);
            this.Name = "DataLogForm";
            this.Size = new System.Drawing.Size(600, 400);
            this.Tag = "DataLogForm";
            this.mToolStrip.ResumeLayout(false);
            this.mToolStrip.PerformLayout();
            this.mTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
