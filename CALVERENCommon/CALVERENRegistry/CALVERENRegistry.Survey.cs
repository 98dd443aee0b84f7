/*
 * Reads and writes the survey and KML settings as named string values through GetValue and
 * SetValue, each read passing a default value. The KML settings are kept in one table,
 * KmlDefaults, which maps each name to its default. GetKml looks the default up by name, and each
 * named KML getter only fixes that name. Every value is a string: the flags are "True" or "False",
 * while colours, scales, widths and filters are decimal text, so callers must parse what they
 * read.
 */
using System.Collections.Generic;

namespace CALVERENCommon.CALVERENRegistry
{
    //==============================================================================
    // The survey page's settings: the export file name ("1" serial number, "2"
    // date, "3" both), whether the unit's surveys are deleted after they are read
    // ("True"/"False"), and the KML settings that the KML writers read and the KML
    // options dialog edits: colours are 0-255 per channel, scales tenths (10 =
    // 1.0), the filters and the fields of a placemark's description "True"/"False"
    //==============================================================================
    public partial class CALVERENRegistry
    {
        #region Survey
        /// <summary>
        /// The default "2" picks the date-based file name when nothing has been stored.
        /// </summary>
        public bool GetSurveyExportFormat(ref string szValue) { return GetValue("SurveyExportFormat", "2", ref szValue); }
        public bool SetSurveyExportFormat(string szValue) { return SetValue("SurveyExportFormat", szValue); }
        /// <summary>
        /// The default is "True", so surveys are deleted after they are read unless the user has
        /// turned this off.
        /// </summary>
        public bool GetDeleteSurveyData(ref string szValue) { return GetValue("DeleteSurveyData", Constants.Constants.szTrue, ref szValue); }
        public bool SetDeleteSurveyData(string szValue) { return SetValue("DeleteSurveyData", szValue); }
        #endregion

