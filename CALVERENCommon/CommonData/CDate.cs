namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // A date cell of a table: the date as text in the registry's date format
    //==============================================================================
    public class CDate
    {
        private readonly string mszDate;

        public CDate(string szDate)
        {
            mszDate = szDate;
        }

        public override string ToString()
        {
            return mszDate;
        }
    }
}
