/*
 * Rebuilds the shared CALVERENDataTable singleton from the logging files of the locator units picked in
 * the selection file. PopulateDataGrid first clears the table and defines every column, then
 * resolves the time zone stored in the registry. For each serial-number file that has a selection,
 * it reads the file's records and adds one decoded row per record whose UTC date is among the
 * selected dates. A running record count stops reading at 200000, with a warning.
 * ApplyFieldSelection runs last, and the final row and column counts are stored on the same
 * singleton.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Data;
using System.ComponentModel;

using CALVERENCommon;
using CALVERENCommon.SelectionData;

using CALVERENCommon.LanguageData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CommonData;
using CALVERENCommon.Utilities;

using CALVERENCommon.CALVERENData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CALVERENLoggingData;
using LanmeTix;

using ExcelObj = Microsoft.Office.Interop.Excel;
using SyteVik;


using System.Windows;
using System.Windows.Input;

using LanmeTix.CALVERENDataTable;



namespace LanmeTix
{
    public partial class CALVERENDataForm : System.Windows.Forms.Form
    {


        #region Populate.DataGrid
        /// <summary>
        /// Fills CALVERENDataTable.CALVERENDataTable.Instance.mDataTable in place and returns nothing. Any
        /// exception is logged rather than thrown, so a failure part way through leaves the table
        /// holding whatever rows were added before it.
        /// </summary>
        public void PopulateDataGrid()
        {
            try
            {
                // Date and depth display formats are read once per call. The current formats, by
                // contrast, are read again for every row further down.
                DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();
                DepthFormat depthFormat = CALVERENRegistry.Instance.GetDepthFormat();

                // Rows are cleared before columns, and the view's sort and row filter are reset.
                // This way the view of the rebuilt table starts unsorted and unfiltered, whatever
                // the previous population left behind.
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Clear();
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Clear();
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.DefaultView.Sort = string.Empty;
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.DefaultView.RowFilter = string.Empty;

                // Column order here sets the table's column order. Most columns are typed string,
                // so numbers and enum values assigned below are stored through the column's
                // conversion. Date is the exception: it is typed CDate so that it holds CDate
                // objects.
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Sequence.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.SerialNumber.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.LogSchema.ToString(), typeof(string));

                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Time.ToString(), typeof(string));

                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Date.ToString(), typeof(CDate));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.TimeOffset.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.RtcUpdated.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.MasterMode.ToString(), typeof(string));

                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Accessory.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.TxMode.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Overload.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Vol.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Bat.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.ALine.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Acc.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Ant.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Arr.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Cmp.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Proc.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Freq.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Code.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.S.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Depth.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Current.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.CD_Phase.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.FFArrow.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.FFPhase.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.FFSignal.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Warn.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Sound.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Gain.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Temp.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Gpsd.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Dicat.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.GpsMode.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.CDReset.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Key.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Menu.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.BTooth.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.SideStep.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.SystemLanguage.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.DepthUnits.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.PowerSetting.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.CompassActive.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.HDop.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.Altitude.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.GpsFlag.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.GpsSatellite.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.GpsLat.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.GpsLon.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.AcvgMag.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.PcmCurrent4Hz.ToString(), typeof(string));
                CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Add(cMRXColumnData.PcmPhase4Hz.ToString(), typeof(string));


                // The registry holds a time zone display name. It must match a system zone's
                // DisplayName exactly, compared case-sensitively. If nothing matches, the
                // machine's local zone stays in use.
                String strTimeZone = String.Empty;
                CALVERENRegistry.Instance.GetTimeZone(ref strTimeZone);
                TimeZoneInfo timeZoneInfo = TimeZoneInfo.Local;

                foreach (TimeZoneInfo t in TimeZoneInfo.GetSystemTimeZones())
                {
                    if (String.Compare(strTimeZone, t.DisplayName) == 0)
                    {
                        timeZoneInfo = t;
                        break;
                    }
                }

                // Reading the selection file
                List<Selection> selections = new List<Selection>();
                // Each Selection pairs a SerialNumber with the list of date strings chosen for
                // that unit. Only files whose serial number appears here are read.
                SelectionData.Read(out selections);

                string strStatusTextX = String.Empty;

                // One path per unit's logging file. The PCM-X mode is passed through, and
                // the same flag also decides the Sequence and Time formats below.
                String[] files = CALVERENData.Instance.LoggingData.SerialNumberFiles(m_bIsPcmXMode);


                // loopIndex counts files for the progress text, including files that are skipped.
                // nLogRecordIndex counts every record walked across all read files, including
                // records filtered out by date, and this count is the one compared with the 200000
                // limit.
                int loopIndex = 0;
                int nLogFilesToRead = files.Length;
                int nLogRecordIndex = 0;
                foreach (String item in files)
                {
                    ++loopIndex;
                    String strFile = Path.GetFileNameWithoutExtension(item);
                    // The serial number is rebuilt from the file name: two characters from
                    // position 3, then cCustomCharEncoding.Unit, then everything from position 5
                    // onward. For example, "LOG12345" gives "12" + Unit + "345". A name shorter
                    // than five characters throws here, and the outer catch then ends the whole
                    // population.
                    string strSerialNumber = strFile.Substring(3, 2) + cCustomCharEncoding.Unit + strFile.Substring(5, strFile.Length - 5);
                    strStatusTextX = String.Format(Globals.STATUS_MRX_READ_LOG_FILE, strSerialNumber, loopIndex, nLogFilesToRead);
                    mPleaseWaitForm.SetText(strStatusTextX);

                    // The lookup needs the rebuilt serial number to equal Selection.SerialNumber
                    // exactly. When there is no match, the file is not read at all, but the limit
                    // check after this block still runs.
                    var selection = selections.Find(x => x.SerialNumber == strSerialNumber);
                    if (selection != null)
                    {
                        // After the file is read, its records are taken from
                        // CALVERENData.Instance.LoggingData.UnitLoggingData. nLogTotal sets the
                        // denominator of the progress text.
                        CALVERENData.Instance.ReadLoggingFile(item);
                        int nLogIndex = 0;
                        int nLogTotal = CALVERENData.Instance.LoggingData.UnitLoggingData.Count;

                        foreach (UnitLoggingData loggingData in CALVERENData.Instance.LoggingData.UnitLoggingData)
                        {
                            ++nLogIndex;
                            ++nLogRecordIndex;
                            // The status text is refreshed only on every tenth record of a file.
                            // For example, with 95 records, it shows 10, 20 and so on up to 90.
                            if (nLogIndex % 10 == 0)
                            {
                                strStatusTextX = String.Format(Globals.STATUS_MRX_READ_LOG_RECORDS, strSerialNumber, loopIndex, nLogFilesToRead, nLogIndex, nLogTotal);
                                mPleaseWaitForm.SetText(strStatusTextX);
                            }

                            // A record is used if either its RTC date or its RTC time is valid.
                            // Records with neither are counted but produce no row.
                            if (loggingData.RtcData.Date.IsValid() || loggingData.RtcData.Time.IsValid())
                            {
                                // dateOrg keeps the unconverted RTC date. ConvertUTCtoTZ then
                                // yields the local date and time in the chosen zone. The local
                                // date is formatted with the registry date format for display.
                                Date dateOrg = new Date(loggingData.RtcData.Date.Day, loggingData.RtcData.Date.Month, loggingData.RtcData.Date.Year);
                                Date dateV = new Date();
                                Time timeN = new Time();
                                Utilities.ConvertUTCtoTZ(loggingData.RtcData.Date, loggingData.RtcData.Time, timeZoneInfo, ref dateV, ref timeN);
                                string strDate = dateV.ConvertDateToString(dateFormat);

                                // The date filter tests the original UTC date in ddMMMyy form, not
                                // the converted local date. A record near midnight can therefore
                                // be selected under one day and still show the neighbouring day in
                                // the Date column.
                                if (selection.Dates.Contains(loggingData.RtcData.Date.ConvertDateToString(DateFormat.ddMMMyy)))
                                {
                                    var dataRow = CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.NewRow();
                                    // Sequence uses the record's own logRecordNumber when
                                    // the PCM-X mode is set. Otherwise it uses the running count
                                    // across all files, so it keeps increasing from one unit's
                                    // file to the next.
                                    dataRow[cMRXColumnData.Sequence.ToString()] = m_bIsPcmXMode ? loggingData.logRecordNumber : (uint)nLogRecordIndex;

                                    dataRow[cMRXColumnData.SerialNumber.ToString()] = strSerialNumber;
                                    dataRow[cMRXColumnData.LogSchema.ToString()] = loggingData.Schema.ToString();

                                    // Without the PCM flag, Time is the raw description. With it,
                                    // the description is split on Globals.cSEPARATOR and rebuilt
                                    // as piece 0, then Unit, then the converted hour and minute,
                                    // then ":", then piece 1. A description with no separator
                                    // has an empty piece 1 (the separator is added before the
                                    // split), so it no longer ends the whole population.
                                    dataRow[cMRXColumnData.Time.ToString()] = m_bIsPcmXMode == false ? loggingData.UserData.Description : loggingData.UserData.Description.Split(Globals.cSEPARATOR)[0] + cCustomCharEncoding.Unit + timeN.Hour + ":" + timeN.Minute + ":" + (loggingData.UserData.Description + Globals.cSEPARATOR).Split(Globals.cSEPARATOR)[1];

                                    // If the formatted local date is empty, the Date cell is left
                                    // unset, which shows as DBNull in the CDate column.
                                    if (!string.IsNullOrEmpty(strDate))
                                    {
                                        dataRow[cMRXColumnData.Date.ToString()] = new CDate(strDate);
                                    }
                                    dataRow[cMRXColumnData.TimeOffset.ToString()] = timeN.AsString();

                                    // The numeric fields are cast to UnitLoggingData enums, so the
                                    // string columns receive the enum member names. A value with
                                    // no matching member is stored as its number.
                                    dataRow[cMRXColumnData.RtcUpdated.ToString()] = (UnitLoggingData.RtcUpdated)loggingData.RtcData.Update;
                                    dataRow[cMRXColumnData.MasterMode.ToString()] = (UnitLoggingData.EMasterMode)loggingData.MasterMode;
                                    dataRow[cMRXColumnData.Accessory.ToString()] = (UnitLoggingData.DisabledEnabled)loggingData.LocatorData.AccessoryEnabled;
                                    dataRow[cMRXColumnData.TxMode.ToString()] = (UnitLoggingData.OperatingMode)loggingData.LocatorData.OperatingMode;

                                    // The packed AdditionalData of the locator record is unpacked
                                    // into separate fields. Overload, volume, battery, sonde line,
                                    // accessory type, antenna mode, arrows, compass angle and
                                    // protocol are all read from the unpacked fields below.
                                    UnitLoggingAdditionalData loggingAdditionalData = new UnitLoggingAdditionalData();
                                    loggingAdditionalData.Convert(loggingData.LocatorData.AdditionalData);

                                    dataRow[cMRXColumnData.Overload.ToString()] = (UnitLoggingData.NoYes)loggingAdditionalData.OverloadFlag;
                                    dataRow[cMRXColumnData.Vol.ToString()] = (UnitLoggingData.Volume)loggingAdditionalData.Volume;
                                    dataRow[cMRXColumnData.Bat.ToString()] = (UnitLoggingData.Battery)loggingAdditionalData.Battery;
                                    dataRow[cMRXColumnData.ALine.ToString()] = (UnitLoggingData.SondeLine)loggingAdditionalData.SondeLine;
                                    dataRow[cMRXColumnData.Acc.ToString()] = (UnitLoggingData.AccessoryType)loggingAdditionalData.AccessoryType;

                                    // FaultFindArrow carries two values: the upper four bits feed
                                    // these two flags and the lower four bits become the FFArrow
                                    // column. For example, with schema 2 and 0x21, the upper
                                    // nibble is 2, so bAllow is false and bDisable is true.
                                    bool bAllowLeftRightArrow = loggingData.Schema == 2 && (((loggingData.LocatorData.FaultFindArrow & 0xF0) >> 4) == 0);
                                    bool bDisableLeftRightArrow = loggingData.Schema < 2 || (((loggingData.LocatorData.FaultFindArrow & 0xF0) >> 4) == 2);

                                    // Ant is first set from the enum cast, then overwritten only
                                    // when AntennaMode is 7. In that case the text is
                                    // pipe-vertical when arrows are disabled, automatic when they
                                    // are allowed, and otherwise pipe-horizontal. Any other mode
                                    // keeps the enum value.
                                    dataRow[cMRXColumnData.Ant.ToString()] = (UnitLoggingData.AntennaModeBlackBird)loggingAdditionalData.AntennaMode;
                                    dataRow[cMRXColumnData.Ant.ToString()] = loggingAdditionalData.AntennaMode == 7 ?
                                                                                    (bDisableLeftRightArrow ? Globals.GUI_FFARROW_PIPE_VERTICAL : (bAllowLeftRightArrow ? Globals.GUI_FFARROW_AUTOMATIC : Globals.GUI_FFARROW_PIPE_HORIZONTAL)) :
                                                                                    dataRow[cMRXColumnData.Ant.ToString()];
                                    dataRow[cMRXColumnData.Arr.ToString()] = (UnitLoggingData.LeftRightArrows)loggingAdditionalData.LeftRightArrows;

                                    // A compass angle of 511 is shown as Globals.NO_CHANGE_VALUE
                                    // text. Any other angle is shown as its number.
                                    dataRow[cMRXColumnData.Cmp.ToString()] = loggingAdditionalData.CompassAngle == 511 ? Globals.NO_CHANGE_VALUE : loggingAdditionalData.CompassAngle.ToString();
                                    dataRow[cMRXColumnData.Proc.ToString()] = loggingAdditionalData.ProtocolId;

                                    // A temperature of uint.MaxValue is shown as
                                    // Globals.MISSING_VALUE.
                                    dataRow[cMRXColumnData.Temp.ToString()] = loggingData.LocatorData.Temperature >= uint.MaxValue ? Globals.MISSING_VALUE : loggingData.LocatorData.Temperature.ToString();

                                    dataRow[cMRXColumnData.Freq.ToString()] = loggingData.LocatorData.LocateFrequency;

                                    // LogID bytes are decoded as ASCII. Bytes above 127 become "?"
                                    // under the .NET ASCII encoding.
                                    dataRow[cMRXColumnData.Code.ToString()] = Encoding.ASCII.GetString(loggingData.LocatorData.LogID);
                                    // Signal strength is scaled by 100 and rounded to a whole
                                    // number. For example, 0.734 becomes "73". A negative value
                                    // leaves the S cell empty.
                                    if (loggingData.LocatorData.SignalStrength >= 0)
                                    {
                                        dataRow[cMRXColumnData.S.ToString()] = ((Single)(loggingData.LocatorData.SignalStrength * 100)).ToString("F0");
                                    }
                                    // Depth is converted with the registry depth format only when
                                    // it is zero or more; otherwise the cell stays empty.
                                    if (loggingData.LocatorData.Depth >= 0)
                                    {
                                        dataRow[cMRXColumnData.Depth.ToString()] = Depth.ConvertToDepthFormat(loggingData.LocatorData.Depth, depthFormat);
                                    }

                                    String strCurrent = String.Empty;
                                    // The locate-current format is read from the registry again
                                    // for each row. Current.GetFormat turns the stored string into
                                    // a CurrentFormat.
                                    CALVERENRegistry.Instance.GetLocateCurrent(out strCurrent);
                                    CurrentFormat formatLocCurrent = Current.GetFormat(strCurrent);

                                    // The stored current is multiplied by 1000. In decibel format
                                    // it is then shown as 20·log10 of that product. For example,
                                    // 0.05 gives 50, or about 33.98 in decibels. A current of
                                    // exactly 0 passes this check only in milliamps, since in
                                    // decibel format Math.Log10 of 0 gives negative infinity.
                                    if (loggingData.LocatorData.Current > 0 || (loggingData.LocatorData.Current == 0 && formatLocCurrent != CurrentFormat.Decibel))
                                    {
                                        dataRow[cMRXColumnData.Current.ToString()] = (formatLocCurrent == CurrentFormat.Decibel ? 20 * Math.Log10(loggingData.LocatorData.Current * 1000) : loggingData.LocatorData.Current * 1000);
                                    }

                                    dataRow[cMRXColumnData.CD_Phase.ToString()] = loggingData.LocatorData.CDPhase.ToString("0.0");

                                    // The lower nibble of FaultFindArrow picks the arrow enum. For
                                    // 0x21 this is 1.
                                    dataRow[cMRXColumnData.FFArrow.ToString()] = (UnitLoggingData.FaultFindArrow)(loggingData.LocatorData.FaultFindArrow & 0x0F);
                                    dataRow[cMRXColumnData.Warn.ToString()] = (UnitLoggingData.DisabledEnabled)loggingData.LocatorData.UserWarnings;
                                    dataRow[cMRXColumnData.Sound.ToString()] = (UnitLoggingData.NoYes)loggingData.LocatorData.StrikeAlertSounding;
                                    // Gain 255 is shown as the automatic-gain text. Gain 254
                                    // leaves the cell empty. Every other value is stored as the
                                    // number.
                                    if (loggingData.LocatorData.Gain == 255)
                                    {
                                        dataRow[cMRXColumnData.Gain.ToString()] = Globals.GUI_DATA_AUTOMATIC_GAIN;
                                    }
                                    else if (loggingData.LocatorData.Gain != 254)
                                    {
                                        dataRow[cMRXColumnData.Gain.ToString()] = loggingData.LocatorData.Gain;
                                    }
                                    dataRow[cMRXColumnData.Gpsd.ToString()] = (UnitLoggingData.DopStatus)loggingData.LocatorData.DopStatus;
                                    dataRow[cMRXColumnData.Dicat.ToString()] = loggingData.LocatorData.AudioIndication;
                                    dataRow[cMRXColumnData.GpsMode.ToString()] = (UnitLoggingData.GpsMode)loggingData.LocatorData.GpsMode;
                                    dataRow[cMRXColumnData.CDReset.ToString()] = (UnitLoggingData.NoYes)loggingData.LocatorData.CdReset;
                                    dataRow[cMRXColumnData.Key.ToString()] = loggingData.LocatorData.KeyStrokeString();
                                    dataRow[cMRXColumnData.Menu.ToString()] = (UnitLoggingData.NoYes)loggingData.LocatorData.MenuActive;
                                    dataRow[cMRXColumnData.BTooth.ToString()] = (UnitLoggingData.BluetoothEnabled)loggingData.LocatorData.BluetoothEnanbled;
                                    dataRow[cMRXColumnData.SideStep.ToString()] = (UnitLoggingData.NoYes)loggingData.LocatorData.SideStepActive;
                                    dataRow[cMRXColumnData.SystemLanguage.ToString()] = (UnitLoggingData.Language)loggingData.LocatorData.Language;
                                    dataRow[cMRXColumnData.DepthUnits.ToString()] = (UnitLoggingData.DepthUnits)loggingData.LocatorData.DepthUnits;
                                    dataRow[cMRXColumnData.PowerSetting.ToString()] = (UnitLoggingData.PowerSetting)loggingData.LocatorData.PowerSetting;
                                    dataRow[cMRXColumnData.CompassActive.ToString()] = (UnitLoggingData.DisabledEnabled)loggingData.LocatorData.CompassEnabled;

                                    strDate = dateOrg.ToString();
                                    // GPS dilution and altitude keep one decimal place. Latitude
                                    // and longitude keep fourteen, so the text holds the full
                                    // stored precision.
                                    dataRow[cMRXColumnData.HDop.ToString()] = loggingData.GpsData.HorizontalDilution.ToString("0.0");
                                    dataRow[cMRXColumnData.Altitude.ToString()] = loggingData.GpsData.Altitude.ToString("0.0");
                                    dataRow[cMRXColumnData.GpsFlag.ToString()] = (UnitLoggingData.GpsFix)loggingData.GpsData.GPSFix;
                                    dataRow[cMRXColumnData.GpsSatellite.ToString()] = loggingData.GpsData.NumberSatellites;
                                    dataRow[cMRXColumnData.GpsLat.ToString()] = loggingData.GpsData.Latitude.ToString("F14");
                                    dataRow[cMRXColumnData.GpsLon.ToString()] = loggingData.GpsData.Longitude.ToString("F14");

                                    // A negative ACVG magnitude leaves its cell empty.
                                    if (loggingData.PcmData.AcvgMagnitude >= 0.0F)
                                    {
                                        dataRow[cMRXColumnData.AcvgMag.ToString()] = loggingData.PcmData.AcvgMagnitude;
                                    }
                                    //4Hz CD Line current format.
                                    string strPcmCurrent = String.Empty;
                                    // The 4 Hz current uses its own registry format, separate from
                                    // the locate current. The same ×1000 and 20·log10 rule applies
                                    // as above. There is no sign check here, so a negative value
                                    // in decibel format gives NaN.
                                    CALVERENRegistry.Instance.GetPcmCurrent(ref strPcmCurrent);
                                    CurrentFormat formatPcmCurrent = Current.GetFormat(strPcmCurrent);

                                    dataRow[cMRXColumnData.PcmCurrent4Hz.ToString()] = (formatPcmCurrent == CurrentFormat.Decibel ? 20 * Math.Log10(loggingData.PcmData.PcmCurrent4Hz * 1000) : loggingData.PcmData.PcmCurrent4Hz * 1000);

                                    dataRow[cMRXColumnData.PcmPhase4Hz.ToString()] = loggingData.PcmData.PcmPhase4Hz;

                                    dataRow[cMRXColumnData.FFPhase.ToString()] = loggingData.LocatorData.FaultFindPhase;
                                    dataRow[cMRXColumnData.FFSignal.ToString()] = loggingData.LocatorData.FaultFindSignal;

                                    // Rows are added one at a time to the live table. The new row
                                    // does not exist in the table until this call, so any row
                                    // abandoned by an exception before this point is lost.
                                    CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Rows.Add(dataRow);

                                    // The inner loop stops at the limit only on a record that
                                    // produced a row. If the limit is crossed on a filtered-out
                                    // record, the rest of that file is still walked, and the check
                                    // after the file stops the outer loop.
                                    if (nLogRecordIndex >= 200000)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // The check runs after every file, including skipped ones. Once the count
                    // reaches 200000, the localized warning is shown and no further files are
                    // read.
                    if (200000 <= nLogRecordIndex)
                    {
                        // GetTagFromName receives the tag name twice: once as the name to look up
                        // and once as the default text.
                        string strCaption = LanguageData.Instance.GetTagFromName(Globals.GUI_CAPTION_WARNING, Globals.GUI_CAPTION_WARNING);
                        string strText = LanguageData.Instance.GetTagFromName(Globals.GUI_MESSAGES_LOGMAX,
                            Globals.GUI_MESSAGES_LOGMAX);
                        // The dialog is modal and shown from within the loop, so population pauses
                        // until the user closes it. The returned result is not used.
                        System.Windows.Forms.MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                }

                // ApplyFieldSelection runs only after every column exists and all rows are added.
                // If an exception skips to the catch, this call is skipped too.
                ApplyFieldSelection();

                // The final row and column counts are stored on the singleton for other code to
                // read. They are set only when population completes without an exception.
                CALVERENDataTable.CALVERENDataTable.Instance.mRows = CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Rows.Count;
                CALVERENDataTable.CALVERENDataTable.Instance.mColumns = CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Count;
            }
            catch (Exception ex)
            {
                // The exception is written to the shared exception log under this method's
                // identifier and not rethrown, so the caller cannot tell a failed population from
                // a complete one.
                ExceptionLog.Instance.Write(cException.Exception_MRXDataForm_PopulateDataGrid, ex);
            }
        }
        #endregion
    }
}