        #region KML
        //===========================================================================
        // The KML settings by name with their defaults
        //===========================================================================
        public static readonly Dictionary<string, string> KmlDefaults = new Dictionary<string, string>
        {
            { "KmlDisplayLine", "True" },
            { "KmlExportDataLogAccessoryEnabled", "True" },
            { "KmlExportDataLogAudioIndication", "True" },
            { "KmlExportDataLogBluetoothEnabled", "True" },
            { "KmlExportDataLogCdReset", "True" },
            { "KmlExportDataLogCompassEnabled", "True" },
            { "KmlExportDataLogDepthUnits", "True" },
            { "KmlExportDataLogDopStatus", "True" },
            { "KmlExportDataLogFfArrow", "True" },
            { "KmlExportDataLogKeyStroke", "True" },
            { "KmlExportDataLogLanguage", "True" },
            { "KmlExportDataLogMasterMode", "True" },
            { "KmlExportDataLogMenuActive", "True" },
            { "KmlExportDataLogOverloadWarning", "True" },
            { "KmlExportDataLogPowerSetting", "True" },
            { "KmlExportDataLogSideStepActive", "True" },
            { "KmlExportDataLogStrikeAlertSounding", "True" },
            { "KmlExportDataLogTemperature", "True" },
            { "KmlExportDataLogUserWarning", "True" },
            { "KmlExportSurveyAccessoryEnabled", "True" },
            { "KmlExportSurveyAccessoryType", "True" },
            { "KmlExportSurveyBattery", "True" },
            { "KmlExportSurveyCdPhase", "True" },
            { "KmlExportSurveyCurrent", "True" },
            { "KmlExportSurveyDOPStatus", "True" },
            { "KmlExportSurveyDepth", "True" },
            { "KmlExportSurveyFFArrow", "True" },
            { "KmlExportSurveyFaultFindPhase", "True" },
            { "KmlExportSurveyFaultFindSignal", "True" },
            { "KmlExportSurveyGain", "True" },
            { "KmlExportSurveyGpsMode", "True" },
            { "KmlExportSurveyLeftRightArrows", "True" },
            { "KmlExportSurveyLogRecord", "True" },
            { "KmlExportSurveyMasterMode", "True" },
            { "KmlExportSurveyProtocolID", "True" },
            { "KmlExportSurveySignalStrength", "True" },
            { "KmlExportSurveyStrikeAlert", "True" },
            { "KmlExportSurveyStrikeAlertSounding", "True" },
            { "KmlExportSurveyTemperature", "True" },
            { "KmlExportSurveyUserWarnings", "True" },
            { "KmlFilterDataLogs", "False" },
            { "KmlFilterPrecision", "10" },
            { "KmlFilterSample", "1" },
            { "KmlFilterSatellites", "4" },
            { "KmlFilterSurveyMeasurements", "False" },
            { "KmlIconColourHighlightBlue", "0" },
            { "KmlIconColourHighlightGreen", "0" },
            { "KmlIconColourHighlightRed", "255" },
            { "KmlIconColourNormalBlue", "0" },
            { "KmlIconColourNormalGreen", "255" },
            { "KmlIconColourNormalRed", "255" },
            { "KmlIconPath", "http://maps.google.com/mapfiles/kml/paddle/wht-blank.png" },
            { "KmlIconScale", "10" },
            { "KmlLabelColourHighlightBlue", "0" },
            { "KmlLabelColourHighlightGreen", "255" },
            { "KmlLabelColourHighlightRed", "255" },
            { "KmlLabelColourNormalBlue", "255" },
            { "KmlLabelColourNormalGreen", "255" },
            { "KmlLabelColourNormalRed", "255" },
            { "KmlLabelColourOpacity", "255" },
            { "KmlLabelFormat", "NUMBER" },
            { "KmlLabelScale", "10" },
            { "KmlLineColourBlue", "255" },
            { "KmlLineColourGreen", "0" },
            { "KmlLineColourRed", "0" },
            { "KmlLineWidth", "2" },
            { "KmlTagFormat", "EXTERNAL" },
            { "KmlTagHeaderColourBlue", "255" },
            { "KmlTagHeaderColourGreen", "204" },
            { "KmlTagHeaderColourRed", "153" },
            { "KmlTagLocateDataColourBlue", "204" },
            { "KmlTagLocateDataColourGreen", "255" },
            { "KmlTagLocateDataColourRed", "204" },
            { "KmlTagMarkerDataColourBlue", "204" },
            { "KmlTagMarkerDataColourGreen", "255" },
            { "KmlTagMarkerDataColourRed", "255" },
        };

        /// <summary>
        /// Looks up the default with the Dictionary indexer, so a name that is not a key of
        /// KmlDefaults throws KeyNotFoundException before GetValue is reached; adding a KML setting
        /// means adding its name and default to that table first.
        /// </summary>
        public bool GetKml(string szName, ref string szValue) { return GetValue(szName, KmlDefaults[szName], ref szValue); }
        /// <summary>
        /// Accepts any name, with no check against KmlDefaults. A value stored under a name that is
        /// missing from the table can therefore not be read back through GetKml.
        /// </summary>
        public bool SetKml(string szName, string szValue) { return SetValue(szName, szValue); }

