namespace CALVERENCommon.TableInfo
{
    //==============================================================================
    // The language file's sections and keys of the data viewer's question when
    // its logging files change (LanguageData.GetTagFromName(section, key) gives
    // the key's text when there is no translation)
    //==============================================================================
    public static class TableInfoTable
    {
        public const string LanguageCaptionInformation = "Information";
        public const string LanguageMessageConfirm = "Confirm";
        public const string LanguageCaptionFormLanmeTix = "LanmeTix";
        public const string LanguageMessageProcessConfirm = "New records have been written to the logging files.";
        public const string LanguageMessageConfirmUpdate = "Do you want to load the data again?";
    }
}
