/*
 * Gathers the survey page's export constants. ConstDefined holds the file-name format codes kept
 * in the registry and parsed back by SaveFileName and cmExportFormat_Opening, plus the save
 * dialogs' filters and the progress text. ExportMasterHeadings and the one-field SurveyHeader
 * classes assign roles to survey table columns by aliasing StringResources constants. As a result,
 * renaming a column in StringResources carries through here with no edit.
 */
namespace ValtaVan.SurveyForm
{
    //==============================================================================
    // The survey page's export settings: the registry's export file-name formats
    // (serial number, date, both), the save dialogs' filters and the file names
    //==============================================================================
    public static class ConstDefined
    {
        /// <summary>
        /// Stored as strings but parsed with Convert.ToInt32 and matched against cases 1, 2 and 3,
        /// so they must stay the digits of those cases; any other number falls to a date-only name.
        /// </summary>
        public const string ExportBySN = "1";
        public const string ExportByDate = "2";
        public const string ExportAll = "3";
        /// <summary>
        /// 12-hour clock with AM/PM, and hyphens instead of colons so the text can be a file name;
        /// 3:07:09 in the afternoon gives "yyyy-MM-dd 03-07-09 PM" with the date part in place.
        /// </summary>
        public const string Date12TimeFormat = "yyyy-MM-dd hh-mm-ss tt";
        public const string Space = " ";
        public const string ExportCSVFilter = "CSV (*.csv)|*.csv";
        /// <summary>
        /// Each filter is made of description|pattern pairs, and the first pair is the dialog's
        /// default, so this one starts on .xls with .xlsx as the second choice.
        /// </summary>
        public const string ExportExcelXLSFilter = "Excel 97-2003 (*.xls)|*.xls|Excel (*.xlsx)|*.xlsx";
        /// <summary>
        /// Offered alone when more than 65535 rows are selected: an .xls sheet holds 65536 rows,
        /// and the header row takes one of them.
        /// </summary>
        public const string ExportExcelXLSXFilter = "Excel (*.xlsx)|*.xlsx";
        public const string ExportKMLFilter = "KML (*.kml)|*.kml";
        /// <summary>
        /// Compared with String.Compare, which is case-sensitive, so a file ending in .XLSX does
        /// not match it.
        /// </summary>
        public const string ExportExcelXLSXExt2 = ".xlsx";
        /// <summary>
        /// Path.ChangeExtension swaps the target's extension for this one, so data.xlsx gives the
        /// temporary CSV data.tmp in the same folder.
        /// </summary>
        public const string TempCSVExt = ".tmp";
        /// <summary>
        /// {0} is the number of rows handled so far and {1} the selected total, e.g. "Exporting 20
        /// of 57".
        /// </summary>
        public const string FileExportRecords = "Exporting {0} of {1}";
    }

    //==============================================================================
    // The export's file extensions and its message pad texts (language tag and
    // the text without a translation)
    //==============================================================================
    public static class Literals
    {
        public const string ExportFileExtensionCSV = ".csv";
        public const string ExportFileExtensionXLS = ".xls";
        public const string ExportFileExtensionXLSX = ".xlsx";
        public const string ExportFileExtensionXLSM = ".xlsm";
        /// <summary>
        /// Each msg name is a language tag, and the Default constant after it is the matching text.
        /// </summary>
        public const string msgExportingData = "msgExportingData";
        public const string DefaultExportingData = "Exporting data...";
        public const string msgExportWarning = "msgExportWarning";
        public const string DefaultExportWarning = "No program opens the exported file:";
        public const string msgExportWarning1 = "msgExportWarning1";
        public const string DefaultExportWarning1 = "Open it from its folder.";
        public const string msgExportFileOpenFailed = "msgExportFileOpenFailed";
        public const string DefaultExportFileOpenFailed = "The exported file could not be opened:";
    }

    //==============================================================================
    // How the export file was chosen: on this page always by the user in the save
    // dialog
    //==============================================================================
    public class AutomaticDataExport
    {
        public enum FileSelection
        {
            UserSelect
        }

        /// <summary>
        /// Built once when the type is first used; FileSelectionMode is readonly and its enum has
        /// only UserSelect, so every read gives UserSelect.
        /// </summary>
        private static readonly AutomaticDataExport instance = new AutomaticDataExport();

        public readonly FileSelection FileSelectionMode = FileSelection.UserSelect;

        public static AutomaticDataExport Instance
        {
            get { return instance; }
        }
    }

