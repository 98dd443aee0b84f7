/*
 * Shows a small dialog whose text box starts at the caller's current filter, so Initialise must
 * run before the dialog is shown. On load the captions are swapped for translated ones, with the
 * designer's English as the fallback. OK trims the text, passes it to the handler if there is one,
 * and closes with DialogResult.OK. Cancel closes through the designer's CancelButton wiring and
 * raises nothing.
 */
using System;
using System.Windows.Forms;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using ValtaVan.Event;

namespace ValtaVan.FilterForm
{
    //==============================================================================
    // Asks for the text that a list is filtered by; OK hands it to the caller's
    // FilterEventHandler (an empty text clears the filter)
    //==============================================================================
    public partial class FilterForm : Form
    {
        /// <summary>
        /// Stays null until Initialise sets it. While it is null, OK still closes the dialog but
        /// reports no filter.
        /// </summary>
        private FilterEventHandler mFilterEvent;

        public FilterForm()
        {
            InitializeComponent();
        }

        //===========================================================================
        // The filter shown now and who gets the new one
        //===========================================================================
        public void Initialise(string szFilterText, FilterEventHandler filterEvent)
        {
            mFilterTextBox.Text = szFilterText;
            mFilterEvent = filterEvent;
        }

        private void FilterForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Each lookup passes its default text. If one lookup throws, the exception is
                // logged and the captions after it keep their designer text.
                Text = LanguageData.Instance.GetTagFromName("FilterFormTitle", "Filter");
                mFilterLabel.Text = LanguageData.Instance.GetTagFromName("FilterFormText", "Show the lines that contain:");
                mOKButton.Text = LanguageData.Instance.GetTagFromName("OkBtnText", "OK");
                mCancelButton.Text = LanguageData.Instance.GetTagFromName("CancelBtnText", "Cancel");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("FilterForm.FilterForm_Load", ex);
            }
        }

        private void mOKButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (mFilterEvent != null)
                {
                    // The text is trimmed, so "  pump  " is sent as "pump" and a box holding only
                    // spaces sends an empty string.
                    mFilterEvent(this, new FilterEventArgs(mFilterTextBox.Text.Trim()));
                }
                // If the handler throws, these two lines are skipped: the exception is logged and
                // the dialog stays open.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("FilterForm.mOKButton_Click", ex);
            }
        }
    }
}
