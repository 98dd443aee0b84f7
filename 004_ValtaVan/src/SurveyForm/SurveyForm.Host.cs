
/*
 * Event handlers for the survey control. They fill the survey combo box from the file names the
 * shared survey data reports, and react to language, date/time, depth, reference and GPS-distance
 * changes. The date/time, reference and distance handlers rewrite cells of the grid. The reference
 * and distance handlers also push the changed values into the shared survey data and then write
 * the file named from the selected combo entry. Every handler with a body catches all exceptions
 * and sends them to the exception log, so a failure stops that handler without reaching the
 * caller.
 */
using CALVERENCommon.CommonData;
using CALVERENCommon.Constants;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CALVERENSurveyData;
using CALVERENCommon.Utilities;

using ValtaVan.CALVERENData;
using ValtaVan.Event;
using ValtaVan.SystemMessageData;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Management;
using System.Windows.Forms;

using ValtaVan.SurveyForm;


namespace ValtaVan.SurveyForm
{
    public partial class SurveyForm : UserControl
    {
        #region Event Handlers

        void OnLoad(object sender, EventArgs e)
        {
            try
            {
                this.SetLanguages(sender, e);

                General_Tsl.Text = string.Empty;

                // Rebuilding the list selects the first entry when any file passes the filter, and
                // disables the combo box when none do.
                this.CreateSurveyList();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm OnLoad", ex);
            }
        }

