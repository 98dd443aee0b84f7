namespace ValtaVan.ValidationForm
{
    public partial class ValidationForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidationForm));
            this.CalibrationToolStrip = new System.Windows.Forms.ToolStrip();
            this.mCalibrationFactoryCalibrationToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.mCalibrationRunEcertToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.CalibrationExportToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.CalibrationDeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.CalibrationRecordToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.RefreshToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.CalibrationSerialNumberToolStrip = new System.Windows.Forms.ToolStrip();
            this.mCalibrationSerialNumberToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.CalibrationSerialNumberToolStripFindButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.CalibrationFilterToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.FilterClearToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.CalibrationListView = new System.Windows.Forms.ListView();
            this.ItemNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.StatusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.CalibrationContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportToHTMLToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Note = new System.Windows.Forms.Label();
            this.CalibrationToolStrip.SuspendLayout();
            this.CalibrationSerialNumberToolStrip.SuspendLayout();
            this.CalibrationContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // CalibrationToolStrip
            // 
            this.CalibrationToolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.CalibrationToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.CalibrationToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mCalibrationFactoryCalibrationToolStripButton,
            this.mCalibrationRunEcertToolStripButton,
            this.toolStripSeparator1,
            this.CalibrationExportToolStripButton,
            this.CalibrationDeleteToolStripButton,
            this.CalibrationRecordToolStripLabel,
            this.RefreshToolStripLabel});
            this.CalibrationToolStrip.Location = new System.Drawing.Point(0, 0);
            this.CalibrationToolStrip.Name = "CalibrationToolStrip";
            this.CalibrationToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.CalibrationToolStrip.Size = new System.Drawing.Size(715, 31);
            this.CalibrationToolStrip.TabIndex = 1;
            this.CalibrationToolStrip.Text = "toolStrip1";
            // 
            // CalibrationFactoryCalibrationToolStripButton
            // 
            this.mCalibrationFactoryCalibrationToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CalibrationFactoryCalibrationToolStripButton.Image")));
            this.mCalibrationFactoryCalibrationToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mCalibrationFactoryCalibrationToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.mCalibrationFactoryCalibrationToolStripButton.Name = "CalibrationFactoryCalibrationToolStripButton";
            this.mCalibrationFactoryCalibrationToolStripButton.Size = new System.Drawing.Size(132, 28);
            this.mCalibrationFactoryCalibrationToolStripButton.Text = "Factory Calibration";
            this.mCalibrationFactoryCalibrationToolStripButton.Click += new System.EventHandler(this.CalibrationFactoryCalibrationToolStripButton_Click);
            // 
            // CalibrationRunEcertToolStripButton
            // 
            this.mCalibrationRunEcertToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CalibrationRunEcertToolStripButton.Image")));
            this.mCalibrationRunEcertToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mCalibrationRunEcertToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.mCalibrationRunEcertToolStripButton.Name = "CalibrationRunEcertToolStripButton";
            this.mCalibrationRunEcertToolStripButton.Size = new System.Drawing.Size(96, 28);
            this.mCalibrationRunEcertToolStripButton.Text = "Run Online Ecert Account";
            this.mCalibrationRunEcertToolStripButton.Click += new System.EventHandler(this.CalibrationRunEcertToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // CalibrationExportToolStripButton
            // 
            this.CalibrationExportToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CalibrationExportToolStripButton.Image")));
            this.CalibrationExportToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CalibrationExportToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.CalibrationExportToolStripButton.Name = "CalibrationExportToolStripButton";
            this.CalibrationExportToolStripButton.Size = new System.Drawing.Size(61, 28);
            this.CalibrationExportToolStripButton.Text = "Export";
            this.CalibrationExportToolStripButton.Click += new System.EventHandler(this.CalibrationExportToolStripButton_Click);
            // 
            // CalibrationDeleteToolStripButton
            // 
            this.CalibrationDeleteToolStripButton.Image = global::ValtaVan.Properties.Resources.Delete;
            this.CalibrationDeleteToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CalibrationDeleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.CalibrationDeleteToolStripButton.Name = "CalibrationDeleteToolStripButton";
            this.CalibrationDeleteToolStripButton.Size = new System.Drawing.Size(67, 28);
            this.CalibrationDeleteToolStripButton.Text = "Delete";
            this.CalibrationDeleteToolStripButton.Click += new System.EventHandler(this.CalibrationDeleteToolStripButton_Click);
            // 
            // CalibrationRecordToolStripLabel
            // 
            this.CalibrationRecordToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.CalibrationRecordToolStripLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.CalibrationRecordToolStripLabel.Name = "CalibrationRecordToolStripLabel";
            this.CalibrationRecordToolStripLabel.Size = new System.Drawing.Size(25, 28);
            this.CalibrationRecordToolStripLabel.Text = "0";
            // 
            // RefreshToolStripLabel
            // 
            this.RefreshToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.RefreshToolStripLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.RefreshToolStripLabel.IsLink = true;
            this.RefreshToolStripLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.RefreshToolStripLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.RefreshToolStripLabel.Name = "RefreshToolStripLabel";
            this.RefreshToolStripLabel.Size = new System.Drawing.Size(75, 28);
            this.RefreshToolStripLabel.Text = "Refresh";
            this.RefreshToolStripLabel.Click += new System.EventHandler(this.refreshToolStripButton1_Click);
            // 
            // CalibrationSerialNumberToolStrip
            // 
            this.CalibrationSerialNumberToolStrip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.CalibrationSerialNumberToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.CalibrationSerialNumberToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mCalibrationSerialNumberToolStripComboBox,
            this.CalibrationSerialNumberToolStripFindButton,
            this.toolStripSeparator2,
            this.CalibrationFilterToolStripLabel,
            this.FilterClearToolStripButton});
            this.CalibrationSerialNumberToolStrip.Location = new System.Drawing.Point(0, 31);
            this.CalibrationSerialNumberToolStrip.Name = "CalibrationSerialNumberToolStrip";
            this.CalibrationSerialNumberToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.CalibrationSerialNumberToolStrip.Size = new System.Drawing.Size(715, 31);
            this.CalibrationSerialNumberToolStrip.TabIndex = 23;
            this.CalibrationSerialNumberToolStrip.Text = "toolStrip1";
            // 
            // CalibrationSerialNumberToolStripComboBox
            // 
            this.mCalibrationSerialNumberToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCalibrationSerialNumberToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.mCalibrationSerialNumberToolStripComboBox.Name = "CalibrationSerialNumberToolStripComboBox";
            this.mCalibrationSerialNumberToolStripComboBox.Size = new System.Drawing.Size(160, 31);
            this.mCalibrationSerialNumberToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.CalibrationSerialNumberToolStripComboBox_SelectedIndexChanged);
            // 
            // CalibrationSerialNumberToolStripFindButton
            // 
            this.CalibrationSerialNumberToolStripFindButton.Image = ((System.Drawing.Image)(resources.GetObject("CalibrationSerialNumberToolStripFindButton.Image")));
            this.CalibrationSerialNumberToolStripFindButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CalibrationSerialNumberToolStripFindButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.CalibrationSerialNumberToolStripFindButton.Name = "CalibrationSerialNumberToolStripFindButton";
            this.CalibrationSerialNumberToolStripFindButton.Size = new System.Drawing.Size(79, 28);
            this.CalibrationSerialNumberToolStripFindButton.Text = "Find";
            this.CalibrationSerialNumberToolStripFindButton.Click += new System.EventHandler(this.CalibrationSerialNumberToolStripFindButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // CalibrationFilterToolStripLabel
            // 
            this.CalibrationFilterToolStripLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.CalibrationFilterToolStripLabel.Name = "CalibrationFilterToolStripLabel";
            this.CalibrationFilterToolStripLabel.Size = new System.Drawing.Size(12, 28);
            this.CalibrationFilterToolStripLabel.Text = "";
            // 
            // FilterClearToolStripButton
            // 
            this.FilterClearToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FilterClearToolStripButton.Image = global::ValtaVan.Properties.Resources.Close;
            this.FilterClearToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.FilterClearToolStripButton.Name = "FilterClearToolStripButton";
            this.FilterClearToolStripButton.Size = new System.Drawing.Size(23, 28);
            this.FilterClearToolStripButton.Text = "Clear Filter";
            this.FilterClearToolStripButton.Click += new System.EventHandler(this.FilterClearToolStripButton_Click);
            // 
            // CalibrationListView
            // 
            this.CalibrationListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CalibrationListView.ContextMenuStrip = this.CalibrationContextMenuStrip;
            this.CalibrationListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ItemNameColumnHeader,
            this.ValueColumnHeader,
            this.StatusColumnHeader});
            this.CalibrationListView.FullRowSelect = true;
            this.CalibrationListView.HideSelection = false;
            this.CalibrationListView.Location = new System.Drawing.Point(2, 65);
            this.CalibrationListView.Margin = new System.Windows.Forms.Padding(1);
            this.CalibrationListView.MultiSelect = false;
            this.CalibrationListView.Name = "CalibrationListView";
            this.CalibrationListView.Size = new System.Drawing.Size(711, 410);
            this.CalibrationListView.TabIndex = 24;
            this.CalibrationListView.UseCompatibleStateImageBehavior = false;
            this.CalibrationListView.View = System.Windows.Forms.View.Details;
            this.CalibrationListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.CalibrationListView_ColumnClick);
            this.CalibrationListView.SelectedIndexChanged += new System.EventHandler(this.CalibrationListView_SelectedIndexChanged);
            this.CalibrationListView.DoubleClick += new System.EventHandler(this.CalibrationListView_DoubleClick);
            // 
            // ItemNameColumnHeader
            // 
            this.ItemNameColumnHeader.Text = "Calibration Date";
            this.ItemNameColumnHeader.Width = 200;
            // 
            // ValueColumnHeader
            // 
            this.ValueColumnHeader.Text = "Calibration Type";
            this.ValueColumnHeader.Width = 200;
            // 
            // StatusColumnHeader
            // 
            this.StatusColumnHeader.Text = "Status";
            this.StatusColumnHeader.Width = 200;
            // 
            // CalibrationContextMenuStrip
            // 
            this.CalibrationContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToHTMLToolStripMenuItem1,
            this.deleteToolStripMenuItem1});
            this.CalibrationContextMenuStrip.Name = "CalibrationContextMenuStrip";
            this.CalibrationContextMenuStrip.Size = new System.Drawing.Size(108, 48);
            // 
            // exportToHTMLToolStripMenuItem1
            // 
            this.exportToHTMLToolStripMenuItem1.Image = global::ValtaVan.Properties.Resources.QuikView;
            this.exportToHTMLToolStripMenuItem1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.exportToHTMLToolStripMenuItem1.Name = "exportToHTMLToolStripMenuItem1";
            this.exportToHTMLToolStripMenuItem1.Size = new System.Drawing.Size(107, 22);
            this.exportToHTMLToolStripMenuItem1.Text = "Export";
            this.exportToHTMLToolStripMenuItem1.Click += new System.EventHandler(this.exportToHTMLToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Image = global::ValtaVan.Properties.Resources.Delete;
            this.deleteToolStripMenuItem1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // Note
            // 
            this.Note.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Note.AutoSize = true;
            this.Note.BackColor = System.Drawing.Color.White;
            this.Note.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Note.Location = new System.Drawing.Point(126, 413);
            this.Note.Name = "Note";
            this.Note.Size = new System.Drawing.Size(441, 39);
            this.Note.TabIndex = 26;
            this.Note.Text = resources.GetString("Note.Text");
            this.Note.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ValidationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.Controls.Add(this.Note);
            this.Controls.Add(this.CalibrationListView);
            this.Controls.Add(this.CalibrationSerialNumberToolStrip);
            this.Controls.Add(this.CalibrationToolStrip);
            this.Name = "ValidationForm";
            this.Size = new System.Drawing.Size(715, 478);
            this.Load += new System.EventHandler(this.ValidationForm_Load);
            this.CalibrationToolStrip.ResumeLayout(false);
            this.CalibrationToolStrip.PerformLayout();
            this.CalibrationSerialNumberToolStrip.ResumeLayout(false);
            this.CalibrationSerialNumberToolStrip.PerformLayout();
            this.CalibrationContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip CalibrationToolStrip;
        private System.Windows.Forms.ToolStripButton mCalibrationFactoryCalibrationToolStripButton;
        private System.Windows.Forms.ToolStripButton mCalibrationRunEcertToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton CalibrationExportToolStripButton;
        private System.Windows.Forms.ToolStripButton CalibrationDeleteToolStripButton;
        private System.Windows.Forms.ToolStripLabel CalibrationRecordToolStripLabel;
        private System.Windows.Forms.ToolStripLabel RefreshToolStripLabel;
        private System.Windows.Forms.ToolStrip CalibrationSerialNumberToolStrip;
        private System.Windows.Forms.ToolStripComboBox mCalibrationSerialNumberToolStripComboBox;
        private System.Windows.Forms.ToolStripButton CalibrationSerialNumberToolStripFindButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel CalibrationFilterToolStripLabel;
        private System.Windows.Forms.ToolStripButton FilterClearToolStripButton;
        private System.Windows.Forms.ListView CalibrationListView;
        private System.Windows.Forms.ColumnHeader ItemNameColumnHeader;
        private System.Windows.Forms.ColumnHeader ValueColumnHeader;
        private System.Windows.Forms.ColumnHeader StatusColumnHeader;
        private System.Windows.Forms.ContextMenuStrip CalibrationContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem exportToHTMLToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.Label Note;
    }
}
