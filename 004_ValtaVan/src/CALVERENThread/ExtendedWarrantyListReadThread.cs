/*
 * Worker-thread body that fetches all extended warranty records from the web service and keeps
 * those whose user column matches the user stored in the registry. The kept rows fill the shared
 * ExtendedWarrantyListData list. Run wraps the read with start and finish messages to the system
 * message pad. In its finally block it sends a completion callback to the waiting form on that
 * form's UI thread. The stop and stopped events passed in are read only by readAllFlags, which
 * polls the stop request without blocking.
 */
using System;
using CALVERENCommon.CommonData;
using CALVERENCommon.Constants;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.WebServiceInterface;
using ValtaVan.CALVERENData;
using ValtaVan.SystemMessageData;
using ValtaVan.UserAccountForm;
using System.Data;
using System.Threading;
using CALVERENCommon.LanguageData;

namespace ValtaVan.CALVERENThread
{
    //==============================================================================
    // Main Class
    //==============================================================================
    public class ExtendedWarrantyListReadThread
    {
        /// <summary>
        /// Shared with the thread's owner: the owner signals eventStop, and this class signals
        /// eventStopped after seeing it.
        /// </summary>
        private ManualResetEvent eventStop;
        private ManualResetEvent eventStopped;
        /// <summary>
        /// May be null, in which case completion is not reported to any form.
        /// </summary>
        private UserAccountForm.UserAccountForm waitForm;

        //==========================================================================
        // Constructor
        //==========================================================================
        public ExtendedWarrantyListReadThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, UserAccountForm.UserAccountForm form)
        {
            this.eventStop = eventStop;
            this.eventStopped = eventStopped;
 
            waitForm = form;
        }

        //===========================================================================
        // Function to handle the extended warranty list read thread
        //===========================================================================
        public void Run()
        {
            try
            {
                // The lookup key joins this object's ToString, which by default is the full type
                // name, with the tag constant; the second argument supplies a default text.
                string message = LanguageData.Instance.GetTagFromName(this.ToString() + Constants.LanguageExtendedWarrantyListThreadStarted,
                                                                  Constants.LanguageDefaultExtendedWarrantyListThreadStarted);
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);

                ReadExtendedWarrantyListHistory();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ExtendedWarrantyListReadThread.Run()", ex);
            }
            finally
            {
                // Runs whether or not the read succeeded, so the finish message and divider always
                // follow the start message.
                string messageFinished = LanguageData.Instance.GetTagFromName(this.ToString() + Constants.LanguageExtendedWarrantyListThreadFinished,
                                                                     Constants.LanguageDefaultExtendedWarrantyListThreadFinished);
                SytemMessageData.Instance.Text(messageFinished, SytemMessageData.Message.Information);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

                // handle form window events
                if (null != waitForm)
                {
                    // Invoke needs a window handle; without one the callback is skipped and the
                    // form is not told the read finished. Invoke is synchronous, so this thread
                    // waits until the form has run the callback.
                    if (waitForm.IsHandleCreated == true)
                    {
                        waitForm.Invoke(waitForm.mReadExtendedWarrantyListThreadFinished);
                    }
                }
            }
        }

        //===========================================================================
        // Function to read the extended warranty list of the current user
        //===========================================================================
        private void ReadExtendedWarrantyListHistory()
        {
            try
            {
                // The shared list is emptied first, so after a failure it holds only the records
                // added before it.
                ExtendedWarrantyListData.Instance.Clear();

                // The user name used for filtering comes from the registry, not from the form.
                User user = new User();
                user.ReadFromRegistry();

                string errorMessage = string.Empty;

                DataTable historyDataTable = new DataTable();
                historyDataTable.TableName = "SerialNumberList";
                // The service fills the table with every user's records; the rows are filtered
                // locally below.
                WebServiceInterface.Instance.GetAllExtendedWarrantyRecords(ref historyDataTable, ref errorMessage);
                DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();

                foreach (DataRow historyDataRow in historyDataTable.Rows)
                {
                    // Column 1 holds the user name and is compared ignoring case; rows for other
                    // users are skipped. Columns 0, 2, 3 and 4 give the ID, serial number,
                    // purchase date and registration date.
                    if (String.Compare(historyDataRow[1].ToString(), user.UserName, true) == 0)
                    {
                        ExtendedWarrantyListRecord extendedwarrantyListRecord = new ExtendedWarrantyListRecord();
                        extendedwarrantyListRecord.ID = Convert.ToInt32(historyDataRow[0].ToString());
                        extendedwarrantyListRecord.User = historyDataRow[1].ToString();
                        extendedwarrantyListRecord.SerialNumber = historyDataRow[2].ToString();
                        // Dates must match the exact month/day/year pattern with a 12-hour clock;
                        // a null provider means the current culture supplies the AM/PM
                        // designators. A row that fails to parse throws out of the loop, so later
                        // rows are not read.
                        extendedwarrantyListRecord.PurchaseDate = DateTime.ParseExact(historyDataRow[3].ToString(), "M/d/yyyy h:mm:ss tt", null);
                        extendedwarrantyListRecord.RegistrationDate = DateTime.ParseExact(historyDataRow[4].ToString(), "M/d/yyyy h:mm:ss tt", null);

                        ExtendedWarrantyListData.Instance.ExtendedWarrantyList.Add(extendedwarrantyListRecord);
                    }
                }

                // Empties the table once its matching rows have been copied into records.
                historyDataTable.Clear();
            }
            catch (Exception ex)
            {
                // Errors from the service call or a row conversion are logged and not rethrown, so
                // Run still reports completion.
                ExceptionLog.Instance.Write("ExtendedWarrantyListReadThread.ReadExtendedWarrantyListHistory()", ex);
            }
        }

        //===========================================================================
        // Function to read all flags 
        //===========================================================================
        private bool readAllFlags()
        {
            try
            {
                // A zero timeout polls the stop event without waiting; when it is set,
                // eventStopped is signalled so the owner knows the request was seen, and true is
                // returned.
                if (eventStop.WaitOne(0, true))
                {
                    eventStopped.Set();
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ExtendedWarrantyListReadThread.readAllFlags()", ex);
                return false;
            }
        }
    }
}
