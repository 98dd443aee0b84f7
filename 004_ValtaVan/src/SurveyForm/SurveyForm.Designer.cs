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
            this.components = new System.ComponentModel.Container();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.btnSaveSurvey = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnReferenceSetting = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnGPSDistanceSetting = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExportSurvey = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportSN = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportDate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuKmlOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.btnView = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuFieldChooser = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuSaveSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExportSurvey = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSurvey = new System.Windows.Forms.ToolStrip();
            this.cmbSurveys = new System.Windows.Forms.ToolStripComboBox();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFilter = new System.Windows.Forms.ToolStripButton();
            this.lblSurvey = new System.Windows.Forms.ToolStripLabel();
            this.btnClearFilter = new System.Windows.Forms.ToolStripButton();
            this.dgSurveyData = new System.Windows.Forms.DataGridView();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.cmbSearchField = new System.Windows.Forms.ToolStripComboBox();
            this.txtSearch = new System.Windows.Forms.ToolStripTextBox();
            this.btnFind = new System.Windows.Forms.ToolStripButton();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.lblSelectedRows = new System.Windows.Forms.ToolStripStatusLabel();
            this.General_Tsl = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripMain.SuspendLayout();
            this.toolStripSurvey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSurveyData)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMain
            // 
            this.toolStripMain.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripMain.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveSurvey,
            this.toolStripSeparator1,
            this.tbtnDelete,
            this.toolStripSeparator2,
            this.btnReferenceSetting,
            this.btnGPSDistanceSetting,
            this.toolStripSeparator3,
            this.btnExportSurvey,
            this.btnView,
            this.btnFile,
            this.toolStripSeparator5,
            this.btnHelp});
            this.toolStripMain.Location = new System.Drawing.Point(0, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMain.Size = new System.Drawing.Size(791, 30);
            this.toolStripMain.TabIndex = 1;
            this.toolStripMain.Text = "toolStripMain";
            // 
            // btnSaveSurvey
            // 
            this.btnSaveSurvey.Image = global::ValtaVan.Properties.Resources.Read;
            this.btnSaveSurvey.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSaveSurvey.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnSaveSurvey.Name = "btnSaveSurvey";
            this.btnSaveSurvey.Size = new System.Drawing.Size(77, 27);
            this.btnSaveSurvey.Text = "  Read";
            this.btnSaveSurvey.Click += new System.EventHandler(this.btnSaveSurvey_Click);
            this.btnSaveSurvey.EnabledChanged += new System.EventHandler(this.btnSaveSurvey_EnabledChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // tbtnDelete
            // 
            this.tbtnDelete.Image = global::ValtaVan.Properties.Resources.Delete;
            this.tbtnDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbtnDelete.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbtnDelete.Name = "tbtnDelete";
            this.tbtnDelete.Size = new System.Drawing.Size(67, 27);
            this.tbtnDelete.Text = " Delete";
            this.tbtnDelete.Click += new System.EventHandler(this.cmPleaseRemove_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // btnReferenceSetting
            // 
            this.btnReferenceSetting.Image = global::ValtaVan.Properties.Resources.Reference;
            this.btnReferenceSetting.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnReferenceSetting.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnReferenceSetting.Name = "btnReferenceSetting";
            this.btnReferenceSetting.Size = new System.Drawing.Size(95, 27);
            this.btnReferenceSetting.Text = "Reference";
            // 
            // btnGPSDistanceSetting
            // 
            this.btnGPSDistanceSetting.Image = ((System.Drawing.Image)(resources.GetObject("btnGPSDistanceSetting.Image")));
            this.btnGPSDistanceSetting.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnGPSDistanceSetting.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnGPSDistanceSetting.Name = "btnGPSDistanceSetting";
            this.btnGPSDistanceSetting.Size = new System.Drawing.Size(112, 27);
            this.btnGPSDistanceSetting.Text = "GPS Distance";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 30);
            // 
            // btnExportSurvey
            // 
            this.btnExportSurvey.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem1,
            this.mnuItem2,
            this.mnuItem3,
            this.toolStripSeparator7,
            this.mnuItem4,
            this.mnuKmlOptions});
            this.btnExportSurvey.Image = ((System.Drawing.Image)(resources.GetObject("btnExportSurvey.Image")));
            this.btnExportSurvey.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnExportSurvey.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnExportSurvey.Name = "btnExportSurvey";
            this.btnExportSurvey.Size = new System.Drawing.Size(76, 27);
            this.btnExportSurvey.Text = "Export";
            this.btnExportSurvey.DropDownOpening += new System.EventHandler(this.UpdateExportMenuText);
            this.btnExportSurvey.EnabledChanged += new System.EventHandler(this.btnExportSurvey_EnabledChanged);
            // 
            // mnuItem1
            // 
            this.mnuItem1.Name = "mnuItem1";
            this.mnuItem1.Size = new System.Drawing.Size(213, 22);
            this.mnuItem1.Text = "CSV...";
            this.mnuItem1.Click += new System.EventHandler(this.miExportCSV_Click);
            // 
            // mnuItem2
            // 
            this.mnuItem2.Name = "mnuItem2";
            this.mnuItem2.Size = new System.Drawing.Size(213, 22);
            this.mnuItem2.Text = "Excel...";
            this.mnuItem2.Click += new System.EventHandler(this.miExportExcel_Click);
            // 
            // mnuItem3
            // 
            this.mnuItem3.Name = "mnuItem3";
            this.mnuItem3.Size = new System.Drawing.Size(213, 22);
            this.mnuItem3.Text = "KML...";
            this.mnuItem3.Click += new System.EventHandler(this.miExportSelectedShown_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(210, 6);
            // 
            // mnuItem4
            // 
            this.mnuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExportSN,
            this.mnuExportDate,
            this.mnuExportAll});
            this.mnuItem4.Name = "mnuItem4";
            this.mnuItem4.Size = new System.Drawing.Size(213, 22);
            this.mnuItem4.Text = "File name";
            this.mnuItem4.DropDownOpening += new System.EventHandler(this.cmExportFormat_Opening);
            // 
            // mnuExportSN
            // 
            this.mnuExportSN.Name = "mnuExportSN";
            this.mnuExportSN.Size = new System.Drawing.Size(187, 22);
            this.mnuExportSN.Text = "Serial number";
            this.mnuExportSN.Click += new System.EventHandler(this.cmMenuExportSN);
            // 
            // mnuExportDate
            // 
            this.mnuExportDate.Name = "mnuExportDate";
            this.mnuExportDate.Size = new System.Drawing.Size(187, 22);
            this.mnuExportDate.Text = "Date";
            this.mnuExportDate.Click += new System.EventHandler(this.cmMenuExportDate_Click);
            // 
            // mnuExportAll
            // 
            this.mnuExportAll.Name = "mnuExportAll";
            this.mnuExportAll.Size = new System.Drawing.Size(187, 22);
            this.mnuExportAll.Text = "Serial number and date";
            this.mnuExportAll.Click += new System.EventHandler(this.cmMenuAllExport_Click);
            // 
            // mnuKmlOptions
            // 
            this.mnuKmlOptions.Name = "mnuKmlOptions";
            this.mnuKmlOptions.Size = new System.Drawing.Size(213, 22);
            this.mnuKmlOptions.Text = "KML options...";
            this.mnuKmlOptions.Click += new System.EventHandler(this.OnButtonExportOptions);
            // 
            // btnView
            // 
            this.btnView.AutoToolTip = false;
            this.btnView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFieldChooser});
            this.btnView.Image = ((System.Drawing.Image)(resources.GetObject("btnView.Image")));
            this.btnView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnView.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(76, 27);
            this.btnView.Text = "View";
            // 
            // mnuFieldChooser
            // 
            this.mnuFieldChooser.Name = "mnuFieldChooser";
            this.mnuFieldChooser.Size = new System.Drawing.Size(163, 22);
            this.mnuFieldChooser.Text = "Field chooser...";
            this.mnuFieldChooser.Click += new System.EventHandler(this.OnButtonReferences);
            // 
            // btnFile
            // 
            this.btnFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSaveSurvey,
            this.mnuImportSurvey,
            this.toolStripSeparator4,
            this.mnuExportSurvey});
            this.btnFile.Image = ((System.Drawing.Image)(resources.GetObject("btnFile.Image")));
            this.btnFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnFile.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new System.Drawing.Size(114, 27);
            this.btnFile.Text = "File";
            // 
            // mnuSaveSurvey
            // 
            this.mnuSaveSurvey.Name = "mnuSaveSurvey";
            this.mnuSaveSurvey.Size = new System.Drawing.Size(213, 22);
            this.mnuSaveSurvey.Text = "Read from the unit...";
            this.mnuSaveSurvey.Click += new System.EventHandler(this.btnSaveSurvey_Click);
            // 
            // mnuImportSurvey
            // 
            this.mnuImportSurvey.Name = "mnuImportSurvey";
            this.mnuImportSurvey.Size = new System.Drawing.Size(213, 22);
            this.mnuImportSurvey.Text = "Import certificate...";
            this.mnuImportSurvey.Click += new System.EventHandler(this.miSurveyImport_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(210, 6);
            // 
            // mnuExportSurvey
            // 
            this.mnuExportSurvey.Name = "mnuExportSurvey";
            this.mnuExportSurvey.Size = new System.Drawing.Size(213, 22);
            this.mnuExportSurvey.Text = "Export";
            this.mnuExportSurvey.Click += new System.EventHandler(this.mnuExportSurvey_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 30);
            // 
            // btnHelp
            // 
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(96, 27);
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStripSurvey
            // 
            this.toolStripSurvey.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripSurvey.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripSurvey.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmbSurveys,
            this.btnRefresh,
            this.toolStripSeparator6,
            this.btnFilter,
            this.lblSurvey,
            this.btnClearFilter});
            this.toolStripSurvey.Location = new System.Drawing.Point(0, 30);
            this.toolStripSurvey.Name = "toolStripSurvey";
            this.toolStripSurvey.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripSurvey.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripSurvey.Size = new System.Drawing.Size(791, 31);
            this.toolStripSurvey.TabIndex = 24;
            this.toolStripSurvey.Text = "toolStripSurvey";
            // 
            // cmbSurveys
            // 
            this.cmbSurveys.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSurveys.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbSurveys.Name = "cmbSurveys";
            this.cmbSurveys.Size = new System.Drawing.Size(160, 31);
            this.cmbSurveys.SelectedIndexChanged += new System.EventHandler(this.OnFilterFieldChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(23, 28);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 31);
            // 
            // btnFilter
            // 
            this.btnFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnFilter.Image")));
            this.btnFilter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnFilter.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(79, 28);
            this.btnFilter.Text = "Filter";
            this.btnFilter.Click += new System.EventHandler(this.OnButtonSelectFilterInfo);
            // 
            // lblSurvey
            // 
            this.lblSurvey.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.lblSurvey.Name = "lblSurvey";
            this.lblSurvey.Size = new System.Drawing.Size(12, 28);
            this.lblSurvey.Text = " ";
            // 
            // btnClearFilter
            // 
            this.btnClearFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnClearFilter.Image = global::ValtaVan.Properties.Resources.Close;
            this.btnClearFilter.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnClearFilter.Name = "btnClearFilter";
            this.btnClearFilter.Size = new System.Drawing.Size(23, 28);
            this.btnClearFilter.Text = "Clear the filter";
            this.btnClearFilter.Visible = false;
            this.btnClearFilter.Click += new System.EventHandler(this.OnButtonClearFilter);
            // 
            // dgSurveyData
            // 
            this.dgSurveyData.AllowUserToAddRows = false;
            this.dgSurveyData.AllowUserToDeleteRows = false;
            this.dgSurveyData.AllowUserToResizeRows = false;
            this.dgSurveyData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSurveyData.BackgroundColor = System.Drawing.Color.White;
            this.dgSurveyData.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgSurveyData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgSurveyData.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgSurveyData.Location = new System.Drawing.Point(0, 64);
            this.dgSurveyData.Name = "dgSurveyData";
            this.dgSurveyData.ReadOnly = true;
            this.dgSurveyData.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgSurveyData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgSurveyData.Size = new System.Drawing.Size(791, 409);
            this.dgSurveyData.TabIndex = 25;
            this.dgSurveyData.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnSurveyDataSelectionChangedDataGridView);
            this.dgSurveyData.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnButtonSurveyDescription);
            this.dgSurveyData.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.OnDataGridViewRowStateChanged);
            this.dgSurveyData.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnHorizontalScroll);
            this.dgSurveyData.SelectionChanged += new System.EventHandler(this.OnSurveyDataSelectionChanged);
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.statusStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmbSearchField,
            this.txtSearch,
            this.btnFind,
            this.btnClear,
            this.lblSelectedRows,
            this.General_Tsl});
            this.statusStrip.Location = new System.Drawing.Point(0, 473);
            this.statusStrip.Margin = new System.Windows.Forms.Padding(3);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(791, 30);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 26;
            // 
            // cmbSearchField
            // 
            this.cmbSearchField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSearchField.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbSearchField.MaxDropDownItems = 20;
            this.cmbSearchField.Name = "cmbSearchField";
            this.cmbSearchField.Size = new System.Drawing.Size(160, 30);
            this.cmbSearchField.SelectedIndexChanged += new System.EventHandler(this.OnPositionIndexChanged);
            // 
            // txtSearch
            // 
            this.txtSearch.AutoSize = false;
            this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearch.MaxLength = 20;
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(140, 30);
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.filterTextBox_KeyUp);
            this.txtSearch.TextChanged += new System.EventHandler(this.OnFilterTextBoxChanged);
            this.txtSearch.TextChanged += new System.EventHandler(this.OnFindTextChanged);
            // 
            // btnFind
            // 
            this.btnFind.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFind.Image = ((System.Drawing.Image)(resources.GetObject("btnFind.Image")));
            this.btnFind.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnFind.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(28, 28);
            this.btnFind.Text = "Find";
            this.btnFind.Click += new System.EventHandler(this.OnButtonApplyFilter);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnClear.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(28, 28);
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.OnButtonReset);
            // 
            // lblSelectedRows
            // 
            this.lblSelectedRows.Name = "lblSelectedRows";
            this.lblSelectedRows.Size = new System.Drawing.Size(100, 25);
            // 
            // General_Tsl
            // 
            this.General_Tsl.Name = "General_Tsl";
            this.General_Tsl.Size = new System.Drawing.Size(100, 25);
            this.General_Tsl.Spring = true;
            this.General_Tsl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SurveyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(152, 180, 194);
            this.Controls.Add(this.dgSurveyData);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStripSurvey);
            this.Controls.Add(this.toolStripMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SurveyForm";
            this.Size = new System.Drawing.Size(791, 503);
            this.Tag = "SurveyForm";
            this.Load += new System.EventHandler(this.OnLoad);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.toolStripSurvey.ResumeLayout(false);
            this.toolStripSurvey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSurveyData)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripButton tbtnDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuExportSN;
        private System.Windows.Forms.ToolStripMenuItem mnuExportDate;
        private System.Windows.Forms.ToolStripMenuItem mnuExportAll;
        private System.Windows.Forms.ToolStripMenuItem mnuKmlOptions;
        private System.Windows.Forms.ToolStripButton btnFilter;
        private System.Windows.Forms.ToolStripButton btnClearFilter;
        private System.Windows.Forms.ToolStripStatusLabel lblSelectedRows;
        private System.Windows.Forms.ToolStripStatusLabel General_Tsl;
    }
}
