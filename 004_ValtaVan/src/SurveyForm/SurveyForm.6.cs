using System;
using System.Configuration;
using System.IO.Ports;
using System.Management;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;


using ValtaVan;
using ValtaVan.PleaseWaitForm;
using ValtaVan.MessageShow;
using ValtaVan.TreeForm;
using ValtaVan.RecorderConfigurationForm;
using ValtaVan.NotMonitoringListForm;
using ValtaVan.ResultViewerForm;
using ValtaVan.ReportForm;
using ValtaVan.ResultForm;

using CustomFrequenciesControl;
using CALVERENCommon;
using CALVERENCommon.CommbineData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.Configuration;

namespace ValtaVan.SurveyForm
{
    public partial class SurveyForm : UserControl
    {
        private void LoadData()
        {
            try
            {
                mDtgvMain.DataSource = null;
                mDtgvMain.Rows.Clear();
                bool tBResetEventSet = mWaitCancelEvent.Reset();
                bool tReset = mWaitReadRecordInfoEvent.Reset();
                mThread = new Thread(ThreadLoadData);
                mThread.Name = "Configuration form : ThreadLoadData";
                mThread.Start();
                String mString = LanguageData.Instance.GetTagFromName("Wait", "UI_PLEASE_WAIT");
                mPlsWaitForm.SetText(mString);
                DialogResult tResult = mPlsWaitForm.ShowDialog(); 
            }
            catch(ObjectDisposedException mObjectDisposed)
            {
                ExceptionLog.Instance.Write("jjkkjh ", mObjectDisposed);
                mPlsWaitForm = new PleaseWaitForm.PleaseWaitForm();
                String mString = LanguageData.Instance.GetTagFromName("Wait", "UI_PLEASE_WAIT");
                mPlsWaitForm.SetText(mString);
                DialogResult tResult = mPlsWaitForm.ShowDialog(); 
            }
            catch (Exception mException)
            {
                ExceptionLog.Instance.Write("jjkkjh ", mException);
            }
        }
    }
}
