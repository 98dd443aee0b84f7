/*
 * Worker-thread body that fills the survey form's measurements grid and, on success, posts a
 * localized information message and a divider to the system message log. Run always ends by
 * invoking the form's mPopulateSurveyThreadFinished delegate on the form's UI thread, as long as
 * the form has a window handle. The stop and stopped events are used only by ShouldIExit, which
 * polls for a stop request.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using ValtaVan.CALVERENData;

namespace ValtaVan.CALVERENThread
{
    public class SurveyPopulateThread
    {
        private ManualResetEvent mEventStop = null;
        private ManualResetEvent mEventStopped = null;
        private ValtaVan.SurveyForm.SurveyForm mSurveyForm = null;
        
        public SurveyPopulateThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, ValtaVan.SurveyForm.SurveyForm form)
        {
            mEventStop = eventStop;
            mEventStopped = eventStopped;
            mSurveyForm = form;
        }

        public void Run()
        {
            try
            {
                // A false result from the grid fill ends without a message.
                if (mSurveyForm.PopulateSurveyMeasurementsGrid())
                {
                    string txt = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("INFO_SURVEY_MEASUREMENTS_LOADED", "Survey measurements loaded.");
                    SystemMessageData.SytemMessageData.Instance.Text(txt, SystemMessageData.SytemMessageData.Message.Information);
                    SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Information);
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("An exception occurred! (SurveyPopulateThread.Run) ", ex);
            }
            finally
            {
                // Control.Invoke throws when no handle exists, so the callback is skipped for a
                // form without one.
                if (mSurveyForm != null && mSurveyForm.IsHandleCreated == true)
                {
                    mSurveyForm.Invoke(mSurveyForm.mPopulateSurveyThreadFinished, null);
                }
            }
        }

        private bool ShouldIExit()
        {
            try
            {
                // A zero timeout makes this an immediate check, and the stopped event is signalled
                // only once a stop has been requested.
                if (mEventStop.WaitOne(0, true))
                {
                    mEventStopped.Set();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("An exception occurred! (SurveyPopulateThread.ShouldIExit) ", ex);
                return false;
            }
        }
    }
}
