namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // How dates are shown; the registry keeps the chosen one by name
    //==============================================================================
    public enum DateFormat
    {
        DayMonthYear,
        MonthDayYear,
        YearMonthDay,
        DDMMMYYYY,
        ddMMMyy
    }

    //==============================================================================
    // How depths are shown
    //==============================================================================
    public enum DepthFormat
    {
        Metric,
        Imperial
    }
}
