/*
 * Starts a background worker that runs a WatchdogProcess, asks the user to confirm before running
 * an update, and exports the grid's selected visible rows to the work file. The worker thread and
 * the form share two reset objects and the group-view flag. Output picks a writer from the work
 * file's extension: semicolon files are written directly, CSV and TXT are written in semicolon
 * form under a temporary extension and then converted, and any other extension goes to XML. The
 * semicolon writer does the actual row work and updates the please-wait form while it runs. Every
 * method catches and logs its own exceptions, so none reach the caller.
 */
#region Reference

using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Text;
using CALVERENCommon.CommonData;
using CALVERENCommon.Event;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.TableInfo;
using CALVERENCommon.Utilities;
using ValtaVan.PleaseWaitForm;
using LanmeTix.Event;
using SyteVik;
using CALVERENCommon.ImportImageInfo;
using LanmeTix.WatchdogProcess;

#endregion Reference

namespace LanmeTix
{
    public partial class CALVERENDataForm : Form
    {
        /// <summary>
        /// called to begin watching for log entries
        /// </summary>
        private void BeginWatchdogProcess()
        {
            // Both shared objects are reset before the worker is created, so the new thread starts
            // from a cleared state and not from a signal left by an earlier run.
            try
            {
                //  event reset
                bool bResult = mLoggAnalysisThreadSignal.Reset();
                bResult = mLoggAnalysisCancelSignal.Reset();

                //  create thread object
                mLoggAnalysisThread = new Thread(new ThreadStart(WatchdogProcess));

                //  set thread property
                mLoggAnalysisThread.Name = "LanmeTix.WatchdogProcess";
                // As a background thread, the worker does not keep the process alive once all
                // foreground threads, such as the UI thread, have ended.
                mLoggAnalysisThread.IsBackground = true;

                //  start thread
                mLoggAnalysisThread.Start();
            }
            catch (Exception ex)
            {
                // If creating or starting the thread fails, the failure is only logged and no
                // worker runs.
                ExceptionLog.Instance.Write("CALVERENDataForm.BeginWatchdogProcess", ex);
            }
        }

        /// <summary>
        /// called to get information from log and display it in the grid
        /// </summary>
        private void WatchdogProcess()
        {
            try
            {
                // This runs on the worker thread and receives the same two objects that
                // BeginWatchdogProcess reset. It also gets this form and the group-view flag as
                // read at this moment.
                WatchdogProcess.WatchdogProcess apWatchdogProcess = new WatchdogProcess.WatchdogProcess(mLoggAnalysisThreadSignal,
                                                                        mLoggAnalysisCancelSignal,
                                                                        this,
                                                                        m_bIsPcmXMode);
                apWatchdogProcess.Run();
            }
            catch (Exception ex)
            {
                // Catching here matters because an unhandled exception on a worker thread would
                // end the whole process.
                ExceptionLog.Instance.Write("CALVERENDataForm.WatchdogProcess", ex);
            }
        }

