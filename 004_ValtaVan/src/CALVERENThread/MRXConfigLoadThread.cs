/*
 * Rebuilds the shared configuration held by CALVERENData.Instance.ConfigData from web-service
 * records and saves it. Run clears the old data, then loads the version record, menus, markers and
 * marker modes in that order, and stops at the first step that reports failure. ConfigData.Write
 * runs only if every step succeeds. Whatever the outcome, a completion message is posted, and the
 * form's mLoadMRXConfigThreadFinished delegate is called through Invoke, so it runs on the form's
 * own thread.
 */
using System;
using System.Data;
using CALVERENCommon;
using CALVERENCommon.CommonData;
using ValtaVan.SystemMessageData;
using ValtaVan.MenuForm;
using CALVERENCommon.CALVERENData;
using CALVERENCommon.LanguageData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.WebServiceInterface;
using CALVERENCommon.CALVERENConfigData;
using CALVERENCommon.CALVERENWebServerClass;
using System.Threading;

namespace ValtaVan.CALVERENThread
{
    using CALVERENData = CALVERENCommon.CALVERENData.CALVERENData;
    public class MRXConfigLoadThread
    {
        private ManualResetEvent mEventStop = null;
        private ManualResetEvent mEventStopped = null;

        /// <summary>
        /// May be null, in which case Run finishes without notifying any form.
        /// </summary>
        MenuForm.MenuForm mForm = null;

        // This constructor sets up the event objects and the form to notify. 
        public MRXConfigLoadThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, MenuForm.MenuForm form)
        {
            mEventStop = eventStop;
            mEventStopped = eventStopped;
            mForm = form;
        }

        // Main method that drives the thread
        public void Run()
        {
            // ConfigData is cleared first so that records from an earlier load are not appended
            // to; each early return below still passes through the finally block.
            try
            {
                // Clear MRX Config Data
                CALVERENData.Instance.ConfigData.Clear();

                // Load Version
                if (LoadVersion() != 0)
                {
                    // LoadVersion signals success with 0, while the three loaders below signal
                    // success with 1.
                    return;
                }

                // Load Menu Data
                if (LoadMenuData() != 1)
                {
                    // Returning here skips Write, so rows already added stay in memory but are not
                    // written.
                    return;
                }

                // Load Marker Data
                if (LoadMarkerData() != 1)
                {
                    return;
                }

                // Load MarkerMode Data
                if (LoadMarkerModeData() != 1)
                {
                    return;
                }

                // Write Config Data only when all of it was loaded
                CALVERENData.Instance.ConfigData.Write();
            }
            catch (Exception exception)
            {
                // The loaders catch their own exceptions, so this mostly sees failures from Clear
                // or Write; the finally block runs either way.
                ExceptionLog.Instance.Write("Error in CALVERENThread-MRXConfigLoadThread-Run.", exception);
            }
            finally
            {
                // Runs after success, early return and exception alike, so the user always gets
                // the completion message.
                string msg = LanguageData.Instance.GetTagFromName("Msg_14C7EAD6868E4D88B2DF7A9A5F492596", "");
                SytemMessageData.Instance.Text(msg, SytemMessageData.Message.Information);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

                if (mForm != null)
                {
                    // Invoke needs a window handle, so the form is only notified once its handle
                    // exists; Invoke blocks until the delegate has run on the form's thread.
                    if (mForm.IsHandleCreated == true)
                    {
                        object result_;
                        result_ = mForm.Invoke(mForm.mLoadMRXConfigThreadFinished);
                    }
                }
            }
        }

