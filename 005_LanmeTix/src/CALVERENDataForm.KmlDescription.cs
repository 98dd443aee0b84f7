/*
 * Builds the description text for one grid row that goes with a placemark in a KML export, adding
 * the parts in a fixed order. The parts are a heading with the place name, an optional position
 * line, the date and time, an optional Survey Log block and an optional Data Log block. Every
 * choice is read from saved settings through CALVERENRegistry.Instance on each call: the tag format,
 * three RGB colours, one flag per survey field, one flag per data-log field and the unit formats.
 * The format flag and packed colours are passed to GetMultiLineString, GetParam and the
 * PreFiveLocateTableBegin and PreFiveLocateTableEnd pair, which produce the markup for each piece.
 * Any exception is logged and swallowed, so the method always returns normally.
 */
using System;
using System.Windows.Forms;
using CALVERENCommon;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using SyteVik;

namespace LanmeTix
{
    public partial class CALVERENDataForm : Form
    {

        /// <summary>
        /// Row must come from this form's grid and have every Column cell used below. The header
        /// assignment replaces whatever text the caller passed in KmlDescrInfo rather than adding
        /// to it. On return the string holds the full description or, after an error, the part
        /// built before the failure.
        /// </summary>
        private void GetKmlDescriptionInformation(DataGridViewRow Row, ref String KmlDescrInfo)
        {
            // Everything runs inside one try, so a malformed setting or a null cell value ends the
            // build and is logged instead of reaching the caller.
            try
            {
                // KmlTagFormatEnum is reused as the buffer for every flag setting read below, so
                // after the next read it no longer holds the format; only bPreJavascript keeps
                // that choice.
                string KmlTagFormatEnum = string.Empty;
                // These three strings, and the three integers below, are reused in turn for the
                // header, locate-data and marker-data colours. Each triple is converted and packed
                // before the next reads overwrite it.
                string KmlTagHeaderColourRed = string.Empty;
                string KmlTagHeaderColourGreen = string.Empty;
                string KmlTagHeaderColourBlue = string.Empty;
                int RedVal = 0;
                int BlueVal = 0;
                int GreenVal = 0;
                bool RetVal;

                RetVal = CALVERENRegistry.Instance.GetKmlTagFormat(ref KmlTagFormatEnum);
                // string.Compare here is case-sensitive, so only the exact stored text "PreFive"
                // sets bPreJavascript; any other stored value makes it false and selects the other
                // tag format in every helper call.
                bool bPreJavascript = (string.Compare(KmlTagFormatEnum, "PreFive") == 0);

                // Header colour channels are read as text and converted below.
                RetVal = CALVERENRegistry.Instance.GetKmlTagHeaderColourRed(ref KmlTagHeaderColourRed);
                RetVal = CALVERENRegistry.Instance.GetKmlTagHeaderColourGreen(ref KmlTagHeaderColourGreen);
                RetVal = CALVERENRegistry.Instance.GetKmlTagHeaderColourBlue(ref KmlTagHeaderColourBlue);
                // Convert.ToInt32 turns a null setting into 0 and throws FormatException for
                // non-numeric text. The catch below logs that, and the caller's string is left as
                // passed in because nothing has been written yet.
                RedVal=(Convert.ToInt32(KmlTagHeaderColourRed));
                GreenVal=(Convert.ToInt32(KmlTagHeaderColourGreen));
                BlueVal=(Convert.ToInt32(KmlTagHeaderColourBlue));
                // Each channel becomes two uppercase hex digits in red, green, blue order; for
                // example 255, 128 and 0 give "FF8000". Values from 0 to 255 keep the result at
                // six characters, while a larger value adds digits and a negative one gives eight
                // hex digits for that channel.
                string KmlTagHeaderRgbValue = RedVal.ToString("X2") + GreenVal.ToString("X2") + BlueVal.ToString("X2");

                // The same buffers now receive the locate-data colour, which every heading and
                // entry in both the survey and data-log blocks uses.
                RetVal = CALVERENRegistry.Instance.GetKmlTagLocateDataColourRed(ref KmlTagHeaderColourRed);
                RetVal = CALVERENRegistry.Instance.GetKmlTagLocateDataColourGreen(ref KmlTagHeaderColourGreen);
                RetVal = CALVERENRegistry.Instance.GetKmlTagLocateDataColourBlue(ref KmlTagHeaderColourBlue);
                RedVal = (Convert.ToInt32(KmlTagHeaderColourRed));
                GreenVal = (Convert.ToInt32(KmlTagHeaderColourGreen));
                BlueVal = (Convert.ToInt32(KmlTagHeaderColourBlue));
                // Packed the same way as the header colour, for example 0, 0 and 255 give
                // "0000FF".
                string KmlTagLocateDataRgbValue = RedVal.ToString("X2") + GreenVal.ToString("X2") + BlueVal.ToString("X2");

                // The marker-data colour is read and packed with the same steps.
                RetVal = CALVERENRegistry.Instance.GetKmlTagMarkerDataColourRed(ref KmlTagHeaderColourRed);
                RetVal = CALVERENRegistry.Instance.GetKmlTagMarkerDataColourGreen(ref KmlTagHeaderColourGreen);
                RetVal = CALVERENRegistry.Instance.GetKmlTagMarkerDataColourBlue(ref KmlTagHeaderColourBlue);
                RedVal = (Convert.ToInt32(KmlTagHeaderColourRed));
                GreenVal = (Convert.ToInt32(KmlTagHeaderColourGreen));
                BlueVal = (Convert.ToInt32(KmlTagHeaderColourBlue));
                string KmlTagMarkerDataRgbValue = RedVal.ToString("X2") + GreenVal.ToString("X2") + BlueVal.ToString("X2");

                //
                // Survey Log Data
                //
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyLogRecord(ref KmlTagFormatEnum);
                // Convert.ToBoolean accepts "True" or "False" in any letter case and maps a null
                // setting to false. Any other text throws FormatException, so one malformed flag
                // setting aborts the whole description before any text is written.
                bool bSurveyLogRecord = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyMasterMode(ref KmlTagFormatEnum);
                // Each survey flag below decides whether its own line appears in the Survey Log
                // block. Most of them are also tested together to decide whether that block is
                // written at all.
                bool bSyrveyMasterMode = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyAccessoryEnabled(ref KmlTagFormatEnum);
                bool bSurveyAccessoryEnabled = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyFFArrow(ref KmlTagFormatEnum);
                bool bSurveyFFArrow = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyUserWarnings(ref KmlTagFormatEnum);
                bool bSurveyUserWarnings = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyBattery(ref KmlTagFormatEnum);
                bool bSurveyBattery = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyStrikeAlertSounding(ref KmlTagFormatEnum);
                bool bSurveyStrikeAlertSounding = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyAccessoryType(ref KmlTagFormatEnum);
                bool bSurveyAccessoryType = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyTemperature(ref KmlTagFormatEnum);
                bool bSurveyTemperature = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyLeftRightArrows(ref KmlTagFormatEnum);
                bool bSurveyLeftRightArrows = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyDOPStatus(ref KmlTagFormatEnum);
                bool bSurveyDopStatus = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyDepth(ref KmlTagFormatEnum);
                bool bSurveyDepth = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyFaultFindSignal(ref KmlTagFormatEnum);
                bool bSurveyFaultFindSignal = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyFaultFindPhase(ref KmlTagFormatEnum);
                bool bSurveyFaultFindPhase = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyCurrent(ref KmlTagFormatEnum);
                bool bSurveyCurrent = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyCdPhase(ref KmlTagFormatEnum);
                bool bSurveyCdPhase = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveySignalStrength(ref KmlTagFormatEnum);
                bool bSurveySignalStrength = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyGain(ref KmlTagFormatEnum);
                bool bSurveyGain = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportSurveyGpsMode(ref KmlTagFormatEnum);
                bool bSurveyGpsMode = Convert.ToBoolean(KmlTagFormatEnum);
                
                //
                //Data Log
                //
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogMasterMode(ref KmlTagFormatEnum);
                // Data-log flags are read the same way and control the Data Log block and its
                // lines.
                bool bDataLogMasterMode = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogAccessoryEnabled(ref KmlTagFormatEnum);
                bool bDataLogAccessoryEnabled = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogFfArrow(ref KmlTagFormatEnum);
                bool bDataLogFfArrow = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogUserWarning(ref KmlTagFormatEnum);
                bool bDataLogUserWarning = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogStrikeAlertSounding(ref KmlTagFormatEnum);
                bool bDataLogStrikeAlertSounding = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogTemperature(ref KmlTagFormatEnum);
                bool bDataLogTemperature = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogDopStatus(ref KmlTagFormatEnum);
                bool bDataLogDopStatus = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogOverloadWarning(ref KmlTagFormatEnum);
                bool bDataLogOverloadWarning = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogAudioIndication(ref KmlTagFormatEnum);
                bool bDataLogAudioIndication = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogCdReset(ref KmlTagFormatEnum);
                bool bDataLogCdReset = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogKeyStroke(ref KmlTagFormatEnum);
                bool bDataLogKeyStroke = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogMenuActive(ref KmlTagFormatEnum);
                bool bDataLogMenuActive = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogBluetoothEnabled(ref KmlTagFormatEnum);
                bool bDataLogBluetoothEnabled = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogSideStepActive(ref KmlTagFormatEnum);
                bool bDataLogSideStep = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogLanguage(ref KmlTagFormatEnum);
                bool bDataLogLanguage = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogDepthUnits(ref KmlTagFormatEnum);
                bool bDataLogDepthUnits = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogPowerSetting(ref KmlTagFormatEnum);
                bool bDataLogPowerSetting = Convert.ToBoolean(KmlTagFormatEnum);
                RetVal = CALVERENRegistry.Instance.GetKmlExportDataLogCompassEnabled(ref KmlTagFormatEnum);
                bool bDataLogCompassEnabled = Convert.ToBoolean(KmlTagFormatEnum);

                //Get Units of Queries Needed to build up the Description.
                string PcmTagCurrent = string.Empty;
                // Unit settings are read once per call, before any text is written, so a failure
                // here also leaves the caller's string unchanged.
                RetVal = CALVERENRegistry.Instance.GetPcmCurrent(ref PcmTagCurrent);
                CurrentFormat fm = Current.GetFormat(PcmTagCurrent);
                DepthFormat fm1 = CALVERENRegistry.Instance.GetDepthFormat();
                // sDepth is the unit text passed with the survey Depth value. GetParam receives
                // the value and its unit as separate arguments.
                string sDepth = Depth.GetUnits(fm1);

                //
                // Place Name of record in the Header
                //
                KmlDescrInfo = GetMultiLineString(bPreJavascript, KmlTagHeaderRgbValue, Row.Cells[ColumnLocation].Value.ToString());

                //
                // If GPS Record , place Coords in the Header
                //
                string LocString = Row.Cells[ColumnCentreFix].Value.ToString();
                // An empty centre-fix text leaves the position line out altogether. A null cell
                // value instead throws when ToString is called on it, which ends the build through
                // the catch.
                if (!string.IsNullOrEmpty(LocString))
                {
                    // The position text is added as it stands, followed by a line break, straight
                    // after the heading markup.
                    KmlDescrInfo = KmlDescrInfo + LocString + System.Environment.NewLine;
                }

                // Place Date and Time of record in the Header
                //
                string DateString = Row.Cells[ColumnSurveyDate].Value.ToString() + " " + Row.Cells[ColumnSurveyTime].Value + System.Environment.NewLine;
                // A line break is added first, then the date line. The date line joins the date
                // cell's text, one space and the time cell. Because the time value is concatenated
                // without ToString, a null time adds nothing, while a null date value throws.
                KmlDescrInfo = KmlDescrInfo + System.Environment.NewLine;
                // The date line already ends with a line break, so the leading line break of
                // either block below leaves one blank line before that block's heading.
                KmlDescrInfo = KmlDescrInfo + DateString;

                //
                // If Results Record show the Survey Results.
                //
                if (bSyrveyMasterMode || bSurveyAccessoryEnabled || bSurveyFFArrow || bSurveyUserWarnings || bSurveyBattery || bSurveyStrikeAlertSounding ||
                    bSurveyAccessoryType || bSurveyTemperature || bSurveyLeftRightArrows || bSurveyDopStatus || bSurveyDepth ||
                    bSurveyFaultFindSignal || bSurveyCurrent || bSurveyCdPhase || bSurveySignalStrength ||
                    bSurveyGain || bSurveyGpsMode)
                {
                    // The Survey Log block is written only when at least one flag in the condition
                    // above is set. With none set, the output goes straight from the date line to
                    // the data-log test.
                    KmlDescrInfo = KmlDescrInfo + System.Environment.NewLine;
                    // The block heading uses the locate-data colour, not the header colour used
                    // for the place name.
                    KmlDescrInfo = KmlDescrInfo + GetMultiLineString(bPreJavascript, KmlTagLocateDataRgbValue, "Survey Log:");
                    KmlDescrInfo = KmlDescrInfo + System.Environment.NewLine;
                    // PreFiveLocateTableBegin here and PreFiveLocateTableEnd after the entries
                    // receive the same format flag. Every survey entry is appended between the two
                    // calls, so the entries fall inside the block that the pair frames.
                    KmlDescrInfo = KmlDescrInfo + PreFiveLocateTableBegin(bPreJavascript); 

                    // Entries follow this fixed order. Each is built by GetParam from the format
                    // flag, colour, label, the cell's text and a unit suffix; an empty suffix is
                    // passed for values shown without a unit.
                    if (bSyrveyMasterMode)
                    {
                        // The survey Mode line reads ColumnSurveyMode, while the data-log block
                        // reads ColumnDataLogMode for its own Mode line.
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Mode", Row.Cells[ColumnSurveyMode].Value.ToString(), "");
                    }
                    if (bSurveyAccessoryEnabled)
                    {
                        // ColumnAccessory is also read by the data-log block, so when both
                        // Accessory flags are set the same cell value appears in both blocks. The
                        // same holds for the other columns the two blocks share.
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Accessory", Row.Cells[ColumnAccessory].Value.ToString(), "");
                    }
                    if (bSurveyFFArrow)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "FaultFind Arrow", Row.Cells[ColumnFaultFindArrow].Value.ToString(), "");
                    }
                    if (bSurveyUserWarnings)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "User Warnings", Row.Cells[ColumnUserWarnings].Value.ToString(), "");
                    }
                    if (bSurveyBattery)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Battery", Row.Cells[ColumnBattery].Value.ToString(), "");
                    }
                    if (bSurveyStrikeAlertSounding)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Strike Alert Sounding", Row.Cells[ColumnStrikeAlertSounding].Value.ToString(), "");
                    }
                    if (bSurveyAccessoryType)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Accessory Type", Row.Cells[ColumnAccessoryType].Value.ToString(), "");
                    }
                    if (bSurveyTemperature)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Temperature", Row.Cells[ColumnTemperature].Value.ToString(), "");
                    }
                    if (bSurveyLeftRightArrows)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Left Right Arrows", Row.Cells[ColumnLeftRightArrows].Value.ToString(), "");
                    }
                    if (bSurveyDopStatus)
                    {
                        // A DOP status cell whose text is exactly "None" is left out. Any other
                        // text, for example "2", is written as that value with no unit.
                        if (string.Compare(Row.Cells[ColumnSurveyDopStatus].Value.ToString(), "None") != 0)
                        {
                            KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "DOP Status", Row.Cells[ColumnSurveyDopStatus].Value.ToString(), "");
                        }
                    }
                    if(bSurveyDepth)
                    {
                        // Depth is the only entry whose unit comes from settings, through sDepth
                        // from the depth format read earlier.
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Depth", Row.Cells[ColumnDepth].Value.ToString(), sDepth);
                    }
                    if (bSurveyCurrent)
                    {
                        // Current is written with the fixed unit text "mA".
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Current", Row.Cells[ColumnCurrent].Value.ToString(), "mA");
                    }
                    if (bSurveyCdPhase)
                    {
                        // The remaining entries pass fixed unit texts such as "%", "°" or "dB",
                        // which GetParam receives alongside the value.
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "CD Phase", Row.Cells[ColumnCdPhase].Value.ToString(), "°");
                    }
                    if (bSurveySignalStrength)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Signal Strength", Row.Cells[ColumnSignalStrength].Value.ToString(), "%");
                    }
                    if (bSurveyFaultFindPhase)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "FaultFind Phase", Row.Cells[ColumnFaultFindPhase].Value.ToString(), "°");
                    }
                    if (bSurveyFaultFindSignal)
                    {
                        // FaultFind Signal carries the "dB" unit text.
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "FaultFind Signal", Row.Cells[ColumnFaultFindSignal].Value.ToString(), "dB");
                    }
                    if (bSurveyGain)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Gain", Row.Cells[ColumnGain].Value.ToString(), "dB");
                    }
                    if (bSurveyGpsMode)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "GPS Mode", Row.Cells[ColumnGpsMode].Value.ToString(), "");
                    }

                    // This closes the survey block whenever it was opened, even if every enabled
                    // entry was skipped. For example, if DOP status is the only enabled survey
                    // field and its cell reads "None", the heading and an empty table pair are
                    // still written.
                    KmlDescrInfo = KmlDescrInfo + PreFiveLocateTableEnd(bPreJavascript);
                }

                //
                // If Data Log Record show the DataLog Results.
                //
                if (bDataLogMasterMode || bDataLogAccessoryEnabled || bDataLogFfArrow || bDataLogUserWarning || bDataLogStrikeAlertSounding || 
                    bDataLogTemperature || bDataLogDopStatus || bDataLogOverloadWarning || bDataLogAudioIndication || 
                    bDataLogCdReset || bDataLogKeyStroke || bDataLogMenuActive || bDataLogBluetoothEnabled || bDataLogSideStep || 
                    bDataLogLanguage || bDataLogDepthUnits || bDataLogPowerSetting || bDataLogCompassEnabled)
                {
                    // The Data Log block follows the same pattern as the survey block: a line
                    // break, a heading in the locate-data colour, the table opening, the enabled
                    // entries and then the table closing.
                    KmlDescrInfo = KmlDescrInfo + System.Environment.NewLine;
                    KmlDescrInfo = KmlDescrInfo + GetMultiLineString(bPreJavascript, KmlTagLocateDataRgbValue, "Data Log:"); 
                    KmlDescrInfo = KmlDescrInfo + System.Environment.NewLine;
                    // The same format flag goes to this opening call and to the closing call
                    // below, so both blocks use one format throughout.
                    KmlDescrInfo = KmlDescrInfo + PreFiveLocateTableBegin(bPreJavascript);
                    
                    // The Mode line is only reachable once the block is open, which takes at least
                    // one of the flags tested in the condition above.
                    if (bDataLogMasterMode)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Mode", Row.Cells[ColumnDataLogMode].Value.ToString(), "");
                    }

                    if (bDataLogAccessoryEnabled)
                    {
                        // Like the survey Accessory line, this reads ColumnAccessory.
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Accessory", Row.Cells[ColumnAccessory].Value.ToString(), "");
                    }
                    if (bDataLogFfArrow)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "FaultFind Arrow", Row.Cells[ColumnFaultFindArrow].Value.ToString(), "");
                    }
                    if (bDataLogUserWarning)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "User Warnings", Row.Cells[ColumnUserWarnings].Value.ToString(), "");
                    }
                    if (bDataLogStrikeAlertSounding)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Strike Alert Sounding", Row.Cells[ColumnStrikeAlertSounding].Value.ToString(), "");
                    }
                    if (bDataLogTemperature)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Temperature", Row.Cells[ColumnTemperature].Value.ToString(), "");
                    }
                    if (bDataLogDopStatus)
                    {
                        // Unlike the survey block, the data-log DOP status reads
                        // ColumnDataLogDopStatus, is written without a unit and has no "None"
                        // check, so a "None" value appears as is.
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "DOP Status", Row.Cells[ColumnDataLogDopStatus].Value.ToString(), "");
                    }
                    if (bDataLogOverloadWarning)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Overload Warning", Row.Cells[ColumnOverloadWarning].Value.ToString(), "");
                    }
                    if (bDataLogAudioIndication)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Audio Indication", Row.Cells[ColumnAudioIndication].Value.ToString(), "");
                    }
                    if (bDataLogCdReset)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "CD Reset", Row.Cells[ColumnCdReset].Value.ToString(), "");
                    }
                    if (bDataLogKeyStroke)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Key Stroke", Row.Cells[ColumnKeyStroke].Value.ToString(), "");
                    }
                    if (bDataLogMenuActive)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Menu Active", Row.Cells[ColumnMenuActive].Value.ToString(), "");
                    }
                    if (bDataLogBluetoothEnabled)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Bluetooth Enabled", Row.Cells[ColumnBluetoothEnabled].Value.ToString(), "");
                    }
                    if (bDataLogSideStep)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Side Step", Row.Cells[ColumnSideStep].Value.ToString(), "");
                    }
                    if (bDataLogLanguage)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Language", Row.Cells[ColumnLanguage].Value.ToString(), "");
                    }
                    if (bDataLogDepthUnits)
                    {
                        // Depth Units shows the cell's own text with no suffix, independent of the
                        // sDepth unit used for the survey Depth line.
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Depth Units", Row.Cells[ColumnDepthUnits].Value.ToString(), "");
                    }
                    if (bDataLogPowerSetting)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Power Setting", Row.Cells[ColumnPowerSetting].Value.ToString(), "");
                    }
                    if (bDataLogCompassEnabled)
                    {
                        KmlDescrInfo = KmlDescrInfo + GetParam(bPreJavascript, KmlTagLocateDataRgbValue, "Compass Enabled", Row.Cells[ColumnCompassEnabled].Value.ToString(), "");
                    }

                    // This closes the data-log block. When neither block is written, the
                    // description ends with the date line and its line break.
                    KmlDescrInfo = KmlDescrInfo + PreFiveLocateTableEnd(bPreJavascript);
                }
            }
            catch(Exception err)
            {
                // The message names this method, so the log entry can be traced back to the
                // description build.
                string exceptMsg = "GetKmlDescriptionInformation -> Failed To Get Kml Description Information.";
                // The exception is logged and not rethrown, so the method returns normally either
                // way. KmlDescrInfo keeps whatever had been appended before the failure, or the
                // caller's own text if the failure came before the header was assigned.
                ExceptionLog.Instance.Write(exceptMsg,err);
            }
        }
    }
}