    //==============================================================================
    // The survey table's columns the KML writer reads: the GPS position, the
    // satellites and horizontal dilution its filters test, and the columns of a
    // placemark's name (LabelFormat "RX SET": serial number/reference, "RX ID":
    // the record number)
    //==============================================================================
    public static class ExportMasterHeadings
    {
        /// <summary>
        /// Each heading is a const alias of a StringResources column name; the field names don't
        /// always match the columns they read, e.g. TxMHz reads the Horizontal Dilution column.
        /// </summary>
        public const string Latitude = Resources.StringResources.StrLatitude;
        public const string Longitude = Resources.StringResources.StrLongitude;
        public const string Altitude = Resources.StringResources.StrAltitude;
        public const string Satellites = Resources.StringResources.StrNumberOfSatellitesID0034;
        public const string TxMHz = Resources.StringResources.StrDopStatusID0008;
        public const string MeasurementType = Resources.StringResources.StrTypeID0013;
        public const string RxLabel = Resources.StringResources.StrFileName;
        public const string TxLabel = Resources.StringResources.StrDescription;
        public const string SurveyId = Resources.StringResources.StrIndexID0026;
    }

    //==============================================================================
    // The survey table's columns a placemark's description shows
    //==============================================================================
    public static class SurveyHeaderCommentDGVC { public const string DGVC_NAME = Resources.StringResources.StrDescription; }
    /// <summary>
    /// Each class here holds one alias in DGVC_NAME; a few differ from their column's text, e.g.
    /// Smartsense is GPS Mode, Signal is Sonde/Line and UserWarning is User Warnings.
    /// </summary>
    public static class SurveyHeaderMarkerTimeDGVC { public const string DGVC_NAME = Resources.StringResources.StrTime; }
    public static class SurveyHeaderStatusDGVC { public const string DGVC_NAME = Resources.StringResources.StrGpsFixID0007; }
    public static class SurveyHeaderMasterModeDGVC { public const string DGVC_NAME = Resources.StringResources.StrMasterModeID0002; }
    public static class SurveyHeaderAccessoryDGVC { public const string DGVC_NAME = Resources.StringResources.StrAccessoryModeID0002; }
    public static class SurveyHeaderFFArrowDGVC { public const string DGVC_NAME = Resources.StringResources.StrFaultFindArrow; }
    public static class SurveyHeaderUserWarningDGVC { public const string DGVC_NAME = Resources.StringResources.StrLowStrength; }
    public static class SurveyHeaderBatteryDGVC { public const string DGVC_NAME = Resources.StringResources.StrBattery; }
    public static class SurveyHeaderStrikeAlertSoundingDGVC { public const string DGVC_NAME = Resources.StringResources.StrStrikeAlert; }
    public static class SurveyHeaderAccessoryTypeDGVC { public const string DGVC_NAME = Resources.StringResources.StrAccessoryType; }
    public static class SurveyHeaderTemperatureDGVC { public const string DGVC_NAME = Resources.StringResources.StrTemperature; }
    public static class SurveyHeaderLeftRightArrowsDGVC { public const string DGVC_NAME = Resources.StringResources.StrLeftRightArrows; }
    public static class SurveyHeaderProtocolIDDGVC { public const string DGVC_NAME = Resources.StringResources.StrProtocolId; }
    public static class SurveyHeaderDopDGVC { public const string DGVC_NAME = Resources.StringResources.StrDOP; }
    public static class SurveyHeaderDepthDGVC { public const string DGVC_NAME = Resources.StringResources.StrDepth; }
    public static class SurveyHeaderFFSignalDGVC { public const string DGVC_NAME = Resources.StringResources.StrFaultFindSignal; }
    public static class SurveyHeaderFFPhaseDGVC { public const string DGVC_NAME = Resources.StringResources.StrFaultFindPhase; }
    public static class SurveyHeaderCurrentDGVC { public const string DGVC_NAME = Resources.StringResources.StrCurrent; }
    public static class SurveyHeaderCdPhaseDGVC { public const string DGVC_NAME = Resources.StringResources.StrCdPhase; }
    public static class SurveyHeaderSignalDGVC { public const string DGVC_NAME = Resources.StringResources.StrSondeLine; }
    public static class SurveyHeaderSignalStrengthDGVC { public const string DGVC_NAME = Resources.StringResources.StrSignalStrength; }
    public static class SurveyHeaderMarkerGainDGVC { public const string DGVC_NAME = Resources.StringResources.StrGain; }
    public static class SurveyHeaderSmartsenseDGVC { public const string DGVC_NAME = Resources.StringResources.StrGpsLinkID0001; }
}