        /// <summary>
        /// Each named getter from here to the end passes its own name, and each of those names is a
        /// key of KmlDefaults, so none of them can hit the missing-key case.
        /// </summary>
        public bool GetKmlDisplayLine(ref string szValue) { return GetKml("KmlDisplayLine", ref szValue); }
        /// <summary>
        /// The data-log field flags all default to "True", so a placemark shows every one of these
        /// fields until the user turns some off.
        /// </summary>
        public bool GetKmlExportDataLogAccessoryEnabled(ref string szValue) { return GetKml("KmlExportDataLogAccessoryEnabled", ref szValue); }
        public bool GetKmlExportDataLogAudioIndication(ref string szValue) { return GetKml("KmlExportDataLogAudioIndication", ref szValue); }
        public bool GetKmlExportDataLogBluetoothEnabled(ref string szValue) { return GetKml("KmlExportDataLogBluetoothEnabled", ref szValue); }
        public bool GetKmlExportDataLogCdReset(ref string szValue) { return GetKml("KmlExportDataLogCdReset", ref szValue); }
        public bool GetKmlExportDataLogCompassEnabled(ref string szValue) { return GetKml("KmlExportDataLogCompassEnabled", ref szValue); }
        public bool GetKmlExportDataLogDepthUnits(ref string szValue) { return GetKml("KmlExportDataLogDepthUnits", ref szValue); }
        public bool GetKmlExportDataLogDopStatus(ref string szValue) { return GetKml("KmlExportDataLogDopStatus", ref szValue); }
        public bool GetKmlExportDataLogFfArrow(ref string szValue) { return GetKml("KmlExportDataLogFfArrow", ref szValue); }
        public bool GetKmlExportDataLogKeyStroke(ref string szValue) { return GetKml("KmlExportDataLogKeyStroke", ref szValue); }
        public bool GetKmlExportDataLogLanguage(ref string szValue) { return GetKml("KmlExportDataLogLanguage", ref szValue); }
        public bool GetKmlExportDataLogMasterMode(ref string szValue) { return GetKml("KmlExportDataLogMasterMode", ref szValue); }
        public bool GetKmlExportDataLogMenuActive(ref string szValue) { return GetKml("KmlExportDataLogMenuActive", ref szValue); }
        public bool GetKmlExportDataLogOverloadWarning(ref string szValue) { return GetKml("KmlExportDataLogOverloadWarning", ref szValue); }
        public bool GetKmlExportDataLogPowerSetting(ref string szValue) { return GetKml("KmlExportDataLogPowerSetting", ref szValue); }
        public bool GetKmlExportDataLogSideStepActive(ref string szValue) { return GetKml("KmlExportDataLogSideStepActive", ref szValue); }
        public bool GetKmlExportDataLogStrikeAlertSounding(ref string szValue) { return GetKml("KmlExportDataLogStrikeAlertSounding", ref szValue); }
        public bool GetKmlExportDataLogTemperature(ref string szValue) { return GetKml("KmlExportDataLogTemperature", ref szValue); }
        public bool GetKmlExportDataLogUserWarning(ref string szValue) { return GetKml("KmlExportDataLogUserWarning", ref szValue); }
        /// <summary>
        /// The survey field flags also all default to "True".
        /// </summary>
        public bool GetKmlExportSurveyAccessoryEnabled(ref string szValue) { return GetKml("KmlExportSurveyAccessoryEnabled", ref szValue); }
        public bool GetKmlExportSurveyAccessoryType(ref string szValue) { return GetKml("KmlExportSurveyAccessoryType", ref szValue); }
        public bool GetKmlExportSurveyBattery(ref string szValue) { return GetKml("KmlExportSurveyBattery", ref szValue); }
        public bool GetKmlExportSurveyCdPhase(ref string szValue) { return GetKml("KmlExportSurveyCdPhase", ref szValue); }
        public bool GetKmlExportSurveyCurrent(ref string szValue) { return GetKml("KmlExportSurveyCurrent", ref szValue); }
        public bool GetKmlExportSurveyDOPStatus(ref string szValue) { return GetKml("KmlExportSurveyDOPStatus", ref szValue); }
        public bool GetKmlExportSurveyDepth(ref string szValue) { return GetKml("KmlExportSurveyDepth", ref szValue); }
        public bool GetKmlExportSurveyFFArrow(ref string szValue) { return GetKml("KmlExportSurveyFFArrow", ref szValue); }
        public bool GetKmlExportSurveyFaultFindPhase(ref string szValue) { return GetKml("KmlExportSurveyFaultFindPhase", ref szValue); }
        public bool GetKmlExportSurveyFaultFindSignal(ref string szValue) { return GetKml("KmlExportSurveyFaultFindSignal", ref szValue); }
        public bool GetKmlExportSurveyGain(ref string szValue) { return GetKml("KmlExportSurveyGain", ref szValue); }
        public bool GetKmlExportSurveyGpsMode(ref string szValue) { return GetKml("KmlExportSurveyGpsMode", ref szValue); }
        public bool GetKmlExportSurveyLeftRightArrows(ref string szValue) { return GetKml("KmlExportSurveyLeftRightArrows", ref szValue); }
        public bool GetKmlExportSurveyLogRecord(ref string szValue) { return GetKml("KmlExportSurveyLogRecord", ref szValue); }
        public bool GetKmlExportSurveyMasterMode(ref string szValue) { return GetKml("KmlExportSurveyMasterMode", ref szValue); }
        public bool GetKmlExportSurveyProtocolID(ref string szValue) { return GetKml("KmlExportSurveyProtocolID", ref szValue); }
        public bool GetKmlExportSurveySignalStrength(ref string szValue) { return GetKml("KmlExportSurveySignalStrength", ref szValue); }
        public bool GetKmlExportSurveyStrikeAlert(ref string szValue) { return GetKml("KmlExportSurveyStrikeAlert", ref szValue); }
        public bool GetKmlExportSurveyStrikeAlertSounding(ref string szValue) { return GetKml("KmlExportSurveyStrikeAlertSounding", ref szValue); }
        public bool GetKmlExportSurveyTemperature(ref string szValue) { return GetKml("KmlExportSurveyTemperature", ref szValue); }
        public bool GetKmlExportSurveyUserWarnings(ref string szValue) { return GetKml("KmlExportSurveyUserWarnings", ref szValue); }
        /// <summary>
        /// Both record-type filters default to "False".
        /// </summary>
        public bool GetKmlFilterDataLogs(ref string szValue) { return GetKml("KmlFilterDataLogs", ref szValue); }
        /// <summary>
        /// The defaults for precision, sample and satellites are "10", "1" and "4"; they are stored
        /// as text, and GetKml does not check their range.
        /// </summary>
        public bool GetKmlFilterPrecision(ref string szValue) { return GetKml("KmlFilterPrecision", ref szValue); }
        public bool GetKmlFilterSample(ref string szValue) { return GetKml("KmlFilterSample", ref szValue); }
        public bool GetKmlFilterSatellites(ref string szValue) { return GetKml("KmlFilterSatellites", ref szValue); }
        public bool GetKmlFilterSurveyMeasurements(ref string szValue) { return GetKml("KmlFilterSurveyMeasurements", ref szValue); }
        /// <summary>
        /// Icon colours are three 0-255 channel values. The highlight default is red 255, green 0,
        /// blue 0; the normal default is red 255, green 255, blue 0.
        /// </summary>
        public bool GetKmlIconColourHighlightBlue(ref string szValue) { return GetKml("KmlIconColourHighlightBlue", ref szValue); }
        public bool GetKmlIconColourHighlightGreen(ref string szValue) { return GetKml("KmlIconColourHighlightGreen", ref szValue); }
        public bool GetKmlIconColourHighlightRed(ref string szValue) { return GetKml("KmlIconColourHighlightRed", ref szValue); }
        public bool GetKmlIconColourNormalBlue(ref string szValue) { return GetKml("KmlIconColourNormalBlue", ref szValue); }
        public bool GetKmlIconColourNormalGreen(ref string szValue) { return GetKml("KmlIconColourNormalGreen", ref szValue); }
        public bool GetKmlIconColourNormalRed(ref string szValue) { return GetKml("KmlIconColourNormalRed", ref szValue); }
        /// <summary>
        /// The only KML setting whose default is a link and not a number or a flag.
        /// </summary>
        public bool GetKmlIconPath(ref string szValue) { return GetKml("KmlIconPath", ref szValue); }
        /// <summary>
        /// Scales are in tenths, so the default "10" means 1.0 and a stored "15" means 1.5.
        /// </summary>
        public bool GetKmlIconScale(ref string szValue) { return GetKml("KmlIconScale", ref szValue); }
        /// <summary>
        /// The label default is red 255, green 255, blue 0 when highlighted, and 255 on all three
        /// channels when normal.
        /// </summary>
        public bool GetKmlLabelColourHighlightBlue(ref string szValue) { return GetKml("KmlLabelColourHighlightBlue", ref szValue); }
        public bool GetKmlLabelColourHighlightGreen(ref string szValue) { return GetKml("KmlLabelColourHighlightGreen", ref szValue); }
        public bool GetKmlLabelColourHighlightRed(ref string szValue) { return GetKml("KmlLabelColourHighlightRed", ref szValue); }
        public bool GetKmlLabelColourNormalBlue(ref string szValue) { return GetKml("KmlLabelColourNormalBlue", ref szValue); }
        public bool GetKmlLabelColourNormalGreen(ref string szValue) { return GetKml("KmlLabelColourNormalGreen", ref szValue); }
        public bool GetKmlLabelColourNormalRed(ref string szValue) { return GetKml("KmlLabelColourNormalRed", ref szValue); }
        /// <summary>
        /// Opacity uses the same 0-255 range as the colour channels; the default of 255 is the top
        /// of that range.
        /// </summary>
        public bool GetKmlLabelColourOpacity(ref string szValue) { return GetKml("KmlLabelColourOpacity", ref szValue); }
        /// <summary>
        /// Unlike most KML settings, the label and tag formats hold keywords, not numbers or flags:
        /// "NUMBER" and "EXTERNAL" by default.
        /// </summary>
        public bool GetKmlLabelFormat(ref string szValue) { return GetKml("KmlLabelFormat", ref szValue); }
        /// <summary>
        /// Also in tenths; the default "10" means 1.0.
        /// </summary>
        public bool GetKmlLabelScale(ref string szValue) { return GetKml("KmlLabelScale", ref szValue); }
        /// <summary>
        /// The line default is red 0, green 0, blue 255.
        /// </summary>
        public bool GetKmlLineColourBlue(ref string szValue) { return GetKml("KmlLineColourBlue", ref szValue); }
        public bool GetKmlLineColourGreen(ref string szValue) { return GetKml("KmlLineColourGreen", ref szValue); }
        public bool GetKmlLineColourRed(ref string szValue) { return GetKml("KmlLineColourRed", ref szValue); }
        /// <summary>
        /// Stored as text with a default of "2", and its range is not checked here.
        /// </summary>
        public bool GetKmlLineWidth(ref string szValue) { return GetKml("KmlLineWidth", ref szValue); }
        public bool GetKmlTagFormat(ref string szValue) { return GetKml("KmlTagFormat", ref szValue); }
        /// <summary>
        /// The tag header default is red 153, green 204, blue 255.
        /// </summary>
        public bool GetKmlTagHeaderColourBlue(ref string szValue) { return GetKml("KmlTagHeaderColourBlue", ref szValue); }
        public bool GetKmlTagHeaderColourGreen(ref string szValue) { return GetKml("KmlTagHeaderColourGreen", ref szValue); }
        public bool GetKmlTagHeaderColourRed(ref string szValue) { return GetKml("KmlTagHeaderColourRed", ref szValue); }
        /// <summary>
        /// The locate-data default is red 204, green 255, blue 204.
        /// </summary>
        public bool GetKmlTagLocateDataColourBlue(ref string szValue) { return GetKml("KmlTagLocateDataColourBlue", ref szValue); }
        public bool GetKmlTagLocateDataColourGreen(ref string szValue) { return GetKml("KmlTagLocateDataColourGreen", ref szValue); }
        public bool GetKmlTagLocateDataColourRed(ref string szValue) { return GetKml("KmlTagLocateDataColourRed", ref szValue); }
        /// <summary>
        /// The marker-data default is red 255, green 255, blue 204.
        /// </summary>
        public bool GetKmlTagMarkerDataColourBlue(ref string szValue) { return GetKml("KmlTagMarkerDataColourBlue", ref szValue); }
        public bool GetKmlTagMarkerDataColourGreen(ref string szValue) { return GetKml("KmlTagMarkerDataColourGreen", ref szValue); }
        public bool GetKmlTagMarkerDataColourRed(ref string szValue) { return GetKml("KmlTagMarkerDataColourRed", ref szValue); }
        #endregion
    }
}
