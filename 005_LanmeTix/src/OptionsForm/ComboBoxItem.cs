/*
 * Pairs a display string with a separate tag string, so a combo box can show one value while
 * carrying another.
 */
using System;

namespace LanmeTix.OptionsForm
{
    public class ComboBoxItem
    {
        private String mItemName;
        private String mItemTag;

        public String Text { get { return mItemName; } set { mItemName = value; } }

        public String Tag { get { return mItemTag; } set { mItemTag = value; } }

        /// <summary>
        /// Both strings start empty rather than null.
        /// </summary>
        public ComboBoxItem()
        {
            Text = string.Empty;
            Tag = string.Empty;
        }
        public ComboBoxItem(string szText,string szTag)
        {
            Text = szText;
            Tag = szTag;
        }
        /// <summary>
        /// Combo boxes show an item's ToString result, so the list displays Text and not the tag.
        /// </summary>
        public override String ToString()
        {
            return Text;
        }

    }
}
