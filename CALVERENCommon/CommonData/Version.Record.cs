using System;
using System.Globalization;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // A version from a web-service version record (the configuration download):
    // the record's index and sort are the major and minor numbers, its filter the
    // product, its time the date and its display text the description
    //==============================================================================
    public partial class Version
    {
        public Version(byte index, byte sort, short build, short tree, short total, string szTime, string szDisplay, string szFilter, string szText)
        {
            Product = szFilter;
            Major = index;
            Minor = sort;
            DateTime time;
            if (DateTime.TryParse(szTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                Date = new Date(time);
            }
            Description = string.IsNullOrEmpty(szText) ? szDisplay : szText;
        }
    }
}
