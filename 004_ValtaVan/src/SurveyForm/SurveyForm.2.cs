using CALVERENCommon.AssemblyHelper;
using CALVERENCommon.ApplicationHelper;

using CALVERENCommon.CommonData;
using CALVERENCommon.Constants;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.MRXDB;
using CALVERENCommon.MRXDB.MRXDBTable;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CALVERENSurveyData;
using CALVERENCommon.Utilities;

using ValtaVan.APIBridge;
using ValtaVan.Data;
using ValtaVan.CALVERENData;
using ValtaVan.Event;
using ValtaVan.SurveyForm.Chart;
using ValtaVan.SystemMessageData;
using ValtaVan.Utility;
using ValtaVan.XMLData;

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

                this.CreateSurveyList();

                Pt_Keypad.Visible = false;
                Pt_Tscb.Visible = false;
                Pt_Tstb.Visible = false;
                Pt_Ok.Visible = false;
                Pt_Cancel.Visible = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm OnLoad", ex);
            }
        }

        public void Open()
        {
            try
            {
                if (CProductData.Instance.OSType == EnumUtility.OSType.Windows)
                {
                    string szSurvey = string.Empty;
                    if (cbSurvey_Tscb.SelectedIndex != -1)
                    {
                        szSurvey = cbSurvey_Tscb.SelectedItem.ToString();
                    }

                    string szSerialNumber = CProductData.Instance.PCMInfo.SerialNumber;
                    if (cbSurvey_Tscb.Items.Contains(szSerialNumber))
                    {
                        if (string.Compare(szSerialNumber, szSurvey, StringComparison.CurrentCultureIgnoreCase) != 0)
                        {
                            cbSurvey_Tscb.Text = szSerialNumber;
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
        public void SetLanguages(object sender, EventArgs e)
        {
            try
            {                
                Excel_Tsb.Text = LanguageData.Instance.GetTagFromName("Save to Excel", "Save to Excel");
                Excel_Tsb.ToolTipText = LanguageData.Instance.GetTagFromName("Creates an Microsoft Excel .xlsx file from the displayed data", "ToolTip");
                
                Upload_Tsb.Text = LanguageData.Instance.GetTagFromName("Upload", "Upload");
                Upload_Tsb.ToolTipText = LanguageData.Instance.GetTagFromName("ToolTip for Upload", "Upload to GPS Survey Point to GpsPits.com");
            
                General_Tddb.Text = LanguageData.Instance.GetTagFromName("General", "General") + "...";
                General_Tddb.ToolTipText = LanguageData.Instance.GetTagFromName("Opens a menu for general GPS Survey Point actions", "General menu");

                GPSDistance_Tddb.Text = LanguageData.Instance.GetTagFromName("GPS Survey Point", "Pt Menu") + "...";
                GPSDistance_Tddb.ToolTipText = LanguageData.Instance.GetTagFromName("ToolTip for Pt Menu", "Opens a menu for GPS Survey Point specific actions");

                Chart_Tddb.Text = LanguageData.Instance.GetTagFromName("Create Chart", "Chart menu") + "...";

                View_Tddb.Text = LanguageData.Instance.GetTagFromName("View", "View menu");

                orderby_Day_Tsmi.Text = LanguageData.Instance.GetTagFromName("Day", "By Day");

                orderby_Record_Tsmi.Text = LanguageData.Instance.GetTagFromName("Unit Creation Time", "By Creation Date");
                orderby_Record_Tsmi.ToolTipText = LanguageData.Instance.GetTagFromName("Sorts by the order that they were recorded (CreatedGMTDateTime)", "By Creation Date");

                orderby_Line_Tsmi.Text = LanguageData.Instance.GetTagFromName("Line", "By Line Name");
                orderby_Line_Tsmi.ToolTipText = LanguageData.Instance.GetTagFromName("Sorts by the Line name", "By Line Name");

                orderby_Block_Tsmi.Text = LanguageData.Instance.GetTagFromName("Block", "By Block Name");
                orderby_Block_Tsmi.ToolTipText = LanguageData.Instance.GetTagFromName("Sorts by the Block name", "By Block Name");


                Pt_Tsb.Text = LanguageData.Instance.GetTagFromName("Accept", "Set Point As Accepted");
                Pt_Tsb.ToolTipText = LanguageData.Instance.GetTagFromName("Set GPS Point as Accepted", "Set GPS Point as Accepted");
                
                cbSurvey_Tscb.ToolTipText = LanguageData.Instance.GetTagFromName("Location to store data from GPS", "Location to store data that is received from the GPS");
            
                Pt_Keypad.ToolTipText = LanguageData.Instance.GetTagFromName("Enter GPS Point values through the virtual Keypad", "Opens the virtual Keypad for entering GPS Point values");

                dgSurvey.TopLeftHeaderCell.Value = LanguageData.Instance.GetTagFromName("No.", "No.");

                Pt_Flt.Text = LanguageData.Instance.GetTagFromName("Find", "Find GPS Survey Point");
                Pt_Flt.ToolTipText = LanguageData.Instance.GetTagFromName("Shows data that contains the text in the textbox", "Filter field");

                fleetview_Tsmi.Text = LanguageData.Instance.GetTagFromName("Fleet", "Fleet");
                fleetview_Tsmi.ToolTipText = LanguageData.Instance.GetTagFromName("ToolTip for Fleet", "Shows data that contains the text in the Filter field");

                historyview_Tsmi.Text = LanguageData.Instance.GetTagFromName("History", "History");
                historyview_Tsmi.ToolTipText = LanguageData.Instance.GetTagFromName("ToolTip for History", "Displays past GPS points");

                maskedview_Tsmi.Text = LanguageData.Instance.GetTagFromName("Masked", "Masked");
                maskedview_Tsmi.ToolTipText = LanguageData.Instance.GetTagFromName("ToolTip for Masked", "Displays GPS points to the time that they were drawn versus the time they were recorded");


                comparisonview_Tsmi.Text = LanguageData.Instance.GetTagFromName("Comparison", "Comparison");
                comparisonview_Tsmi.ToolTipText = LanguageData.Instance.GetTagFromName("ToolTip for View by Comparison", "Displays survey points compared to nearest or lowest point");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm SetLanguages", ex);
            }
        }


        public void DateTimeEvent(object source, DateTimeEventArgs e)
        {
            try
            {
                TimeZoneInfo oldTimeZoneInfo = Utilities.GetTimeZoneFromString(e.mOldTimeZone);
                TimeZoneInfo newTimeZoneInfo = Utilities.GetTimeZoneFromString(e.mNewTimeZone);

                for (int iRow = 0; iRow < dgSurvey.Rows.Count; ++iRow)
                {
                    string szDate = dgSurvey.Rows[iRow].Cells[SurveyColumns.Date.ToString()].Value.ToString();
                    string szTime = dgSurvey.Rows[iRow].Cells[SurveyColumns.Time.ToString()].Value.ToString();

                    Date date = new Date();
                    Time time = new Time();
                    date.ConvertStringToDate(szDate, e.mOldFormat);
                    time.ConvertStringToTime(szTime);

                    Date newDate = new Date();
                    Time newTime = new Time();
                    Utilities.ConvertTimeZone(date, time, oldTimeZoneInfo, newTimeZoneInfo, ref newDate, ref newTime);
                    
                    dgSurvey.Rows[iRow].Cells[SurveyColumns.Date.ToString()].Value = newDate.ConvertDateToString(e.mNewFormat);
                    dgSurvey.Rows[iRow].Cells[SurveyColumns.Time.ToString()].Value = newTime.AsString();


                    // Also convert the Deployment Date
                    string szDeploymentDate = dgSurvey.Rows[iRow].Cells[SurveyColumns.CreatedDeploymentDate.ToString()].Value.ToString();
                    dgSurvey.Rows[iRow].Cells[SurveyColumns.CreatedDeploymentDate.ToString()].Value = Date.ConvertStringDateFormat(szDeploymentDate, e.mOldFormat, e.mNewFormat);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm DateTimeEvent", ex);
            }
        } // End DateTimeEvent()


        public void DepthEvent(object source, DepthEventArgs e)
        {
            try
            {
                string szCurrentSurvey = cbSurvey_Tscb.Text;
                CreateSurveyList();
                cbSurvey_Tscb.Text = szCurrentSurvey;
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

                bool bResultTimeZone = CALVERENRegistry.Instance.GetTimeZone(ref szTimeZoneInfo);

                TimeZoneInfo localTimeInfo = TimeZoneInfo.Local;

                foreach (TimeZoneInfo timeZoneInfo in TimeZoneInfo.GetSystemTimeZones())
                {
                    if (string.Compare(szTimeZoneInfo, timeZoneInfo.DisplayName) == 0)
                    {
                        break;
                    }
                }

                General_Tddb.HideDropDown();

                List<Tuple<Date, string, string>>       listUpdateReference = new List<Tuple<Date, string, string>>();
                DateFormat                              dateFormat          = CALVERENRegistry.Instance.GetDateFormat();
                foreach (DataGridViewRow row in dgSurvey.Rows)
                {
                    if (row.Selected)
                    {
                        if (row.Visible)
                        {
                            string szDate = row.Cells[SurveyColumns.Date.ToString()].Value.ToString();

                            int iIndex = szDate.IndexOf(Constants.Plus);
                            if (iIndex > 0)
                            {
                                szDate = szDate.Substring(0, iIndex);
                            }

                            Date date = new Date();
                            date.ConvertStringToDate(szDate, dateFormat);

                            listUpdateReference.Add(Tuple.Create(date,
                                                                 row.Cells[SurveyColumns.Time.ToString()].Value.ToString(),
                                                                 row.Cells[SurveyColumns.PointID.ToString()].Value.ToString()));

                            // Update the value of the reference for the selected cell
                            row.Cells[SurveyColumns.PointID.ToString()].Value = e.mszReference;
                        }
                    }
                }

                string szSerialNumber = cbSurvey_Tscb.SelectedItem.ToString();

                string szDataFolder = string.Empty;
                bool bResult = CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);

                string szFile = CALVERENSurveyData.FileName(szSerialNumber);

                CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.UpdateSurveyReference(listUpdateReference, e.mszReference); 

                CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.Write(szFile);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm OnReferenceEvent", ex);
            }
        }

        void OnGpsDistanceEvent(object sender, GpsDistanceEventArgs e)
        {
            try
            {
                GPSDistance_Tddb.HideDropDown();

                string szSerialNumber = cbSurvey_Tscb.SelectedItem.ToString();

                string szDataFolder = string.Empty;
                bool bResult = CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);

                string szFile = CALVERENSurveyData.FileName(szSerialNumber);

                DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();

                // Rest Nearest values
                bool bFirstPoint = true;
                double dNearestNorthing = 0;
                double dNearestEasting = 0;

                foreach (DataGridViewRow row in dgSurvey.Rows)
                {
                    if (row.Selected)
                    {
                        if (row.Visible)
                        {
                            //if visible
                            if (string.Compare(row.Cells[SurveyColumns.Accepted.ToString()].Value.ToString(), Constants.Pending) != 0)
                            {
                                // Perform the distance calculation
                                string szDate = row.Cells[SurveyColumns.Date.ToString()].Value.ToString();

                                int iIndex = szDate.IndexOf(Constants.Plus);
                                if (iIndex > 0)
                                {
                                    szDate = szDate.Substring(0, iIndex);
                                }

                                Date date = new Date();
                                date.ConvertStringToDate(szDate, dateFormat);

                                double dNorthing = double.Parse(row.Cells[SurveyColumns.Northing.ToString()].Value.ToString(), CultureInfo.CurrentCulture.NumberFormat);
                                double dEasting = double.Parse(row.Cells[SurveyColumns.Easting.ToString()].Value.ToString(), CultureInfo.CurrentCulture.NumberFormat);
                                
                                double dDistance = 0.0;

                                if (bFirstPoint)
                                {
                                    bFirstPoint = false;

                                    dNearestNorthing = dNorthing;
                                    dNearestEasting = dEasting;
                                }
                                else
                                {
                                    dDistance = Utilities.Haversine(dNearestNorthing, dNorthing, dNearestEasting, dEasting);

                                    if (e.mbRelativeToPreviousPoint)
                                    {
                                        dNearestNorthing = dNorthing;
                                        dNearestEasting = dEasting;
                                    }
                                }

                                row.Cells[SurveyColumns.GpsDistance.ToString()].Value = dDistance.ToString("0.0######");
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

        public void CreateSurveyList()
        {
            try
            {
                cbSurvey_Tscb.Items.Clear();

                string [] entries = CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.SerialNumberFiles();
                foreach (string file in entries)
                {
                    string szFilename = Path.GetFileNameWithoutExtension(file);
                    string szSurvey = szFilename.Substring(6, 2) + Constants.Colon + szFilename.Substring(8, szFilename.Length - 8);

                    if (!string.IsNullOrEmpty(mszSurveyFilter))
                    {
                        if (!Utilities.Contains(szSurvey, mszSurveyFilter, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }

                    cbSurvey_Tscb.Items.Add(szSurvey);
                }

                if (cbSurvey_Tscb.Items.Count == 0)
                {
                    if (!string.IsNullOrEmpty(mszSurveyFilter))
                    {
                        string szMessage = LanguageData.Instance.GetTagFromName("No matches for the filter.  Clearing the filter.", "No matches for the filter.  Clearing the filter.");
                        SytemMessageData.Instance.Text(szMessage, SytemMessageData.Message.Warning);
                        SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);
                    }

                    cbSurvey_Tscb.SelectedIndex = -1;
                    cbSurvey_Tscb.Enabled = false;

                    CALVERENDataTable.Instance.mDataTable.Clear();
                }
                else
                {
                    cbSurvey_Tscb.SelectedIndex = 0;
                    cbSurvey_Tscb.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm CreateSurveyList", ex);
            }
        }

        void OnFindTextChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateSurveyFilter();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("SurveyForm OnFindTextChanged", ex);
            }
        }
        #endregion
    }
}
