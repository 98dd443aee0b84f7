/*
 * Collects the survey page's fixed strings: the column names of the survey table and a few other
 * texts. Because each constant is both a column's name and its header, changing a text renames the
 * column, and every lookup that goes through these constants moves with it.
 */
namespace ValtaVan.Resources
{
    //==============================================================================
    // The survey table's column names (they are also its headers) and the survey
    // page's other fixed texts. The one table builder
    // (SurveyForm.PopulateSurveyMeasurementsGrid) names its columns with these,
    // and every other use of a column points at them.
    //==============================================================================
    public static class StringResources
    {
        #region Columns
        /// <summary>
        /// The constant names often don't describe their texts: StrIndexID0026 is the Log Record
        /// column, StrFileName is Serial Number and StrDescription is Survey Reference; go by the
        /// text when choosing one.
        /// </summary>
        public const string StrIndexID0026 = "Log Record";
        public const string StrFileName = "Serial Number";
        public const string StrTypeID0013 = "Schema";
        public const string StrDescription = "Survey Reference";
        public const string StrDate = "Date";
        public const string StrTime = "Time";
        public const string StrRTCModeID0002 = "Updated";
        public const string StrMasterModeID0002 = "Master Mode";
        public const string StrAccessoryModeID0002 = "Accessory Enabled";
        public const string StrOperatingModeID0008 = "Operating Mode";
        public const string StrWarning = "Overload Flag";
        public const string StrVolume = "Volume";
        public const string StrBattery = "Battery";
        public const string StrSondeLine = "Sonde/Line";
        public const string StrAccessoryType = "Accessory Type";
        public const string StrAntennaMode = "Antenna Mode";
        public const string StrLeftRightArrows = "Left/Right Arrows";
        public const string StrCompassAngle = "Compass Angle";
        public const string StrProtocolId = "Protocol ID";
        /// <summary>
        /// StrSondeFrequency is the Locate Frequency column.
        /// </summary>
        public const string StrSondeFrequency = "Locate Frequency";
        public const string StrLogID = "Log ID";
        public const string StrSignalStrength = "Signal Strength";
        public const string StrDepth = "Depth";
        public const string StrCurrent = "Current";
        public const string StrCdPhase = "CD Phase";
        public const string StrFaultFindArrow = "FF or CD Arrows";
        public const string StrFaultFindPhase = "Fault Find Phase";
        public const string StrFaultFindSignal = "Fault Find Signal";
        /// <summary>
        /// StrLowStrength is the User Warnings column, not a signal strength; StrSignalStrength is
        /// a separate column.
        /// </summary>
        public const string StrLowStrength = "User Warnings";
        public const string StrStrikeAlert = "Strike Alert Sounding";
        /// <summary>
        /// Two separate columns: StrDOP is DOP Status, while StrDopStatusID0008 below is Horizontal
        /// Dilution.
        /// </summary>
        public const string StrDOP = "DOP Status";
        public const string StrAudio = "Audio Indication";
        public const string StrGain = "Gain";
        public const string StrTemperature = "Temperature";
        /// <summary>
        /// StrGpsLinkID0001 is the GPS Mode column.
        /// </summary>
        public const string StrGpsLinkID0001 = "GPS Mode";
        public const string StrCdReset = "CD Reset";
        public const string StrKeysReceived = "Key Stroke";
        public const string StrMenuActive = "Menu Active";
        public const string StrBluetoothID0003 = "Bluetooth Enabled";
        public const string StrSideStep = "SideStep Active";
        public const string StrLanguageID0008 = "Language";
        public const string StrDepthUnits = "Depth Units";
        public const string StrPowerID0006 = "Power Setting";
        public const string StrCompass = "Compass Enabled";
        public const string StrDopStatusID0008 = "Horizontal Dilution";
        public const string StrAltitude = "Altitude";
        public const string StrGpsFixID0007 = "GPS Fix";
        public const string StrNumberOfSatellitesID0034 = "Number of Satellites";
        public const string StrLatitude = "Latitude";
        public const string StrLongitude = "Longitude";
        public const string StrAcvg = "ACVG Magnitude";
        public const string StrPCM_4Hz = "PCMx Current 4Hz";
        public const string StrPCMPhase = "PCMx Phase 4Hz";
        public const string StrGpsDistance = "GPS Distance";
        #endregion

        #region Other texts
        // a survey of a unit with the BlackBird antenna has one of these in its name
        public const string StrExtensionBB1 = "BB1";
        public const string StrExtensionBB2 = "BB2";
        public const string StrExtensionAllBB = "BBA";
        /// <summary>
        /// A qualified method name rather than a column name, so it sits apart from the Columns
        /// region.
        /// </summary>
        public const string StrPopulateSurveyMea = "SurveyForm.PopulateSurveyMeasurementsGrid";
        #endregion
    }
}
