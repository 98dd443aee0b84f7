/*
 * Creates and wires the form's toolbar, read-only full-row grid and bottom filter strip,
 * suspending layout until every control is configured.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CALVERENCommon;

namespace LanmeTix
{
    public partial class CALVERENDataForm : Form
    {        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CALVERENDataForm));
            this.tsSpreadSheet = new System.Windows.Forms.ToolStrip();
            this.referenceButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.tbTools = new System.Windows.Forms.ToolStripButton();
            this.tbFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbInfo = new System.Windows.Forms.ToolStripButton();
            this.tbHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbUnits = new System.Windows.Forms.ToolStripDropDownButton();
            this.tbSI = new System.Windows.Forms.ToolStripMenuItem();
            this.tbCGS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbAllBlocksOption = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFMC = new System.Windows.Forms.ToolStripButton();
            this.tsbPlot = new System.Windows.Forms.ToolStripButton();
            this.dgvDataSpreadSheet = new System.Windows.Forms.DataGridView();
            this.tSpSelectRows = new System.Windows.Forms.StatusStrip();
            this.cbFilterOn = new System.Windows.Forms.ToolStripComboBox();
            this.tbFilterValue = new System.Windows.Forms.ToolStripTextBox();
            this.btResetFilter = new System.Windows.Forms.ToolStripButton();
            this.btClearFilter = new System.Windows.Forms.ToolStripButton();
            this.ofdPCMFileInput = new System.Windows.Forms.OpenFileDialog();
            this.sfdPCMFileOutput = new System.Windows.Forms.SaveFileDialog();
            this.tTipToUseTools = new System.Windows.Forms.ToolTip(this.components);
            this.tTipManual = new System.Windows.Forms.ToolTip(this.components);
            this.tTipFilter = new System.Windows.Forms.ToolTip(this.components);
            this.tbFMC = new System.Windows.Forms.ToolStripButton();
            this.tbPlot = new System.Windows.Forms.ToolStripButton();
            this.tsSpreadSheet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataSpreadSheet)).BeginInit();
            this.tSpSelectRows.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsSpreadSheet
            // 
            this.tsSpreadSheet.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.tsSpreadSheet.BackColor = System.Drawing.SystemColors.Control;
            this.tsSpreadSheet.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsSpreadSheet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.referenceButton,
            this.tbTools,
            this.tbFilter,
            this.toolStripSeparator3,
            this.tbInfo,
            this.tbHelp,
            this.toolStripSeparator2,
            this.tbUnits,
            this.toolStripSeparator1,
            this.tsbFMC,
            this.tsbPlot,
            this.tbFMC,
            this.tbPlot});
            this.tsSpreadSheet.Location = new System.Drawing.Point(0, 0);
            this.tsSpreadSheet.Name = "tsSpreadSheet";
            this.tsSpreadSheet.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsSpreadSheet.Size = new System.Drawing.Size(1390, 30);
            this.tsSpreadSheet.TabIndex = 0;
            // 
            // referenceButton
            // 
            this.referenceButton.Enabled = false;
            this.referenceButton.Image = global::LanmeTix.Properties.Resources.Reference;
            this.referenceButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.referenceButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.referenceButton.Name = "referenceButton";
            this.referenceButton.Size = new System.Drawing.Size(95, 27);
            this.referenceButton.Text = "PCM file";
            this.referenceButton.Visible = false;
            // 
            // tbTools
            // 
            this.tbTools.Image = global::LanmeTix.Properties.Resources.ColumnChooser;
            this.tbTools.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbTools.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbTools.Name = "tbTools";
            this.tbTools.Size = new System.Drawing.Size(99, 27);
            this.tbTools.Text = "Block list";
            this.tbTools.ToolTipText = "This button opens a dialog window where you can \r\nselect block to be shown in spr" +
    "eadsheet as coloumns.";
            this.tbTools.Click += new System.EventHandler(this.buttonFieldChooserForm_Click);
            // 
            // tbFilter
            // 
            this.tbFilter.Image = global::LanmeTix.Properties.Resources.Filter;
            this.tbFilter.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Size = new System.Drawing.Size(53, 27);
            this.tbFilter.Text = "Filter";
            this.tbFilter.Click += new System.EventHandler(this.buttonDataFilterForm_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 30);
            // 
            // tbInfo
            // 
            this.tbInfo.Image = global::LanmeTix.Properties.Resources.Tools;
            this.tbInfo.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.Size = new System.Drawing.Size(88, 27);
            this.tbInfo.Text = "Advanced";
            this.tbInfo.Click += new System.EventHandler(this.buttonOptions_Click);
            // 
            // tbHelp
            // 
            this.tbHelp.Image = ((System.Drawing.Image)(resources.GetObject("tbHelp.Image")));
            this.tbHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbHelp.Name = "tbHelp";
            this.tbHelp.Size = new System.Drawing.Size(96, 27);
            this.tbHelp.Text = "Load manual";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // tbUnits
            // 
            this.tbUnits.AutoToolTip = false;
            this.tbUnits.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbSI,
            this.tbCGS,
            this.toolStripSeparator4,
            this.tbAllBlocksOption});
            this.tbUnits.Image = ((System.Drawing.Image)(resources.GetObject("tbUnits.Image")));
            this.tbUnits.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbUnits.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbUnits.Name = "tbUnits";
            this.tbUnits.Size = new System.Drawing.Size(76, 27);
            this.tbUnits.Text = "Options";
            // 
            // tbSI
            // 
            this.tbSI.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbSI.Name = "tbSI";
            this.tbSI.Size = new System.Drawing.Size(141, 22);
            this.tbSI.Text = "Convert to SI";
            // 
            // tbCGS
            // 
            this.tbCGS.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbCGS.Name = "tbCGS";
            this.tbCGS.Size = new System.Drawing.Size(141, 22);
            this.tbCGS.Text = "Convert to CGS";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(138, 6);
            // 
            // tbAllBlocksOption
            // 
            this.tbAllBlocksOption.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbAllBlocksOption.Name = "tbAllBlocksOption";
            this.tbAllBlocksOption.Size = new System.Drawing.Size(141, 22);
            this.tbAllBlocksOption.Text = "Blocks By Col";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // tsbFMC
            // 
            this.tsbFMC.Image = global::LanmeTix.Properties.Resources._1479998187_line_chart1;
            this.tsbFMC.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbFMC.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tsbFMC.Name = "tsbFMC";
            this.tsbFMC.Size = new System.Drawing.Size(162, 27);
            this.tsbFMC.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("FMC_export");
            this.tsbFMC.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Export_overlay_diagnostics_for_FreeMaster_Compare");
            // 
            // tsbPlot
            // 
            this.tsbPlot.Image = global::LanmeTix.Properties.Resources._1479998187_line_chart1;
            this.tsbPlot.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbPlot.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tsbPlot.Name = "tsbPlot";
            this.tsbPlot.Size = new System.Drawing.Size(171, 27);
            this.tsbPlot.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Plotter");
            this.tsbPlot.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Plots_all_values_from_file_in_graphs_for_all_diagnostic_blocks_separately._Th" +
        "e_graphs_contain_information_about_min.,_avg._and_max._values_in_the_block._(*not" +
        "e_message)");
            // 
            // dgvDataSpreadSheet
            // 
            this.dgvDataSpreadSheet.AllowUserToAddRows = false;
            this.dgvDataSpreadSheet.AllowUserToDeleteRows = false;
            this.dgvDataSpreadSheet.AllowUserToResizeRows = false;
            this.dgvDataSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDataSpreadSheet.BackgroundColor = System.Drawing.Color.White;
            this.dgvDataSpreadSheet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvDataSpreadSheet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDataSpreadSheet.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvDataSpreadSheet.Location = new System.Drawing.Point(0, 33);
            this.dgvDataSpreadSheet.Name = "dgvDataSpreadSheet";
            this.dgvDataSpreadSheet.ReadOnly = true;
            this.dgvDataSpreadSheet.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDataSpreadSheet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDataSpreadSheet.Size = new System.Drawing.Size(1390, 373);
            this.dgvDataSpreadSheet.TabIndex = 1;
            this.dgvDataSpreadSheet.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.mDataGridView_RowStateChanged);
            this.dgvDataSpreadSheet.Scroll += new System.Windows.Forms.ScrollEventHandler(this.mDataGridView_Scroll);
            this.dgvDataSpreadSheet.SelectionChanged += new System.EventHandler(this.mDataGridView_SelectionChanged);
            // 
            // tSpSelectRows
            // 
            this.tSpSelectRows.BackColor = System.Drawing.SystemColors.Control;
            this.tSpSelectRows.GripMargin = new System.Windows.Forms.Padding(0);
            this.tSpSelectRows.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cbFilterOn,
            this.tbFilterValue,
            this.btResetFilter,
            this.btClearFilter});
            this.tSpSelectRows.Location = new System.Drawing.Point(0, 406);
            this.tSpSelectRows.Name = "tSpSelectRows";
            this.tSpSelectRows.Size = new System.Drawing.Size(1390, 30);
            this.tSpSelectRows.SizingGrip = false;
            this.tSpSelectRows.TabIndex = 2;
            // 
            // cbFilterOn
            // 
            this.cbFilterOn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilterOn.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbFilterOn.MaxDropDownItems = 20;
            this.cbFilterOn.Name = "cbFilterOn";
            this.cbFilterOn.Size = new System.Drawing.Size(160, 30);
            this.cbFilterOn.SelectedIndexChanged += new System.EventHandler(this.mFilterFieldComboBox_SelectedIndexChanged);
            // 
            // tbFilterValue
            // 
            this.tbFilterValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbFilterValue.MaxLength = 20;
            this.tbFilterValue.Name = "tbFilterValue";
            this.tbFilterValue.Size = new System.Drawing.Size(140, 30);
            this.tbFilterValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mFilterTextBox_KeyPress);
            this.tbFilterValue.TextChanged += new System.EventHandler(this.mFilteredTextBox_TextChanged);
            // 
            // btResetFilter
            // 
            this.btResetFilter.BackColor = System.Drawing.SystemColors.Control;
            this.btResetFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btResetFilter.Image = ((System.Drawing.Image)(resources.GetObject("btResetFilter.Image")));
            this.btResetFilter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btResetFilter.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btResetFilter.Name = "btResetFilter";
            this.btResetFilter.Size = new System.Drawing.Size(28, 28);
            this.btResetFilter.Text = "Clear";
            this.btResetFilter.Click += new System.EventHandler(this.mApplyFilterStyleButton_Click);
            // 
            // btClearFilter
            // 
            this.btClearFilter.BackColor = System.Drawing.SystemColors.Control;
            this.btClearFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btClearFilter.Image = ((System.Drawing.Image)(resources.GetObject("btClearFilter.Image")));
            this.btClearFilter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btClearFilter.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btClearFilter.Name = "btClearFilter";
            this.btClearFilter.Size = new System.Drawing.Size(28, 28);
            this.btClearFilter.Text = "Clear";
            this.btClearFilter.Click += new System.EventHandler(this.mRemoveFilterStyleButton_Click);
            // 
            // ofdPCMFileInput
            // 
            this.ofdPCMFileInput.DefaultExt = "csv";
            this.ofdPCMFileInput.FileName = "openFileDialog1";
            // 
            // tbFMC
            // 
            this.tbFMC.Image = global::LanmeTix.Properties.Resources._1479998187_line_chart1;
            this.tbFMC.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbFMC.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbFMC.Name = "tbFMC";
            this.tbFMC.Size = new System.Drawing.Size(173, 27);
            this.tbFMC.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("FMC_export");
            this.tbFMC.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Export_overlay_diagnostics_for_FreeMaster_Compare");
            // 
            // tbPlot
            // 
            this.tbPlot.Image = global::LanmeTix.Properties.Resources._1479998187_line_chart1;
            this.tbPlot.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbPlot.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbPlot.Name = "tbPlot";
            this.tbPlot.Size = new System.Drawing.Size(182, 27);
            this.tbPlot.Text = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Plotter");
            this.tbPlot.ToolTipText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("Plots_all_values_from_file_in_graphs_for_all_diagnostic_blocks_separately._Th" +
        "e_graphs_contain_information_about_min.,_avg._and_max._values_in_the_block._(*not" +
        "e_message)");
            // 
            // CALVERENDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1390, 436);
            this.Controls.Add(this.dgvDataSpreadSheet);
            this.Controls.Add(this.tSpSelectRows);
            this.Controls.Add(this.tsSpreadSheet);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "CALVERENDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "";
            this.Text = "PCM Data Collector";
            this.Load += new System.EventHandler(this.CALVERENDataForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CALVERENDataForm_KeyDown);
            this.tsSpreadSheet.ResumeLayout(false);
            this.tsSpreadSheet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataSpreadSheet)).EndInit();
            this.tSpSelectRows.ResumeLayout(false);
            this.tSpSelectRows.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
