namespace CALVERENCommon.LanguageData
{
    //==============================================================================
    // The group a tag is looked up for. A tag asked for with a group rather than
    // a default text falls back to the tag itself.
    //==============================================================================
    public enum ApplicationName
    {
        General,
        TagPrefix
    }

    public static class ApplicationNameTags
    {
        public static string GetTagFromName(this LanguageData languageData, string szTag, ApplicationName applicationName)
        {
            return languageData.GetTagFromName(szTag, szTag);
        }
    }

    //==============================================================================
    // Tags of words several screens show
    //==============================================================================
    public static class CALVERENLanguageTags
    {
        public const string Yes = "Yes";
        public const string No = "No";
        public const string Accept = "Accept";
        public const string Rejected = "Rejected";
        public const string CantFindHelpFile = "CantFindHelpFile";
    }
}