        /// <summary>
        /// Takes effect only when the product reports a Windows OS type. It switches the combo box
        /// to the product's serial number when that entry is listed and not already selected. When
        /// nothing is selected, szSurvey stays empty, so the compare differs and the switch
        /// happens.
        /// </summary>
        public void Open()
        {
            try
            {
                if (CProductData.Instance.OSType == EnumUtility.OSType.Windows)
                {
                    string szSurvey = string.Empty;
                    if (cmbSurveys.SelectedIndex != -1)
                    {
                        szSurvey = cmbSurveys.SelectedItem.ToString();
                    }

                    string szSerialNumber = CProductData.Instance.PCMInfo.SerialNumber;
                    // Items.Contains needs an exact string match, but the compare below ignores
                    // case. So with "AB12" listed and "ab12" selected, the text is left unchanged.
                    if (cmbSurveys.Items.Contains(szSerialNumber))
                    {
                        if (string.Compare(szSerialNumber, szSurvey, StringComparison.CurrentCultureIgnoreCase) != 0)
                        {
                            cmbSurveys.Text = szSerialNumber;
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm Open", ex);
            }
        } // End Open()

        public void Close()
        {
        }
        /// <summary>
        /// Has the EventHandler signature so it can be attached to a language-change event as well
        /// as being called from OnLoad. The shared control texts and tooltips are set first, then
        /// the texts specific to this control.
        /// </summary>
        public void SetLanguages(object sender, EventArgs e)
        {
            try
            {                
                SetControlTranslations();
                SetToolTipTranslations();

                mnuItem2.ToolTipText = LanguageData.Instance.GetTagFromName("Creates an Microsoft Excel .xlsx file from the displayed data", "ToolTip");
                
                cmbSurveys.ToolTipText = LanguageData.Instance.GetTagFromName("Location to store data from GPS", "Location to store data that is received from the GPS");

                dgSurveyData.TopLeftHeaderCell.Value = LanguageData.Instance.GetTagFromName("No.", "No.");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm SetLanguages", ex);
            }
        }


        /// <summary>
        /// Reads each grid row's date with the old format and its time, then shifts both from the
        /// old zone to the new one. It writes them back with the new date format. An exception on
        /// any row ends the loop, and rows before it keep their converted values.
        /// </summary>
        public void DateTimeEvent(object source, DateTimeEventArgs e)
        {
            try
            {
                TimeZoneInfo oldTimeZoneInfo = Utilities.GetTimeZoneFromString(e.mOldTimeZone);
                TimeZoneInfo newTimeZoneInfo = Utilities.GetTimeZoneFromString(e.mNewTimeZone);

                for (int iRow = 0; iRow < dgSurveyData.Rows.Count; ++iRow)
                {
                    string szDate = dgSurveyData.Rows[iRow].Cells[Resources.StringResources.StrDate].Value.ToString();
                    string szTime = dgSurveyData.Rows[iRow].Cells[Resources.StringResources.StrTime].Value.ToString();

                    Date date = new Date();
                    Time time = new Time();
                    date.ConvertStringToDate(szDate, e.mOldFormat);
                    time.ConvertStringToTime(szTime);

                    Date newDate = new Date();
                    Time newTime = new Time();
                    // Date and time are converted together and both results come back through ref
                    // parameters, so the written date can differ from the old one when the shift
                    // crosses midnight.
                    Utilities.ConvertTimeZone(date, time, oldTimeZoneInfo, newTimeZoneInfo, ref newDate, ref newTime);
                    
                    dgSurveyData.Rows[iRow].Cells[Resources.StringResources.StrDate].Value = newDate.ConvertDateToString(e.mNewFormat);
                    dgSurveyData.Rows[iRow].Cells[Resources.StringResources.StrTime].Value = newTime.AsString();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm DateTimeEvent", ex);
            }
        } // End DateTimeEvent()


        /// <summary>
        /// Rebuilding the list resets the selection to the first entry. The previous text is
        /// therefore saved first and restored afterwards.
        /// </summary>
        public void DepthEvent(object source, DepthEventArgs e)
        {
            try
            {
                string szCurrentSurvey = cmbSurveys.Text;
                CreateSurveyList();
                cmbSurveys.Text = szCurrentSurvey;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm DepthEvent", ex);
            }
        }

        void OnReferenceEvent(object sender, ReferenceEventArgs e)
        {
            try
            {
                string szTimeZoneInfo = string.Empty;

                CALVERENRegistry.Instance.GetTimeZone(ref szTimeZoneInfo);

                TimeZoneInfo localTimeInfo = TimeZoneInfo.Local;

                foreach (TimeZoneInfo timeZoneInfo in TimeZoneInfo.GetSystemTimeZones())
                {
                    if (string.Compare(szTimeZoneInfo, timeZoneInfo.DisplayName) == 0)
                    {
                        break;
                    }
                }

                // Closes the reference drop-down before the grid is walked.
                btnReferenceSetting.HideDropDown();

                // Each tuple holds a row's date, its time text and its description as it was
                // before being overwritten below. These are the values the stored record still has
                // when UpdateSurveyReference receives the list.
                List<Tuple<Date, string, string>>       listUpdateReference = new List<Tuple<Date, string, string>>();
                DateFormat                              dateFormat          = CALVERENRegistry.Instance.GetDateFormat();
                foreach (DataGridViewRow row in dgSurveyData.Rows)
                {
                    if (row.Selected)
                    {
                        if (row.Visible)
                        {
                            string szDate = row.Cells[Resources.StringResources.StrDate].Value.ToString();

                            // Only the part before Constants.Plus is parsed as the date, e.g.
                            // "date+suffix" becomes "date". A plus at index 0, or no plus at all,
                            // leaves the text whole.
                            int iIndex = szDate.IndexOf(Constants.Plus);
                            if (iIndex > 0)
                            {
                                szDate = szDate.Substring(0, iIndex);
                            }

                            Date date = new Date();
                            date.ConvertStringToDate(szDate, dateFormat);

                            listUpdateReference.Add(Tuple.Create(date,
                                                                 row.Cells[Resources.StringResources.StrTime].Value.ToString(),
                                                                 row.Cells[Resources.StringResources.StrDescription].Value.ToString()));

                            // Update the value of the reference for the selected cell
                            row.Cells[Resources.StringResources.StrDescription].Value = e.mszReference;
                        }
                    }
                }

                // SelectedItem is null when no survey is selected. The exception is then logged
                // after the grid cells have already been changed, and nothing is written to the
                // file.
                string szSerialNumber = cmbSurveys.SelectedItem.ToString();

                string szDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);

                string szFile = CALVERENSurveyData.FileName(szSerialNumber);

                // The shared survey data is updated first so that the following Write saves the
                // new reference.
                CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.UpdateSurveyReference(listUpdateReference, e.mszReference); 

                CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Write(szFile);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm OnReferenceEvent", ex);
            }
        }

        /// <summary>
        /// Walks the selected, visible rows whose GPS fix is not pending, in grid order. The first
        /// such row becomes the anchor and gets distance 0. In relative mode the anchor moves to
        /// each row, so rows A, B, C get 0, AB, BC; otherwise they get 0, AB, AC.
        /// </summary>
        void OnGpsDistanceEvent(object sender, GpsDistanceEventArgs e)
        {
            try
            {
                btnGPSDistanceSetting.HideDropDown();

                string szSerialNumber = cmbSurveys.SelectedItem.ToString();

                string szDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);

                string szFile = CALVERENSurveyData.FileName(szSerialNumber);

                DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();

                // Rest Nearest values
                bool bFirstPoint = true;
                double dNearestNorthing = 0;
                double dNearestEasting = 0;

                foreach (DataGridViewRow row in dgSurveyData.Rows)
                {
                    if (row.Selected)
                    {
                        if (row.Visible)
                        {
                            //if visible
                            if (string.Compare(row.Cells[Resources.StringResources.StrGpsFixID0007].Value.ToString(), Constants.Pending) != 0)
                            {
                                // Perform the distance calculation
                                string szDate = row.Cells[Resources.StringResources.StrDate].Value.ToString();

                                int iIndex = szDate.IndexOf(Constants.Plus);
                                if (iIndex > 0)
                                {
                                    szDate = szDate.Substring(0, iIndex);
                                }

                                Date date = new Date();
                                date.ConvertStringToDate(szDate, dateFormat);

                                // Latitude and longitude are parsed in the current UI culture. A
                                // value that fails to parse ends the loop before the final Write,
                                // leaving earlier updates in the grid and the shared data but not
                                // in the file.
                                double dNorthing = double.Parse(row.Cells[Resources.StringResources.StrLatitude].Value.ToString(), CultureInfo.CurrentCulture.NumberFormat);
                                double dEasting = double.Parse(row.Cells[Resources.StringResources.StrLongitude].Value.ToString(), CultureInfo.CurrentCulture.NumberFormat);
                                
                                double dDistance = 0.0;

                                if (bFirstPoint)
                                {
                                    bFirstPoint = false;

                                    dNearestNorthing = dNorthing;
                                    dNearestEasting = dEasting;
                                }
                                else
                                {
                                    // Arguments are passed as anchor latitude, row latitude,
                                    // anchor longitude, row longitude.
                                    dDistance = Utilities.Haversine(dNearestNorthing, dNorthing, dNearestEasting, dEasting);

                                    if (e.mbRelativeToPreviousPoint)
                                    {
                                        dNearestNorthing = dNorthing;
                                        dNearestEasting = dEasting;
                                    }
                                }

                                // The format gives one to seven decimal places: 0 becomes "0.0"
                                // and 12.345 stays "12.345".
                                row.Cells[Resources.StringResources.StrGpsDistance].Value = dDistance.ToString("0.0######");
                                CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.UpdateSurveyDistance(Tuple.Create(date, row.Cells[Resources.StringResources.StrTime].Value.ToString(), row.Cells[Resources.StringResources.StrDescription].Value.ToString()), dDistance);
                            }
                        } // Row visible
                    } // Row selected
                }

                CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Write(szFile);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm OnGpsDistanceEvent", ex);
            }
        }

        /// <summary>
        /// Each file name without its extension becomes characters 6 and 7, then Constants.Colon,
        /// then everything from index 8. For example, "xxxxxxAB1234" becomes "AB", Colon, "1234". A
        /// name shorter than 8 characters throws, and the list stays as far as it was built.
        /// </summary>
        public void CreateSurveyList()
        {
            try
            {
                cmbSurveys.Items.Clear();

                string [] entries = CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.SerialNumberFiles();
                foreach (string file in entries)
                {
                    string szFilename = Path.GetFileNameWithoutExtension(file);
                    string szSurvey = szFilename.Substring(6, 2) + Constants.Colon + szFilename.Substring(8, szFilename.Length - 8);

                    // The filter is a case-insensitive substring test against the built entry, not
                    // against the file name.
                    if (!string.IsNullOrEmpty(mszSurveyFilter))
                    {
                        if (!Utilities.Contains(szSurvey, mszSurveyFilter, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }

                    cmbSurveys.Items.Add(szSurvey);
                }

                // With no entries, the warning appears only when a filter was set. In both cases
                // the combo box is disabled and the shared data table is emptied.
                if (cmbSurveys.Items.Count == 0)
                {
                    if (!string.IsNullOrEmpty(mszSurveyFilter))
                    {
                        string szMessage = LanguageData.Instance.GetTagFromName("No matches for the filter.  Clearing the filter.", "No matches for the filter.  Clearing the filter.");
                        SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Warning);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
                    }

                    cmbSurveys.SelectedIndex = -1;
                    cmbSurveys.Enabled = false;

                    CALVERENDataTable.Instance.mDataTable.Clear();
                }
                else
                {
                    cmbSurveys.SelectedIndex = 0;
                    cmbSurveys.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm CreateSurveyList", ex);
            }
        }

        /// <summary>
        /// Each change of the find text rebuilds the grid contents through UpdateGrid.
        /// </summary>
        void OnFindTextChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateGrid();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm OnFindTextChanged", ex);
            }
        }
        #endregion
    }
}
