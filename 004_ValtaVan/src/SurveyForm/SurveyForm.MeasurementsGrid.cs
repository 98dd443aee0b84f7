/*
 * Rebuilds the shared CALVERENDataTable from the current survey file. It first resolves the time
 * zone named in the registry, then resets the table's rows, columns, sort and filter, and adds a
 * fixed set of columns named by resource strings. The file is read through the CALVERENData
 * singleton, and each UnitSurveyData record becomes one row. Timestamps are shifted to the chosen
 * zone, raw codes are decoded through UnitSurveyData enums, and special values are mapped to
 * display text. Finally the field selection is applied and the row and column counts are stored on
 * the singleton.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using CALVERENCommon;
using System.ComponentModel;
using ValtaVan;
using System.Reflection;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENData;
using CALVERENCommon.CommonData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CALVERENSurveyData;
using CALVERENCommon.Utilities;
using ValtaVan.CALVERENData;

namespace ValtaVan.SurveyForm
{
    public partial class SurveyForm : UserControl
    {
        //==============================================================================
        #region Methods

        //==============================================================================
        public bool PopulateSurveyMeasurementsGrid()
        {
            try
            {

                // The registry value may match a time zone's display name or its id. With no
                // match, including an empty value, the local zone is used.
                string strTimeZone = string.Empty;
                CALVERENRegistry.Instance.GetTimeZone(ref strTimeZone);

                TimeZoneInfo tzInfo = TimeZoneInfo.Local;
                foreach (TimeZoneInfo tzi in TimeZoneInfo.GetSystemTimeZones())
                {
                    if (string.Compare(strTimeZone, tzi.DisplayName) == 0 || string.Compare(strTimeZone, tzi.Id) == 0)
                    {
                        tzInfo = tzi;
                        break;
                    }
                }

                // Clear the Measurements Data Table.
                CALVERENDataTable.Instance.mDataTable.Clear();

                // Remove all the columns in the DataTable.
                CALVERENDataTable.Instance.mDataTable.Columns.Clear();
                // Sort and filter are cleared because they name columns that were just removed and
                // are about to be re-added.
                CALVERENDataTable.Instance.mDataTable.DefaultView.Sort = string.Empty;
                CALVERENDataTable.Instance.mDataTable.DefaultView.RowFilter = string.Empty;

                // Columns added without a type hold strings, and only the index and type columns
                // are unsigned integers. The same resource strings serve as column names and as
                // the keys used to fill each row.
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrIndexID0026, typeof(UInt32));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrFileName);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrTypeID0013, typeof(UInt32));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrDescription);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrDate);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrTime);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrRTCModeID0002);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrMasterModeID0002);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrAccessoryModeID0002, typeof(string));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrOperatingModeID0008, typeof(string));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrWarning);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrVolume);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrBattery);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrSondeLine);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrAccessoryType);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrAntennaMode);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrLeftRightArrows);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrCompassAngle);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrProtocolId);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrSondeFrequency);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrLogID, typeof(string));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrSignalStrength);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrDepth);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrCurrent);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrCdPhase);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrFaultFindArrow);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrFaultFindPhase);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrFaultFindSignal);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrLowStrength, typeof(string));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrStrikeAlert, typeof(string));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrDOP, typeof(string));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrAudio, typeof(string));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrGain);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrTemperature, typeof(string));
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrGpsLinkID0001);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrCdReset);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrKeysReceived);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrMenuActive);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrBluetoothID0003);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrSideStep);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrLanguageID0008);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrDepthUnits);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrPowerID0006);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrCompass);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrDopStatusID0008);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrAltitude);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrGpsFixID0007);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrNumberOfSatellitesID0034);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrLatitude);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrLongitude);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrAcvg);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrPCM_4Hz);

                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrPCMPhase);
                CALVERENDataTable.Instance.mDataTable.Columns.Add(Resources.StringResources.StrGpsDistance);

                // Clear the survey file path.
                string surveyFilePath = string.Empty;

                // Get the survey file path on the UI thread.
                Invoke(new MethodInvoker(() => surveyFilePath = SurveyFilePath));

                string strDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref strDataFolder);

                // The survey file name is derived from the path read on the UI thread. The full
                // path is still used for the file name column and for the BB extension test.
                string fileName = CALVERENCommon.CALVERENSurveyData.CALVERENSurveyData.FileName(surveyFilePath);
                // The read result is kept and returned, but rows are still built from whatever
                // SurveyData holds afterwards.
                bool bRet1 = CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadSurveyFile(fileName);
                // The date and depth formats are read once and applied to every record.
                DateFormat dr = CALVERENRegistry.Instance.GetDateFormat();
                DepthFormat de = CALVERENRegistry.Instance.GetDepthFormat();
                foreach (CALVERENCommon.CALVERENSurveyData.UnitSurveyData uitem in CALVERENCommon.CALVERENData.CALVERENData.Instance.SurveyData.UnitSurveyData)
                {
                    Date dt = new Date();
                    Time tim = new Time();
                    // Each record's UTC date and time are converted into the resolved zone, so the
                    // shown date can move by a day near midnight.
                    Utilities.ConvertUTCtoTZ(uitem.RtcData.Date, uitem.RtcData.Time, tzInfo, ref dt, ref tim );

                    string dat = dt.ConvertDateToString(dr);
                    DataRow rw = CALVERENDataTable.Instance.mDataTable.NewRow();
                    CALVERENCommon.CALVERENSurveyData.UnitSurveyAdditionalData ad = new CALVERENCommon.CALVERENSurveyData.UnitSurveyAdditionalData();
                    ad.ConvertToStructure(uitem.LocatorData.AdditionalData);
                    rw[Resources.StringResources.StrIndexID0026] = uitem.LogIndex;
                    rw[Resources.StringResources.StrFileName] = surveyFilePath;
                    rw[Resources.StringResources.StrTypeID0013] = uitem.Schema;
                    rw[Resources.StringResources.StrDescription] = uitem.UserData.Description;
                    // An empty formatted date leaves the Date cell null instead of creating a
                    // CDate.
                    if (!string.IsNullOrEmpty(dat))
                    {
                        rw[Resources.StringResources.StrDate] = new CDate(dat);
                    }
                    rw[Resources.StringResources.StrTime] = tim.AsString();
                    rw[Resources.StringResources.StrRTCModeID0002] = (UnitSurveyData.RtcUpdated)uitem.RtcData.GpsRtcUpdate;
                    rw[Resources.StringResources.StrMasterModeID0002] = (UnitSurveyData.EMasterMode)uitem.MasterMode;
                    rw[Resources.StringResources.StrAccessoryModeID0002] = (UnitSurveyData.DisabledEnabled)uitem.LocatorData.AccessoryEnabled;
                    rw[Resources.StringResources.StrOperatingModeID0008] = (UnitSurveyData.OperatingMode)uitem.LocatorData.OperatingMode;
                    rw[Resources.StringResources.StrWarning] = uitem.LocatorData.OverloadWarning;
                    rw[Resources.StringResources.StrFaultFindPhase] = uitem.LocatorData.FaultFindPhase.ToString("F");
                    rw[Resources.StringResources.StrFaultFindSignal] = uitem.LocatorData.FaultFindSignal.ToString("F");
                    rw[Resources.StringResources.StrLowStrength] = uitem.LocatorData.FaultFindSignal.ToString("F");
                    rw[Resources.StringResources.StrLowStrength] = (UnitSurveyData.DisabledEnabled)uitem.LocatorData.UserWarnings;
                    // Signal strength is a fraction shown as a percentage with two decimals, so
                    // 0.456 becomes "45.60".
                    rw[Resources.StringResources.StrSignalStrength] = (uitem.LocatorData.SignalStrength * 100f).ToString("F");
                    // A NaN gain becomes "0". Otherwise Convert.ToUInt32 rounds to the nearest
                    // integer, and the 255 and 254 checks further down may replace this value.
                    rw[Resources.StringResources.StrGain] = float.IsNaN(uitem.LocatorData.Gain) ? "0" : (Convert.ToUInt32(uitem.LocatorData.Gain).ToString());
                    rw[Resources.StringResources.StrSondeFrequency] = uitem.LocatorData.LocateFrequency;
                    rw[Resources.StringResources.StrProtocolId] = ad.ProtocolId;
                    // A compass angle of 511 is shown as "0".
                    rw[Resources.StringResources.StrCompassAngle] = ad.CompassAngle == 511 ? "0" : ad.CompassAngle.ToString();
                    // LogID bytes are decoded as ASCII, and any byte above 127 becomes a question
                    // mark.
                    rw[Resources.StringResources.StrLogID] = UTF8Encoding.ASCII.GetString(uitem.LocatorData.LogID);
                    rw[Resources.StringResources.StrLeftRightArrows] = (UnitSurveyData.LeftRightArrows)ad.LeftRightArrows;

                    // If the path contains any of the three BB extension strings, the BlackBird
                    // antenna enum is used and raw mode 7 is shown as "NONE". Other files use the
                    // general AntennaMode enum. Contains matches anywhere in the path, not only at
                    // its end.
                    if ((surveyFilePath.Contains(Resources.StringResources.StrExtensionBB1) == true) ||
                        (surveyFilePath.Contains(Resources.StringResources.StrExtensionBB2) == true) ||
                        (surveyFilePath.Contains(Resources.StringResources.StrExtensionAllBB) == true))
                    {
                        rw[Resources.StringResources.StrAntennaMode] = (UnitSurveyData.AntennaModeBlackBird)ad.AntennaMode;
                        rw[Resources.StringResources.StrAntennaMode] = ad.AntennaMode == 7 ? "NONE" : rw[Resources.StringResources.StrAntennaMode];
                    }
                    else
                    {
                        rw[Resources.StringResources.StrAntennaMode] = (UnitSurveyData.AntennaMode)ad.AntennaMode;
                    }

                    rw[Resources.StringResources.StrAccessoryType] = (UnitSurveyData.AccessoryType)ad.AccessoryType;
                    rw[Resources.StringResources.StrSondeLine] = (UnitSurveyData.SondeLine)ad.SondeLine;
                    rw[Resources.StringResources.StrBattery] = (UnitSurveyData.Battery)ad.Battery;
                    rw[Resources.StringResources.StrVolume] = (UnitSurveyData.Volume)ad.Volume;
                    // This later assignment replaces the OverloadWarning value set earlier, so the
                    // Warning cell shows the additional-data overload flag.
                    rw[Resources.StringResources.StrWarning] = (UnitSurveyData.NoYes)ad.OverloadFlag;
                    rw[Resources.StringResources.StrGpsLinkID0001] = (UnitSurveyData.GpsMode)uitem.LocatorData.LocatorGpsMode;

                    rw[Resources.StringResources.StrAcvg] = uitem.PcmData.AcvgMagnitude;
                    rw[Resources.StringResources.StrPCM_4Hz] = uitem.PcmData.PcmCurrent4Hz;
                    rw[Resources.StringResources.StrPCMPhase] = uitem.PcmData.PcmPhase4Hz;

                    rw[Resources.StringResources.StrRTCModeID0002] = (UnitSurveyData.RtcUpdated)uitem.RtcData.GpsRtcUpdate;
                    // Latitude and longitude are fixed at six decimals, so 51.5 becomes
                    // "51.500000". F6 uses the current culture, which matches the current-culture
                    // parse in the KML export.
                    rw[Resources.StringResources.StrLatitude] = uitem.GpsData.Latitude.ToString("F6");
                    rw[Resources.StringResources.StrLongitude] = uitem.GpsData.Longitude.ToString("F6");
                    rw[Resources.StringResources.StrGpsFixID0007] = (UnitSurveyData.GpsFix)uitem.GpsData.GpsFix;
                    rw[Resources.StringResources.StrNumberOfSatellitesID0034] = uitem.GpsData.NumberSatellites;
                    rw[Resources.StringResources.StrDopStatusID0008] = uitem.GpsData.HorizontalDilution.ToString("F");
                    rw[Resources.StringResources.StrAltitude] = uitem.GpsData.Altitude;
                    rw[Resources.StringResources.StrLogID] = UTF8Encoding.ASCII.GetString(uitem.LocatorData.LogID);
                    // When a signal, depth or current value is negative, the cell keeps what was
                    // set before: the signal keeps its value from above, and depth and current
                    // stay empty.
                    if (uitem.LocatorData.SignalStrength >= 0.0)
                    {
                        rw[Resources.StringResources.StrSignalStrength] = (uitem.LocatorData.SignalStrength * 100f).ToString("F");
                    }
                    if (uitem.LocatorData.Depth >= 0.0f)
                    {
                        // Depth is converted to the registry depth format before it is shown.
                        rw[Resources.StringResources.StrDepth] = Depth.ConvertToDepthFormat(uitem.LocatorData.Depth, de);
                    }
                    if (uitem.LocatorData.Current >= 0.0f)
                    {
                        // Current is multiplied by 1000 and shown with two decimals, so 0.0125
                        // becomes "12.50".
                        rw[Resources.StringResources.StrCurrent] = (uitem.LocatorData.Current * 1000.0f).ToString("F");
                    }
                    rw[Resources.StringResources.StrCdPhase] = uitem.LocatorData.CDPhase.ToString("F");
                    // Only the low four bits of the arrow code are decoded, so 0x23 gives 3.
                    rw[Resources.StringResources.StrFaultFindArrow] = (UnitSurveyData.FaultFindArrow)(int)(uitem.LocatorData.FaultFindArrow & 0x0F);
                    // The LowStrength cell ends up holding the user-warnings flag, which replaces
                    // both earlier assignments.
                    rw[Resources.StringResources.StrLowStrength] = (UnitSurveyData.DisabledEnabled)uitem.LocatorData.UserWarnings;
                    rw[Resources.StringResources.StrStrikeAlert] = (UnitSurveyData.NoYes)uitem.LocatorData.StrikeAlertSounding;
                    // A gain of 255 is shown as "STROBE", and 254 keeps the rounded value set
                    // above. Any other value replaces it with the raw gain.
                    if (uitem.LocatorData.Gain == 255)
                    {
                        rw[Resources.StringResources.StrGain] = "STROBE";
                    }
                    else if (uitem.LocatorData.Gain != 254)
                    {
                        rw[Resources.StringResources.StrGain] = uitem.LocatorData.Gain;
                    }
                    rw[Resources.StringResources.StrTemperature] = uitem.LocatorData.Temperature;
                    rw[Resources.StringResources.StrDOP] = (UnitSurveyData.DopStatus)uitem.LocatorData.DopStatus;
                    rw[Resources.StringResources.StrAudio] = uitem.LocatorData.AudioIndication;
                    rw[Resources.StringResources.StrGpsLinkID0001] = (UnitSurveyData.GpsMode)uitem.LocatorData.LocatorGpsMode;
                    rw[Resources.StringResources.StrCdReset] = (UnitSurveyData.NoYes)uitem.LocatorData.CdReset;
                    rw[Resources.StringResources.StrKeysReceived] = uitem.LocatorData.KeyStrokeString();
                    rw[Resources.StringResources.StrMenuActive] = (UnitSurveyData.NoYes)uitem.LocatorData.MenuActive;
                    rw[Resources.StringResources.StrBluetoothID0003] = (UnitSurveyData.BluetoothEnabled)uitem.LocatorData.BluetoothEnanbled;
                    rw[Resources.StringResources.StrSideStep] = (UnitSurveyData.NoYes)uitem.LocatorData.SideStepActive;
                    rw[Resources.StringResources.StrLanguageID0008] = (UnitSurveyData.Language)uitem.LocatorData.Language;
                    rw[Resources.StringResources.StrDepthUnits] = (UnitSurveyData.DepthUnits)uitem.LocatorData.DepthUnits;
                    rw[Resources.StringResources.StrPowerID0006] = (UnitSurveyData.PowerSetting)uitem.LocatorData.PowerSetting;
                    rw[Resources.StringResources.StrCompass] = (UnitSurveyData.DisabledEnabled)uitem.LocatorData.CompassEnabled;
                    // This format keeps at least one decimal and at most seven, so 3 becomes "3.0"
                    // and 1.23456789 becomes "1.2345679".
                    rw[Resources.StringResources.StrGpsDistance] = uitem.GpsDistance.ToString("0.0######");
                    // Each row is added to the table as soon as its record has been converted.
                    CALVERENDataTable.Instance.mDataTable.Rows.Add(rw);
                }
                // Field selection runs only after every row has been added, and the counts stored
                // next reflect the table as it stands after that call.
                this.ApplySurveyMeasurementsFieldSelection();
                CALVERENDataTable.Instance.mRows = CALVERENDataTable.Instance.mDataTable.Rows.Count;
                CALVERENDataTable.Instance.mColumns = CALVERENDataTable.Instance.mDataTable.Columns.Count;
                return bRet1;
            }
            catch (Exception e)
            {
                // Any exception is logged and false is returned. Rows added before the failure
                // stay in the table.
                ExceptionLog.Instance.Write(Resources.StringResources.StrPopulateSurveyMea, e);
                return false;
            }
        }

        #endregion Methods
        //==============================================================================
    }
}
