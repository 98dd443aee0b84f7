/*
 * Joins the survey page's controls to the shared survey data. Reading starts at the read button:
 * the details dialog hands its values to OnSurveyDetails, which stores them in
 * CALVERENData.SurveyData, and a wait popup follows only when the dialog ends with OK. Choosing a
 * survey in the list calls LoadData, and when the populating worker finishes, UpdateGrid binds the
 * result. A worker's finish can be deferred with WhenIdle so it runs from the page's message loop
 * once that loop is idle.
 */
using System;
using System.Windows.Forms;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using ValtaVan.ConnectionManager;
using ValtaVan.Event;

namespace ValtaVan.SurveyForm
{
    //==============================================================================
    // The members the pieces of the survey page call and no piece has: the
    // page's texts, the handlers that join its controls to the pieces (reading a
    // survey from the unit through the details dialog, showing the chosen survey,
    // the menus) and the survey shown
    //==============================================================================
    public partial class SurveyForm
    {
        #region Texts
        /// <summary>
        /// Each control text is looked up by a tag name, with an English text passed as the second
        /// argument. The export button and the export menu item share the tag "SurveyForm_Export",
        /// so they always show the same word.
        /// </summary>
        private void SetControlTranslations()
        {
            btnSaveSurvey.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Read", "Read");
            tbtnDelete.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Delete", "Delete");
            btnReferenceSetting.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Reference", "Reference");
            btnGPSDistanceSetting.Text = LanguageData.Instance.GetTagFromName("SurveyForm_GpsDistance", "GPS Distance");
            btnExportSurvey.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Export", "Export");
            // This item's tag name is the English text itself, not a "SurveyForm_" name like the
            // others.
            mnuItem2.Text = LanguageData.Instance.GetTagFromName("Save to Excel", "Save to Excel");
            mnuItem4.Text = LanguageData.Instance.GetTagFromName("SurveyForm_ExportFileName", "File name");
            mnuExportSN.Text = LanguageData.Instance.GetTagFromName("SurveyForm_ExportSN", "Serial number");
            mnuExportDate.Text = LanguageData.Instance.GetTagFromName("SurveyForm_ExportDate", "Date");
            mnuExportAll.Text = LanguageData.Instance.GetTagFromName("SurveyForm_ExportAll", "Serial number and date");
            mnuKmlOptions.Text = LanguageData.Instance.GetTagFromName("SurveyForm_KmlOptions", "KML options...");
            btnView.Text = LanguageData.Instance.GetTagFromName("SurveyForm_View", "View");
            mnuFieldChooser.Text = LanguageData.Instance.GetTagFromName("SurveyForm_FieldChooser", "Field chooser...");
            btnFile.Text = LanguageData.Instance.GetTagFromName("SurveyForm_File", "File");
            mnuSaveSurvey.Text = LanguageData.Instance.GetTagFromName("SurveyForm_ReadFromUnit", "Read from the unit...");
            mnuImportSurvey.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Import", "Import certificate...");
            mnuExportSurvey.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Export", "Export");
            btnHelp.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Help", "Help");
            btnRefresh.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Refresh", "Refresh");
            btnFilter.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Filter", "Filter");
            btnClearFilter.Text = LanguageData.Instance.GetTagFromName("SurveyForm_ClearFilter", "Clear the filter");
            btnFind.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Find", "Find");
            btnClear.Text = LanguageData.Instance.GetTagFromName("SurveyForm_Clear", "Clear");
        }

        private void SetToolTipTranslations()
        {
            btnSaveSurvey.ToolTipText = LanguageData.Instance.GetTagFromName("SurveyForm_ReadTip", "Reads the surveys of the connected unit");
            tbtnDelete.ToolTipText = LanguageData.Instance.GetTagFromName("SurveyForm_DeleteTip", "Deletes the selected rows");
            btnReferenceSetting.ToolTipText = LanguageData.Instance.GetTagFromName("SurveyForm_ReferenceTip", "Sets the reference of the selected rows");
            btnGPSDistanceSetting.ToolTipText = LanguageData.Instance.GetTagFromName("SurveyForm_GpsDistanceTip", "Works out the distances between the selected points");
            btnExportSurvey.ToolTipText = LanguageData.Instance.GetTagFromName("SurveyForm_ExportTip", "Exports the selected rows");
            btnFilter.ToolTipText = LanguageData.Instance.GetTagFromName("SurveyForm_FilterTip", "Shows only the surveys whose name contains a text");
            txtSearch.ToolTipText = LanguageData.Instance.GetTagFromName("SurveyForm_SearchTip", "Shows the rows whose column matches the text (* for any text)");
        }

