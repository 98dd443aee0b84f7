using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan
{
    public class ListViewCalibrationComparer : IComparer
    {
        private int mSortIndex;
        private SortOrder mSortOrder;
        private CaseInsensitiveComparer mCompare;

        public ListViewCalibrationComparer()
        {
            // Initialize the column to '0'.
            mSortIndex = 0;
            // Initialize the sort order to 'none'.
            mSortOrder = SortOrder.None;
            // Initialize the CaseInsensitiveComparer object.
            mCompare = new CaseInsensitiveComparer();
        }
        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;

            // Cast the objects to be compared to ListViewItem objects.
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;
            // Compare the two items.
            if (mSortIndex == 0) //Date
            {
                String dateFormatText = String.Empty;

                CALVERENRegistry.Instance.GetDateFormat(ref dateFormatText);

                DateTime date1 = DateTime.ParseExact(listviewX.SubItems[this.mSortIndex].Text, dateFormatText, CultureInfo.InvariantCulture);
                DateTime date2 = DateTime.ParseExact(listviewY.SubItems[this.mSortIndex].Text, dateFormatText, CultureInfo.InvariantCulture);

                compareResult = DateTime.Compare(date1, date2);
            }
            else
            {
                compareResult = mCompare.Compare(listviewX.SubItems[this.mSortIndex].Text, listviewY.SubItems[this.mSortIndex].Text);
            }
            /* Calculate correct return value based on object comparison */
            if (mSortOrder == SortOrder.Ascending)
            {
                /* No change */
            }
            else if (mSortOrder == SortOrder.Descending)
            {
                /* Invert the value returned by 'Compare'. */
                compareResult = -compareResult;
            }
            else
            {
                /* Return '0' to indicate they are equal. */
                compareResult = 0;
            }

            return ( compareResult );
        }
        public int SortColumn
        {
            set
            {
                mSortIndex = value;
            }
            get
            {
                return mSortIndex;
            }
        }
        /// <summary>
        /// Gets or sets the order of sorting to apply when sorting
        /// items.
        /// </summary>
        public SortOrder Order
        {
            set
            {
                mSortOrder = value;
            }
            get
            {
                return mSortOrder;
            }
        }
    }
}
