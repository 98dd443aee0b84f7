/*
 * Orders list view items by the date and time in their first column, parsed with the registry date
 * format and the invariant culture, and falls back to text order when parsing fails.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CALVERENCommon.CALVERENRegistry;

namespace ValtaVan
{
    /// <summary>
    /// Sorts log list view by date/time or name.
    /// </summary>
    public class ListViewLogComparer : IComparer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewLogComparer()
          : base()
        {
        }

        public int Compare(Object x, Object y)
        {
            int returnVal = -1;
            try
            {
                string dateFormat = string.Empty;
                CALVERENRegistry.Instance.GetDateFormat(ref dateFormat);
                DateTime dt1 = DateTime.ParseExact(((ListViewItem)x).SubItems[0].Text, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
                DateTime dt2 = DateTime.ParseExact(((ListViewItem)y).SubItems[0].Text, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
                returnVal = DateTime.Compare(dt1, dt2);
            
            }
            catch
            {
                // Any failure, such as text that does not match the format, compares both items by
                // text with String.Compare, so a pair is never ordered half by date and half by
                // text.
                returnVal = String.Compare(((ListViewItem)x).SubItems[0].Text, ((ListViewItem)y).SubItems[0].Text);
            }
            return returnVal;
        }

    }
}
