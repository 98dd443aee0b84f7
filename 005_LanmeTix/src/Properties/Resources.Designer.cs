namespace LanmeTix.Properties
{
    //==============================================================================
    // Strongly typed access to Resources.resx
    //==============================================================================
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("LanmeTix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Reference
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Reference"); }
        }

        internal static global::System.Drawing.Bitmap ColumnChooser
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ColumnChooser"); }
        }

        internal static global::System.Drawing.Bitmap Filter
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Filter"); }
        }

        internal static global::System.Drawing.Bitmap Tools
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tools"); }
        }

        internal static global::System.Drawing.Bitmap _1479998187_line_chart1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("_1479998187_line_chart1"); }
        }

        internal static string CALVERENDataFormLanguageChangedException
        {
            get { return ResourceManager.GetString("CALVERENDataFormLanguageChangedException"); }
        }

        internal static string CALVERENDataFormLoadException
        {
            get { return ResourceManager.GetString("CALVERENDataFormLoadException"); }
        }

        internal static string CALVERENPopulateCompletedException
        {
            get { return ResourceManager.GetString("CALVERENPopulateCompletedException"); }
        }

        internal static string CalverenSequenceCheckText
        {
            get { return ResourceManager.GetString("CalverenSequenceCheckText"); }
        }

        internal static string DCGetDataException
        {
            get { return ResourceManager.GetString("DCGetDataException"); }
        }

        internal static string DCGetReferenceDataException
        {
            get { return ResourceManager.GetString("DCGetReferenceDataException"); }
        }

        internal static string DCTitleText
        {
            get { return ResourceManager.GetString("DCTitleText"); }
        }

        internal static string DoPopulateException
        {
            get { return ResourceManager.GetString("DoPopulateException"); }
        }

        internal static string DoReferencePopulateException
        {
            get { return ResourceManager.GetString("DoReferencePopulateException"); }
        }

        internal static string ExportCompletedException
        {
            get { return ResourceManager.GetString("ExportCompletedException"); }
        }

        internal static string ExportExceltext
        {
            get { return ResourceManager.GetString("ExportExceltext"); }
        }

        internal static string ExportReferenceExcelText
        {
            get { return ResourceManager.GetString("ExportReferenceExcelText"); }
        }

        internal static string ExportThreadException
        {
            get { return ResourceManager.GetString("ExportThreadException"); }
        }

        internal static string ExportToExceException
        {
            get { return ResourceManager.GetString("ExportToExceException"); }
        }

        internal static string ExportToExcelDataException
        {
            get { return ResourceManager.GetString("ExportToExcelDataException"); }
        }

        internal static string ExtendedMenuText
        {
            get { return ResourceManager.GetString("ExtendedMenuText"); }
        }

        internal static string FileFilterModemExport
        {
            get { return ResourceManager.GetString("FileFilterModemExport"); }
        }

        internal static string FileFilterModemExportExtended
        {
            get { return ResourceManager.GetString("FileFilterModemExportExtended"); }
        }

        internal static string GetData
        {
            get { return ResourceManager.GetString("GetData"); }
        }

        internal static string GetDataException
        {
            get { return ResourceManager.GetString("GetDataException"); }
        }

        internal static string GetreferenceDataText
        {
            get { return ResourceManager.GetString("GetreferenceDataText"); }
        }

        internal static string RawDataOpenFailed
        {
            get { return ResourceManager.GetString("RawDataOpenFailed"); }
        }

        internal static string RawReportText
        {
            get { return ResourceManager.GetString("RawReportText"); }
        }

        internal static string ReferenceExportMsgNoData
        {
            get { return ResourceManager.GetString("ReferenceExportMsgNoData"); }
        }

        internal static string ReferenceExportMsgSelection
        {
            get { return ResourceManager.GetString("ReferenceExportMsgSelection"); }
        }

        internal static string ReferenceExportMsgVisibility
        {
            get { return ResourceManager.GetString("ReferenceExportMsgVisibility"); }
        }

        internal static string ResetSelectionText
        {
            get { return ResourceManager.GetString("ResetSelectionText"); }
        }

        internal static string ResetSelectionToolTip
        {
            get { return ResourceManager.GetString("ResetSelectionToolTip"); }
        }

        internal static string ShowGraphToolTip
        {
            get { return ResourceManager.GetString("ShowGraphToolTip"); }
        }

        internal static string ShowReferenceGraphText
        {
            get { return ResourceManager.GetString("ShowReferenceGraphText"); }
        }

        internal static string TitleTextAdmin
        {
            get { return ResourceManager.GetString("TitleTextAdmin"); }
        }

        internal static string TitleTextUser
        {
            get { return ResourceManager.GetString("TitleTextUser"); }
        }

        internal static string ToolTipExportExcelModem
        {
            get { return ResourceManager.GetString("ToolTipExportExcelModem"); }
        }

        internal static string ToolTipExportExcelReference
        {
            get { return ResourceManager.GetString("ToolTipExportExcelReference"); }
        }

        internal static string ToolTipToggleMSExclusion
        {
            get { return ResourceManager.GetString("ToolTipToggleMSExclusion"); }
        }

        internal static string TooltipGetData
        {
            get { return ResourceManager.GetString("TooltipGetData"); }
        }

        internal static string TooltipReferenceData
        {
            get { return ResourceManager.GetString("TooltipReferenceData"); }
        }

        internal static string UpdateDataCollectionConsoleException
        {
            get { return ResourceManager.GetString("UpdateDataCollectionConsoleException"); }
        }

        internal static string UpdateGridWithReferenceDataException
        {
            get { return ResourceManager.GetString("UpdateGridWithReferenceDataException"); }
        }

        internal static string UserTypeMedia
        {
            get { return ResourceManager.GetString("UserTypeMedia"); }
        }

        internal static string UserTypeModem
        {
            get { return ResourceManager.GetString("UserTypeModem"); }
        }

        internal static string UserTypePC
        {
            get { return ResourceManager.GetString("UserTypePC"); }
        }
    }
}
