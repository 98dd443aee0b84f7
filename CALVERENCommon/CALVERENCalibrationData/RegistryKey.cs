/*
 * Holds only string constants and no registry access: one section name and the English message
 * texts, each of which is also its own tag. Because each text is its own tag, rewording a message
 * changes the key that is looked up, so a translation stored under the old wording no longer
 * matches.
 */
namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // The language-file section and tags of the validation messages
    // (LanguageData.GetTagFromName(section, tag): with no translation the tag is
    // shown)
    //==============================================================================
    public static class RegistryKey
    {
        /// <summary>
        /// The section passed along with every tag below; each of the other constants is looked up
        /// inside this one section.
        /// </summary>
        public const string ACCELEROMETERPID = "Validation";
        /// <summary>
        /// Tags for the setup steps of a validation run: driver reset, RF gain, frequency choice,
        /// reading factory values and codec switching, then the run itself and reading its vectors.
        /// </summary>
        public const string STR_RESETDRIVERERROR = "Resetting the driver failed.";
        public const string STR_RF_ERROR = "Setting the RF gain failed.";
        public const string STR_HIGHFREQUENCYSELECT = "High frequency selected.";
        public const string STR_LOWFREQUENCYSELECT = "Low frequency selected.";
        public const string STR_READINGEEPROM = "Reading the factory values...";
        public const string STR_EEPROMCONTROL = "Codec control";
        public const string STR_EEPROMCONTROLERROR = "Switching the codec failed.";
        public const string STR_READVALUEERROR = "Reading a factory value failed.";
        public const string STR_EEPROMREADCOMPLETED = "Factory values read.";
        public const string STR_FREQUENCYERROR = "Setting the frequency failed.";
        public const string STR_DISPATCHERROR = "Setting the return power failed.";
        public const string STR_STARTTESTINGERROR = "Starting the test failed.";
        public const string STR_SELFTESTERROR = "The self test failed.";
        public const string STR_GETVECTORRESULTSERROR = "Reading the located vectors failed.";
        /// <summary>
        /// Each channel test has a failed tag and a passed tag: horizontal ratio, horizontal top
        /// and bottom, vertical ratio, vertical top and bottom, M90, frequency and magnetometer
        /// self test.
        /// </summary>
        public const string STR_HPRATIOFAILED = "Horizontal ratio failed.";
        public const string STR_HPRATIOPASSED = "Horizontal ratio passed.";
        public const string STR_HPPPCMHORTOPFAILED = "Horizontal top failed.";
        public const string STR_HPPPCMHORTOPPASSED = "Horizontal top passed.";
        public const string STR_HPPPCMHORBOTTOMFAILED = "Horizontal bottom failed.";
        public const string STR_HPPPCMHORBOTTOMPASSED = "Horizontal bottom passed.";
        public const string STR_HPPPCMVERTICALFAILED = "Vertical ratio failed.";
        public const string STR_HPPPCMVERTICALPASSED = "Vertical ratio passed.";
        public const string STR_HPPPCMVERTICALTOPFAILED = "Vertical top failed.";
        public const string STR_HPPPCMVERTICALTOPPASSED = "Vertical top passed.";
        public const string STR_HPPPCMVERTICALBOTTOMFAILED = "Vertical bottom failed.";
        public const string STR_HPPPCMVERTICALBOTTOMPASSED = "Vertical bottom passed.";
        public const string STR_HPPPCMM90FAILED = "M90 failed.";
        public const string STR_HPPPCMM90PASSED = "M90 passed.";
        public const string STR_HPTUNEDPARAMETERFAILED = "Frequency validation failed.";
        public const string STR_HPTUNEDPARAMETERPASSED = "Frequency validation passed.";
        public const string STR_MAGNETOMETERSELFTESTFAILED = "Magnetometer self test failed.";
        public const string STR_MAGNETOMETERSELFTESTPASSED = "Magnetometer self test passed.";
    }
}