        /// <summary>
        /// Blanks the survey label, the selected-row count and the general status text, and hides
        /// the clear-filter button; any filter it stood for is not touched here.
        /// </summary>
        private void ResetMenus()
        {
            lblSurvey.Text = string.Empty;
            btnClearFilter.Visible = false;
            lblSelectedRows.Text = string.Empty;
            General_Tsl.Text = string.Empty;
        }
        #endregion

        #region The survey shown
        // the survey list's item shown in the grid
        private string SurveyFilePath
        {
            // This is the combo box's text, which can differ from a selected item.
            get { return cmbSurveys.Text; }
        }

        // the survey a KML export names
        private string TransmitterCallerFilter
        {
            // This reads the same combo text as SurveyFilePath, so the two always agree.
            get { return cmbSurveys.Text; }
        }

        private void OnFilterFieldChanged(object sender, EventArgs e)
        {
            try
            {
                // A SelectedIndex of -1 means no list item is chosen, so text typed into the box
                // alone does not trigger a load.
                if (cmbSurveys.SelectedIndex != -1)
                {
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm.OnFilterFieldChanged", ex);
            }
        }

        private void OnPopulateSurveyThreadFinished()
        {
            // UpdateGrid also closes the populate wait dialog, so this has to run once for each
            // populate.
            UpdateGrid();
        }

        private void UpdateDataGridColumns(object sender, EventArgs e)
        {
            OnFilterFieldChanged(sender, e);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // The survey name is kept before the list is rebuilt, because CreateSurveyList can
                // change the combo's text.
                string szCurrentSurvey = cmbSurveys.Text;
                CreateSurveyList();
                // The old survey is put back only if the rebuilt list still holds it; otherwise
                // the combo keeps whatever the rebuild left.
                if (cmbSurveys.Items.Contains(szCurrentSurvey))
                {
                    cmbSurveys.Text = szCurrentSurvey;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm.btnRefresh_Click", ex);
            }
        }
        #endregion

        #region Reading the unit's surveys
        //===========================================================================
        // Ask for the survey's details, then read the unit (a unit with a clock
        // dates its points itself)
        //===========================================================================
        private void btnSaveSurvey_Click(object sender, EventArgs e)
        {
            try
            {
                using (EditSurveyDetailsForm.EditSurveyDetailsForm details = new EditSurveyDetailsForm.EditSurveyDetailsForm())
                {
                    // The dialog gets the unit header's clock flag and the callback that stores
                    // the entered details.
                    details.Initialise(ProductTypeInfo.Instance.UnitHeader.MmcsdRtcEnabled, new SurveyDetailsEventHandler(OnSurveyDetails));
                    if (details.ShowDialog(this) == DialogResult.OK)
                    {
                        // The wait popup appears only after OK, so a cancelled dialog leaves
                        // SurveyData unchanged, as long as OnSurveyDetails was not called.
                        popUpPleaseWait();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm.btnSaveSurvey_Click", ex);
            }
        }

        private void OnSurveyDetails(object source, SurveyDetailsEventArgs e)
        {
            // Clear runs first so it cannot wipe the description, delete flag and time set just
            // after it; the singleton is shared, so a new read replaces the previous details.
            CALVERENData.SurveyData.Instance.Clear();
            CALVERENData.SurveyData.Instance.SurveyDescription = e.mszText;
            CALVERENData.SurveyData.Instance.DeleteData = e.mbDeleteData;
            CALVERENData.SurveyData.Instance.DateTime = e.mDateTime;
        }

        // the file menu's read and export follow the buttons
        private void btnSaveSurvey_EnabledChanged(object sender, EventArgs e)
        {
            // This mirrors the button's enabled state, so the file menu can never start a read the
            // button would refuse.
            mnuSaveSurvey.Enabled = btnSaveSurvey.Enabled;
        }

        private void btnExportSurvey_EnabledChanged(object sender, EventArgs e)
        {
            mnuExportSurvey.Enabled = btnExportSurvey.Enabled;
        }

        private void mnuExportSurvey_Click(object sender, EventArgs e)
        {
            // The menu item opens the button's drop-down, so both offer the same export choices.
            btnExportSurvey.ShowDropDown();
        }
        #endregion

        //===========================================================================
        // Run a worker's finish once the page's message loop is idle: a worker
        // that ends while its wait dialog is still being put up (mono maps the
        // dialog in a loop of its own) would close the dialog before it shows,
        // and the dialog would then wait for ever
        //===========================================================================
        private void WhenIdle(MethodInvoker finish)
        {
            // The handler is declared as null first so the anonymous method can refer to itself
            // and unsubscribe.
            EventHandler idle = null;
            idle = delegate
            {
                // The handler removes itself before calling finish, so finish runs once, on the
                // first idle, and not on every later idle.
                Application.Idle -= idle;
                finish();
            };
            Application.Idle += idle;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The page's Tag is passed to LaunchHelp as its text.
            CALVERENCommon.Utilities.Utilities.LaunchHelp(Tag.ToString());
        }
    }
}