        private bool ShouldStop()
        {
            try
            {
                if (mEventStop.WaitOne(0, true))
                {
                    // Tell that it is stopped
                    mEventStopped.Set();
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Thread_WaitOne_", exception);
                return false;
            }
        }

        /// <summary>
        /// Returns -1 only when GetVersionRecord reports -1, and 0 otherwise, including after a
        /// logged exception, in which case this call leaves ConfigData.Version unset.
        /// </summary>
        private int LoadVersion()
        {
            int result = 0;
            try
            {
                int status = 0;
                int TotalVersions = 0;
                int TreeVersion = 0;
                int index = 0;
                int sort = 0;
                int build = 0;
                string display = string.Empty;
                string time = string.Empty;
                string text = string.Empty;

                // The filter chooses which version record the service returns and is also stored
                // in the Version object.
                string filter = "Mobile Device";

                if (WebServiceInterface.Instance.GetVersionRecord(filter, status, ref TreeVersion, ref TotalVersions, ref index,
                    ref sort, ref build, ref display, ref time, ref text) == -1)
                {
                    // text is filled through ref by the service call and carries its error message
                    // here.
                    SytemMessageData.Instance.Text(text, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                    return -1;
                }

                // Convert.ToByte and Convert.ToInt16 throw OverflowException for values outside
                // 0–255 or −32768–32767, for example an index of 300; the catch below logs it.
                CALVERENCommon.CommonData.Version version = new CALVERENCommon.CommonData.Version(Convert.ToByte(index), Convert.ToByte(sort), Convert.ToInt16(build),
                    Convert.ToInt16(TreeVersion), Convert.ToInt16(TotalVersions),
                    time, display, filter, string.Empty);

                CALVERENData.Instance.ConfigData.Version = version;
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Load Version Excepion.", exception);
            }

            return result;

        }
        // This function loads the MRX Menu Data

        private int LoadMenuData()
        {
            // Returns 1 when the service call did not return -1 and every row was added, otherwise
            // 0; an empty table still yields 1.
            int result = 0;
            try
            {

                DataTable tabMenu = new DataTable();
                tabMenu.TableName = "Menus";
                string text = string.Empty;

                if (WebServiceInterface.Instance.GetAllMenuRecords(ref tabMenu, ref text) != -1)
                {
                    // Columns are read by position: 0 ID, 1 PageID, 2 OptionID, 3 WidgetID. A
                    // DBNull or non-numeric cell makes Convert.ToInt32 throw, which leaves earlier
                    // rows added and returns 0.
                    foreach (DataRow row in tabMenu.Rows)
                    {
                        MenuData data = new MenuData();
                        data.ID = Convert.ToInt32(row[0]);
                        data.PageID = Convert.ToInt32(row[1]);
                        data.OptionID = Convert.ToInt32(row[2]);
                        data.WidgetID = Convert.ToInt32(row[3]);

                        CALVERENData.Instance.ConfigData.AddMenuData(data);
                    }

                    result = 1;
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Load Menu Data Exception.", exception);
            }

            return result;
        }

        // This function loads the MRX Marker Data
        private int LoadMarkerData()
        {
            // Same 1/0 contract as LoadMenuData.
            int result = 0;
            try
            {

                DataTable tabMarker = new DataTable();
                tabMarker.TableName = "Markers";
                string text = string.Empty;

                if (WebServiceInterface.Instance.GetAllMarkerRecords(ref tabMarker, ref text) != -1)
                {
                    // Columns by position: 0 ID, 1 Marker text, 2 Value.
                    foreach (DataRow row in tabMarker.Rows)
                    {
                        MarkerData data = new MarkerData();
                        data.ID = Convert.ToInt32(row[0]);
                        data.Marker = row[1].ToString();
                        data.Value = Convert.ToInt32(row[2]);

                        CALVERENData.Instance.ConfigData.AddMarkerData(data);
                    }

                    result = 1;
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Load Marker Data Exception.", exception);
            }

            return result;
        }

        // This function loads the MRX MarkerMode Data
        private int LoadMarkerModeData()
        {
            // Same 1/0 contract as LoadMenuData.
            int result = 0;
            try
            {

                DataTable tabMarkerMode = new DataTable();
                tabMarkerMode.TableName = "MarkerModes";
                string text = string.Empty;

                if (WebServiceInterface.Instance.GetAllMarkerModeRecords(ref tabMarkerMode, ref text) != -1)
                {
                    // Columns by position: 0 ID, 1 ModeID, 2 MarkerID, 3 AdcSample, 4
                    // RepeatControl.
                    foreach (DataRow row in tabMarkerMode.Rows)
                    {
                        MarkerModeData data = new MarkerModeData();
                        data.ID = Convert.ToInt32(row[0]);
                        data.ModeID = Convert.ToInt32(row[1]);
                        data.MarkerID = Convert.ToInt32(row[2]);
                        data.AdcSample = Convert.ToInt32(row[3]);
                        data.RepeatControl = Convert.ToInt32(row[4]);
                        CALVERENData.Instance.ConfigData.AddMarkerModeData(data);
                    }

                    result = 1;
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Load MarkerMode Data Exception.", exception);
            }

            return result;
        }
    }
}
