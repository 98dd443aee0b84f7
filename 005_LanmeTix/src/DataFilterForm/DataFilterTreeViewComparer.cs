/*
 * Sorts the filter tree: nodes at depth 2 are parsed with the user's stored date format and
 * ordered by date, while other nodes, or a pair whose text fails to parse, fall back to
 * culture-sensitive text order.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CALVERENCommon;
using CALVERENCommon.CALVERENRegistry;
using System.Globalization;

namespace LanmeTix.DataFilterForm
{
    public class DataFilterTreeViewComparer : IComparer
    {
        public DataFilterTreeViewComparer()
        {
        }

        public int Compare(object x, object y)
        {
            int returnvalue = -1;

            TreeNode tn_x = (TreeNode)x;
            TreeNode tn_y = (TreeNode)y;
            try
            {
                // Only x's depth is checked, so y is expected to sit at the same level, as sibling
                // nodes do.
                if (tn_x.Level == 2)
                {
                    string DateFormat = string.Empty;
                    CALVERENRegistry.Instance.GetDateFormat(ref DateFormat);
                    DateTime date1 = DateTime.ParseExact(tn_x.Text, DateFormat, CultureInfo.InvariantCulture);
                    DateTime date2 = DateTime.ParseExact(tn_y.Text, DateFormat, CultureInfo.InvariantCulture);
                    returnvalue = DateTime.Compare(date1, date2);
                }
                else
                {
                    returnvalue = string.Compare(tn_x.Text, tn_y.Text);
                }
            }
            catch
            {
                // A parse failure lands here, so the sort finishes by text order instead of
                // throwing.
                returnvalue = string.Compare(tn_x.Text, tn_y.Text);
            }

            return returnvalue;
        }
    }
}