        /// <summary>
        /// called to get information from log and display it in the grid
        /// </summary>
        public void UpdateData()
        {
            try
            {
                //  output messagebox
                string szCption = LanguageData.Instance.GetTagFromName(TableInfoTable.LanguageCaptionInformation,
                                                                       TableInfoTable.LanguageMessageConfirm);

                string szMessage = LanguageData.Instance.GetTagFromName(TableInfoTable.LanguageCaptionFormLanmeTix,
                                                                        TableInfoTable.LanguageMessageProcessConfirm +
                                                                        Environment.NewLine + Environment.NewLine +
                                                                        TableInfoTable.LanguageMessageConfirmUpdate);

                // Only a Yes answer runs ExecuteUpdate; No or closing the dialog leaves the data
                // untouched.
                if (MessageBox.Show(this, szMessage, szCption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    //  update process
                    DCGetData();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.UpdateData", ex);
            }
        }

        /// <summary>
        /// called to Output
        /// </summary>
        public void Output()
        {
            try
            {
                // The same event args carry the work file path to whichever writer is chosen
                // below.
                OutputEventArgs oe = new OutputEventArgs(m_ConfigurationFilename);

                string szExtension = Path.GetExtension(m_ConfigurationFilename);
                // The extension is matched whatever its case.
                if (0 == String.Compare(szExtension, ImportDataImageFile.SemiFile, StringComparison.OrdinalIgnoreCase))
                {
                    //  semicolon format 
                    OutputSemicolon(this, oe);
                }
                else if (0 == String.Compare(szExtension, ImportDataImageFile.CSVFile, StringComparison.OrdinalIgnoreCase) || 
                         0 == String.Compare(szExtension, ImportDataImageFile.TXTFile, StringComparison.OrdinalIgnoreCase))
                {
                    //  comma & tab format 
                    OutputCommaTab(this, oe);

                }
                else
                {
                    //  xml format 
                    OutputXML(this, oe);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.Output", ex);
            }
        }

        /// <summary>
        /// called to OutputSemicolon
        /// </summary>
        private void OutputSemicolon(object sender, OutputEventArgs oe)
        {
            try
            {
                // Passing false overwrites any existing file, and Encoding.Default writes in the
                // system's ANSI code page.
                StreamWriter apStreamWriter = new StreamWriter(oe.mszFile, false, Encoding.Default);

                //  Create an output string.
                string szOutputString = String.Empty;
                // Each visible header is followed by the current culture's list separator, which
                // may be a comma rather than a semicolon. With headers A and B and separator ";",
                // the loop builds "A;B;" and StripEnd trims it to "A;B".
                for (int i = 0; i < dgvDataSpreadSheet.Columns.Count; i++)
                {
                    //  Use only visible columns.
                    if (true == dgvDataSpreadSheet.Columns[i].Visible)
                    {
                        szOutputString += dgvDataSpreadSheet.Columns[i].HeaderText +
                                          Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
                    }
                }
                //  Delete extra blanks.
                szOutputString = Utilities.StripEnd(szOutputString, Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator);
                apStreamWriter.WriteLine(szOutputString);

                //  get output message box string
                string szMessage = String.Empty;
                // RowCount includes hidden and unselected rows, so progress counts rows scanned,
                // not rows written.
                int iTargetProgress = dgvDataSpreadSheet.RowCount;

                //  get date format
                DateFormat aeDateFormat = CALVERENRegistry.Instance.GetDateFormat();

                //  Create an output string.
                for (int i = 0; i < dgvDataSpreadSheet.RowCount; i++)
                {
                    // The message is refreshed every tenth row. With 25 rows it shows "/25" first,
                    // because "#,###" formats 0 as an empty string, then "10/25" and "20/25". The
                    // closing message after the loop shows "25/25".
                    if (0 == (i % 10))
                    {
                        //  get output message box string
                        szMessage = String.Format("{0:#,###}/{1:#,###}", i, iTargetProgress);

                        //  Display the message.
                        mPleaseWaitForm.SetText(szMessage);
                    }

                    //  Output a visible row.
                    if (dgvDataSpreadSheet.Rows[i].Visible)
                    {
                        //  Output the selected row.
                        if (dgvDataSpreadSheet.Rows[i].Selected)
                        {
                            // Each written row starts from an empty string, so nothing carries
                            // over from the header or from earlier rows.
                            szOutputString = String.Empty;
                            // Cells are walked by index and matched to Columns[j], so each cell
                            // index must line up with its column index.
                            for (int j = 0; j < dgvDataSpreadSheet.Rows[i].Cells.Count; j++)
                            {
                                //  Output only visible columns.
                                if (dgvDataSpreadSheet.Columns[j].Visible)
                                {
                                    // A cell whose Value is null makes ToString throw, and the
                                    // catch below then ends the whole export.
                                    string szValue = dgvDataSpreadSheet.Rows[i].Cells[j].Value.ToString();

                                    string szDateTime = dgvDataSpreadSheet.Columns[j].HeaderText;
                                    // The date column is found by its header text, compared
                                    // without regard to case with mszDateTimeKey.
                                    if (0 == String.Compare(szDateTime, mszDateTimeKey, true))
                                    {
                                        // An empty date is written as an empty field rather than
                                        // being parsed.
                                        if (String.IsNullOrEmpty(szValue))
                                        {
                                            szOutputString += szValue + Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
                                        }
                                        else
                                        {
                                            //  convert of date format.
                                            Date aeDate = new Date();
                                            // The text is parsed using the date format stored in
                                            // the registry.
                                            aeDate.ConvertStringToDate(szValue, aeDateFormat);
                                            // Only year, month and day are used, so any time part
                                            // is dropped. Values outside the valid calendar range
                                            // throw and end the export through the catch.
                                            DateTime aeDateTime = new DateTime((int)aeDate.Year, (int)aeDate.Month, (int)aeDate.Day);

                                            // ToShortDateString uses the current culture's
                                            // pattern, so the written form depends on the
                                            // machine's settings.
                                            szOutputString += aeDateTime.ToShortDateString() +
                                                              Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
                                        }
                                    }
                                    else
                                    {
                                        szOutputString += szValue +
                                                          Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
                                    }
                                }
                            }

                            //  Delete extra blanks.
                            szOutputString = Utilities.StripEnd(szOutputString, Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator);
                            // Only rows that are both visible and selected reach this line.
                            apStreamWriter.WriteLine(szOutputString);
                        }
                    }
                }

                //  get output message box string
                szMessage = String.Format("{0:#,###}/{1:#,###}", iTargetProgress, iTargetProgress);

                //  Display the message.
                mPleaseWaitForm.SetText(szMessage);

                // Closing flushes the buffered text to disk; the final "n/n" progress message has
                // already been shown at this point.
                apStreamWriter.Close();
            }
            catch (Exception ex)
            {
                // Errors are logged with this method's name and are not rethrown, so callers
                // cannot tell whether the file was written.
                ExceptionLog.Instance.Write("CALVERENDataForm.OutputSemicolon", ex);
            }
        }

        /// <summary>
        /// called to OutputCommaTab
        /// </summary>
        private void OutputCommaTab(object sender, OutputEventArgs oe)
        {
            try
            {
                // The temporary file sits beside the target with the same name and the
                // ExtensionImportGridCSV extension.
                string szTempFile = Path.ChangeExtension(oe.mszFile, ExtensionImportGridCSV);

                //  Once output as a semicolon.
                OutputEventArgs aeOutputEventArgs = new OutputEventArgs(szTempFile);
                // The semicolon writer is reused in full, including its progress updates, to fill
                // the temporary file.
                OutputSemicolon(this, aeOutputEventArgs);

                //  Convert a semicolon into a tab or comma.
                string szExtension = Path.GetExtension(oe.mszFile);
                // The CSV extension selects a comma and TXT a tab as the separator that replaces
                // the list separator of the temporary file, written to the target file.
                File.WriteAllText(oe.mszFile, File.ReadAllText(szTempFile, Encoding.Default).Replace(Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator, 0 == String.Compare(szExtension, ImportDataImageFile.CSVFile, StringComparison.OrdinalIgnoreCase) ? "," : "\t"), Encoding.Default);

                // The temporary file is removed only when the conversion returns normally; if it
                // throws, the catch below leaves the file on disk.
                File.Delete(szTempFile);
            }
            catch (Exception ex)
            {
                // Errors from any step, including the nested semicolon write, are logged here and
                // not rethrown.
                ExceptionLog.Instance.Write("CALVERENDataForm.OutputCommaTab", ex);
            }
        }
    }
}
