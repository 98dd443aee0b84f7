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

    //==============================================================================
    // A group of tags; a tag asked for with its group falls back to the tag
    //==============================================================================
    public enum LanguageGroup
    {
        CommonGroup
    }

    public static class ApplicationNameTags
    {
        public static string GetTagFromName(this LanguageData languageData, string szTag, ApplicationName applicationName)
        {
            return languageData.GetTagFromName(szTag, szTag);
        }

        public static string GetTagFromName(this LanguageData languageData, LanguageGroup languageGroup, string szTag)
        {
            return languageData.GetTagFromName(languageGroup.ToString(), szTag);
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
