/*
 * Carries one menu option's ID, option name, page, value and availability, as one Option element
 * of the options file, with Value and Available kept as plain ints.
 */
namespace CALVERENCommon.CALVERENOptionData
{
    //==============================================================================
    // The value and availability of one menu option
    //==============================================================================
    public class MenuOptionValue
    {
        public int ID { get; set; }
        public string Option { get; set; }
        public string Page { get; set; }
        public int Value { get; set; }
        public int Available { get; set; }

        /// <summary>
        /// Option and Page start empty, and ID, Value and Available start at 0, so an unfilled
        /// instance can still be written as XML attributes.
        /// </summary>
        public MenuOptionValue()
        {
            Option = string.Empty;
            Page = string.Empty;
        }

        public MenuOptionValue(int nID, string szOption, string szPage, int nValue, int nAvailable)
        {
            ID = nID;
            Option = szOption;
            Page = szPage;
            Value = nValue;
            Available = nAvailable;
        }
    }
}
