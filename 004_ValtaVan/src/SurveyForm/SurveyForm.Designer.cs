namespace ValtaVan.SurveyForm
{
    partial class SurveyForm
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurveyForm));
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tbtnNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnReports = new System.Windows.Forms.ToolStripDropDownButton();
            this.tbtnQuestionnare = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnImportExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.tbtnExportFill = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtnOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tbtnEditSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtnViewSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnToggleEndcode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtnRefreshAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtnRefreshCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtnRefreshLast = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.cmbQuarter = new System.Windows.Forms.ToolStripComboBox();
            this.tbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tlabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tbtnViewMode = new System.Windows.Forms.ToolStripButton();
            this.tbtnClose = new System.Windows.Forms.ToolStripButton();
            this.gridSurveys = new System.Windows.Forms.DataGridView();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.oddevenAlt = new System.Windows.Forms.ToolStripComboBox();
            this.txtFind = new System.Windows.Forms.ToolStripTextBox();
            this.tbtnFindNext = new System.Windows.Forms.ToolStripButton();
            this.tbtnFindClose = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSurveys)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip2.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnNew,
            this.toolStripSeparator2,
            this.tbtnDelete,
            this.toolStripSeparator1,
            this.tbtnReports,
            this.tbtnQuestionnare,
            this.toolStripSeparator4,
            this.tbtnImportExport,
            this.tbtnOptions,
            this.toolStripSeparator6,
            this.tbtCopy});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip2.Size = new System.Drawing.Size(791, 30);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tbtnNew
            // 
            this.tbtnNew.Image = global::ValtaVan.Properties.Resources.Read;
            this.tbtnNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnNew.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnNew.Name = "tbtnNew";
            this.tbtnNew.Size = new System.Drawing.Size(77, 27);
            this.tbtnNew.Text = "  New";
            this.tbtnNew.Click += new System.EventHandler(this.tbtnNew_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // tbtnDelete
            // 
            this.tbtnDelete.Image = global::ValtaVan.Properties.Resources.Delete;
            this.tbtnDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnDelete.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnDelete.Name = "tbtnDelete";
            this.tbtnDelete.Size = new System.Drawing.Size(67, 27);
            this.tbtnDelete.Text = " Delete";
            this.tbtnDelete.Click += new System.EventHandler(this.tbtnDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // tbtnReports
            // 
            this.tbtnReports.Image = global::ValtaVan.Properties.Resources.Reference;
            this.tbtnReports.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnReports.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnReports.Name = "tbtnReports";
            this.tbtnReports.Size = new System.Drawing.Size(95, 27);
            this.tbtnReports.Text = "Reports";
            this.tbtnReports.DropDownOpening += new System.EventHandler(this.tbtnReports_DropDownOpening);
            // 
            // tbtnQuestionnare
            // 
            this.tbtnQuestionnare.Enabled = false;
            this.tbtnQuestionnare.Image = ((System.Drawing.Image)(resources.GetObject("tbtnQuestionnare.Image")));
            this.tbtnQuestionnare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnQuestionnare.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnQuestionnare.Name = "tbtnQuestionnare";
            this.tbtnQuestionnare.Size = new System.Drawing.Size(112, 27);
            this.tbtnQuestionnare.Text = "Questionnaire";
            this.tbtnQuestionnare.Visible = false;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 30);
            // 
            // tbtnImportExport
            // 
            this.tbtnImportExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnExportFill});
            this.tbtnImportExport.Enabled = false;
            this.tbtnImportExport.Image = ((System.Drawing.Image)(resources.GetObject("tbtnImportExport.Image")));
            this.tbtnImportExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnImportExport.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnImportExport.Name = "tbtnImportExport";
            this.tbtnImportExport.Size = new System.Drawing.Size(114, 27);
            this.tbtnImportExport.Text = "Import/Export";
            this.tbtnImportExport.Visible = false;
            // 
            // tbtnExportFill
            // 
            this.tbtnExportFill.Name = "tbtnExportFill";
            this.tbtnExportFill.Size = new System.Drawing.Size(213, 22);
            this.tbtnExportFill.Text = "Export Empty Questionnaire";
            this.tbtnExportFill.Click += new System.EventHandler(this.tbbtnExportEmptyForm_Click);
            // 
            // tbtnOptions
            // 
            this.tbtnOptions.AutoToolTip = false;
            this.tbtnOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnEditSurvey,
            this.tbtnViewSurvey,
            this.toolStripSeparator3,
            this.tbtnToggleEndcode,
            this.toolStripSeparator5,
            this.tbtnRefresh});
            this.tbtnOptions.Image = ((System.Drawing.Image)(resources.GetObject("tbtnOptions.Image")));
            this.tbtnOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnOptions.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnOptions.Name = "tbtnOptions";
            this.tbtnOptions.Size = new System.Drawing.Size(76, 27);
            this.tbtnOptions.Text = "Options";
            this.tbtnOptions.Click += new System.EventHandler(this.tbtnOptions_Click);
            // 
            // tbtnEditSurvey
            // 
            this.tbtnEditSurvey.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnEditSurvey.Name = "tbtnEditSurvey";
            this.tbtnEditSurvey.Size = new System.Drawing.Size(163, 22);
            this.tbtnEditSurvey.Text = "Edit Survey Set";
            this.tbtnEditSurvey.Click += new System.EventHandler(this.tbtnEditSurvey_Click);
            // 
            // tbtnViewSurvey
            // 
            this.tbtnViewSurvey.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnViewSurvey.Name = "tbtnViewSurvey";
            this.tbtnViewSurvey.Size = new System.Drawing.Size(163, 22);
            this.tbtnViewSurvey.Text = "View Survey Set";
            this.tbtnViewSurvey.Click += new System.EventHandler(this.tbtnViewSurvey_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(160, 6);
            // 
            // tbtnToggleEndcode
            // 
            this.tbtnToggleEndcode.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnToggleEndcode.Name = "tbtnToggleEndcode";
            this.tbtnToggleEndcode.Size = new System.Drawing.Size(163, 22);
            this.tbtnToggleEndcode.Text = "Toggle End Code";
            this.tbtnToggleEndcode.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(160, 6);
            // 
            // tbtnRefresh
            // 
            this.tbtnRefresh.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnRefreshAll,
            this.tbtnRefreshCurrent,
            this.tbtnRefreshLast});
            this.tbtnRefresh.Name = "tbtnRefresh";
            this.tbtnRefresh.Size = new System.Drawing.Size(163, 22);
            this.tbtnRefresh.Text = "Refresh";
            this.tbtnRefresh.DropDownOpening += new System.EventHandler(this.tbtnRefresh_DropDownOpening);
            // 
            // tbtnRefreshAll
            // 
            this.tbtnRefreshAll.Name = "tbtnRefreshAll";
            this.tbtnRefreshAll.Size = new System.Drawing.Size(187, 22);
            this.tbtnRefreshAll.Text = "All";
            this.tbtnRefreshAll.Click += new System.EventHandler(this.tbtnRefreshAll_Click);
            // 
            // tbtnRefreshCurrent
            // 
            this.tbtnRefreshCurrent.Name = "tbtnRefreshCurrent";
            this.tbtnRefreshCurrent.Size = new System.Drawing.Size(187, 22);
            this.tbtnRefreshCurrent.Text = "Current";
            this.tbtnRefreshCurrent.Click += new System.EventHandler(this.tbtnRefreshCurrent_Click);
            // 
            // tbtnRefreshLast
            // 
            this.tbtnRefreshLast.Name = "tbtnRefreshLast";
            this.tbtnRefreshLast.Size = new System.Drawing.Size(187, 22);
            this.tbtnRefreshLast.Text = "Last";
            this.tbtnRefreshLast.Click += new System.EventHandler(this.tbtnRefreshLast_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 30);
            // 
            // tbtCopy
            // 
            this.tbtCopy.Image = ((System.Drawing.Image)(resources.GetObject("tbtCopy.Image")));
            this.tbtCopy.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtCopy.Name = "tbtCopy";
            this.tbtCopy.Size = new System.Drawing.Size(96, 27);
            this.tbtCopy.Text = "Copy form";
            this.tbtCopy.Click += new System.EventHandler(this.tbtCopy_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmbQuarter,
            this.tbtnSearch,
            this.tbSeparator1,
            this.tlabel1,
            this.tbtnViewMode,
            this.tbtnClose});
            this.toolStrip1.Location = new System.Drawing.Point(0, 30);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(791, 31);
            this.toolStrip1.TabIndex = 24;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // cmbQuarter
            // 
            this.cmbQuarter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQuarter.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbQuarter.Name = "cmbQuarter";
            this.cmbQuarter.Size = new System.Drawing.Size(160, 31);
            this.cmbQuarter.SelectedIndexChanged += new System.EventHandler(this.cmbQuarters_SelectedIndexChanged);
            // 
            // tbtnSearch
            // 
            this.tbtnSearch.Image = ((System.Drawing.Image)(resources.GetObject("tbtnSearch.Image")));
            this.tbtnSearch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnSearch.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnSearch.Name = "tbtnSearch";
            this.tbtnSearch.Size = new System.Drawing.Size(79, 28);
            this.tbtnSearch.Text = "Search";
            this.tbtnSearch.Click += new System.EventHandler(this.tbtnSearch_Click);
            // 
            // tbSeparator1
            // 
            this.tbSeparator1.Name = "tbSeparator1";
            this.tbSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // tlabel1
            // 
            this.tlabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.tlabel1.Name = "tlabel1";
            this.tlabel1.Size = new System.Drawing.Size(12, 28);
            this.tlabel1.Text = " ";
            // 
            // tbtnViewMode
            // 
            this.tbtnViewMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnViewMode.Image = global::ValtaVan.Properties.Resources.Close;
            this.tbtnViewMode.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnViewMode.Name = "tbtnViewMode";
            this.tbtnViewMode.Size = new System.Drawing.Size(23, 28);
            this.tbtnViewMode.Text = "toolStripButton1";
            this.tbtnViewMode.Click += new System.EventHandler(this.tbtnViewMode_Click);
            // 
            // tbtnClose
            // 
            this.tbtnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbtnClose.Image = ((System.Drawing.Image)(resources.GetObject("tbtnClose.Image")));
            this.tbtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnClose.Name = "tbtnClose";
            this.tbtnClose.Size = new System.Drawing.Size(99, 28);
            this.tbtnClose.Text = "Back to Wave";
            this.tbtnClose.Click += new System.EventHandler(this.tbtnClose_Click);
            // 
            // gridSurveys
            // 
            this.gridSurveys.AllowUserToAddRows = false;
            this.gridSurveys.AllowUserToDeleteRows = false;
            this.gridSurveys.AllowUserToResizeRows = false;
            this.gridSurveys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridSurveys.BackgroundColor = System.Drawing.Color.White;
            this.gridSurveys.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridSurveys.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSurveys.GridColor = System.Drawing.SystemColors.ControlLight;
            this.gridSurveys.Location = new System.Drawing.Point(0, 64);
            this.gridSurveys.Name = "gridSurveys";
            this.gridSurveys.ReadOnly = true;
            this.gridSurveys.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.gridSurveys.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridSurveys.Size = new System.Drawing.Size(791, 439);
            this.gridSurveys.TabIndex = 25;
            this.gridSurveys.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridSurveys_CellClick);
            this.gridSurveys.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.gridSurveys_RowStateChanged);
            this.gridSurveys.Scroll += new System.Windows.Forms.ScrollEventHandler(this.gridSurveys_Scroll);
            this.gridSurveys.SelectionChanged += new System.EventHandler(this.gridSurveys_SelectionChanged);
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.statusStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oddevenAlt,
            this.txtFind,
            this.tbtnFindNext,
            this.tbtnFindClose});
            this.statusStrip.Location = new System.Drawing.Point(0, 473);
            this.statusStrip.Margin = new System.Windows.Forms.Padding(3);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(791, 30);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 26;
            // 
            // oddevenAlt
            // 
            this.oddevenAlt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.oddevenAlt.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.oddevenAlt.MaxDropDownItems = 20;
            this.oddevenAlt.Name = "oddevenAlt";
            this.oddevenAlt.Size = new System.Drawing.Size(160, 30);
            this.oddevenAlt.SelectedIndexChanged += new System.EventHandler(this.oddevenAlt_SelectedIndexChanged);
            // 
            // txtFind
            // 
            this.txtFind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFind.MaxLength = 20;
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(140, 30);
            this.txtFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFind_KeyPress);
            this.txtFind.TextChanged += new System.EventHandler(this.txtFind_TextChanged);
            // 
            // tbtnFindNext
            // 
            this.tbtnFindNext.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbtnFindNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnFindNext.Image = ((System.Drawing.Image)(resources.GetObject("tbtnFindNext.Image")));
            this.tbtnFindNext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnFindNext.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnFindNext.Name = "tbtnFindNext";
            this.tbtnFindNext.Size = new System.Drawing.Size(28, 28);
            this.tbtnFindNext.Text = "Down";
            this.tbtnFindNext.Click += new System.EventHandler(this.tbtnFindNext_Click);
            // 
            // tbtnFindClose
            // 
            this.tbtnFindClose.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbtnFindClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnFindClose.Image = ((System.Drawing.Image)(resources.GetObject("tbtnFindClose.Image")));
            this.tbtnFindClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnFindClose.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnFindClose.Name = "tbtnFindClose";
            this.tbtnFindClose.Size = new System.Drawing.Size(28, 28);
            this.tbtnFindClose.Text = "Close";
            this.tbtnFindClose.Click += new System.EventHandler(this.tbtnFindClose_Click);
            // 
            // SurveyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(152, 180, 194);
            this.Controls.Add(this.gridSurveys);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.toolStrip2);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SurveyForm";
            this.Size = new System.Drawing.Size(791, 503);
            this.Load += new System.EventHandler(this.SurveyWeb_Load);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSurveys)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tbtnNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tbtnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton tbtnReports;
        private System.Windows.Forms.ToolStripDropDownButton tbtnQuestionnare;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripDropDownButton tbtnImportExport;
        private System.Windows.Forms.ToolStripMenuItem tbtnExportFill;
        private System.Windows.Forms.ToolStripDropDownButton tbtnOptions;
        private System.Windows.Forms.ToolStripMenuItem tbtnEditSurvey;
        private System.Windows.Forms.ToolStripMenuItem tbtnViewSurvey;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripComboBox cmbQuarter;
        private System.Windows.Forms.ToolStripButton tbtnSearch;
        private System.Windows.Forms.ToolStripMenuItem tbtnToggleEndcode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tbtnRefresh;
        private System.Windows.Forms.ToolStripMenuItem tbtnRefreshAll;
        private System.Windows.Forms.ToolStripMenuItem tbtnRefreshCurrent;
        private System.Windows.Forms.ToolStripMenuItem tbtnRefreshLast;
        private System.Windows.Forms.ToolStripSeparator tbSeparator1;
        private System.Windows.Forms.ToolStripLabel tlabel1;
        private System.Windows.Forms.ToolStripButton tbtnViewMode;
        private System.Windows.Forms.ToolStripButton tbtnClose;
        private System.Windows.Forms.DataGridView gridSurveys;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripComboBox oddevenAlt;
        private System.Windows.Forms.ToolStripTextBox txtFind;
        private System.Windows.Forms.ToolStripButton tbtnFindNext;
        private System.Windows.Forms.ToolStripButton tbtnFindClose;


        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tbtCopy;
    }
}
