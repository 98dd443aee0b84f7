/*
 * Reloads the survey grid: it clears the grid, starts PopulateThreadStart on a new thread and
 * shows a modal please-wait dialog while that thread runs.
 */
using System;
using System.Configuration;
using System.IO.Ports;
using System.Management;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;


using ValtaVan;
using ValtaVan.PleaseWaitForm;

using CustomFrequenciesControl;
using CALVERENCommon;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;

namespace ValtaVan.SurveyForm
{
    public partial class SurveyForm : UserControl
    {
        private void LoadData()
        {
            try
            {
                // The data source is detached first, because Rows.Clear throws on a data-bound
                // DataGridView.
                dgSurveyData.DataSource = null;
                dgSurveyData.Rows.Clear();
                // Both events are reset before the thread starts, so it never sees a stop or
                // stopped signal left over from an earlier run.
                m_PopulateSurveyStopEvent.Reset();
                m_PopulateSurveyStoppedEvent.Reset();
                m_PopulateSurveyThread = new Thread(PopulateThreadStart);
                m_PopulateSurveyThread.Name = "Configuration form : PopulateThreadStart";
                m_PopulateSurveyThread.Start();
                String mString = LanguageData.Instance.GetTagFromName("Wait", "UI_PLEASE_WAIT");
                m_PopulatePleaseWaitForm.SetText(mString);
                // ShowDialog blocks this call until the dialog is closed.
                m_PopulatePleaseWaitForm.ShowDialog();
            }
            catch(ObjectDisposedException mObjectDisposed)
            {
                ExceptionLog.Instance.Write("jjkkjh ", mObjectDisposed);
                // A disposed wait form is replaced by a new one, which is then shown. A worker
                // thread that has already started is not restarted.
                m_PopulatePleaseWaitForm = new PleaseWaitForm.PleaseWaitForm();
                String mString = LanguageData.Instance.GetTagFromName("Wait", "UI_PLEASE_WAIT");
                m_PopulatePleaseWaitForm.SetText(mString);
                m_PopulatePleaseWaitForm.ShowDialog();
            }
            catch (Exception mException)
            {
                ExceptionLog.Instance.Write("jjkkjh ", mException);
            }
        }
    }
}
