using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using CALVERENCommon.CALVERENRegistry;

namespace ValtaVan
{
    /// <summary>
    /// Custom comparer class for list view items
    /// </summary>
    public class ListViewMsgComparer : IComparer
    {
        /// <summary>
        /// Column number.
        /// </summary>
        private int columnNumber;

        /// <summary>
        /// Sort Order.
        /// </summary>
        private SortOrder sortOrder;

        /// <summary>
        /// CaseInsensitiveComparer object.
        /// </summary>
        CaseInsensitiveComparer objectCompare;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ListViewMsgComparer()
        {
            columnNumber = 0;
            sortOrder = SortOrder.None;
            objectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// Compare method defined in IComparer.
        /// </summary>
        /// <param name="x">x object.</param>
        /// <param name="y">y object.</param>
        /// <returns>comparison result.</returns>
        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listViewXItem, listViewYItem;

            listViewXItem = (ListViewItem)x;
            listViewYItem = (ListViewItem)y;

            string strDateFormat = string.Empty;
            CALVERENRegistry.Instance.GetDateFormat(ref strDateFormat);

            if (this.columnNumber == 3) //sorting by time which is the fourth col
            {                
                DateTime xdateTime = DateTime.ParseExact(listViewXItem.SubItems[3].Text, strDateFormat+" HH:mm:ss", CultureInfo.InvariantCulture);
                DateTime ydateTime = DateTime.ParseExact(listViewYItem.SubItems[3].Text, strDateFormat + " HH:mm:ss", CultureInfo.InvariantCulture);
                compareResult = DateTime.Compare(xdateTime, ydateTime);
            }
            else
            {
                compareResult = objectCompare.Compare(listViewXItem.SubItems[columnNumber].Text, listViewYItem.SubItems[columnNumber].Text); 
            }

            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    return compareResult;
                case SortOrder.Descending:
                    return (-compareResult);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets or sets the number of the column to which to apply the sorting operation(Defaults to '0').
        /// </summary>
        public int SortColumn
        {
            set
            {
                columnNumber = value;
            }
            get
            {
                return columnNumber;
            }
        }

        /// <summary>
        /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
        /// </summary>
        public SortOrder Order
        {
            set
            {
                sortOrder = value;
            }
            get
            {
                return sortOrder;
            }
        }
    }
}
