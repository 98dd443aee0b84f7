/*
 * Fills the account page's extended warranty list from the shared ExtendedWarrantyListData
 * instance, and also provides a menu item property, two private events that forward to the
 * OnUpdateUser and OnDeleteAccount delegates, and Dispose. SetHeaders rebuilds the list from
 * scratch on every call. It reads the date format from the registry once and applies it to both
 * dates of every record. Any exception is written to the exception log and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.CommonData;

using ValtaVan.Event;
using ValtaVan.CALVERENData;

namespace ValtaVan.UserAccountForm
{
    public partial class UserAccountForm : UserControl
    {    
        #region UI Methods

        /// <summary> 
        /// Fills the list view with the extended warranty records.
        /// </summary>
        private void SetHeaders()
        {
            // If anything throws partway through, the exception is logged and the list keeps the
            // items added so far. The ID and user columns also stay attached, because the removal
            // steps below are skipped.
            try
            {
                // Add headers to listview
                if (!ExtWarListView.Columns.Contains(columnHeaderWarrantyID))
                {
                    // Each column is added only when it is absent, so calling this method again
                    // does not add a second copy.
                    this.ExtWarListView.Columns.Add(columnHeaderWarrantyID);
                }
                if (!ExtWarListView.Columns.Contains(columnHeaderWarrantyUser))
                {
                    this.ExtWarListView.Columns.Add(columnHeaderWarrantyUser);
                }

                // Clear all the items
                ExtWarListView.Items.Clear();
                CALVERENCommon.CommonData.DateFormat Format =
                    CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDateFormat();
                
                // Populate list view
                foreach (ValtaVan.CALVERENData.ExtendedWarrantyListRecord Rec in
                    ValtaVan.CALVERENData.ExtendedWarrantyListData.Instance.ExtendedWarrantyList)
                {
                    // Sub-item indexes follow this order: 0 is the serial number, 1 the purchase
                    // date, 2 the registration date, 3 the ID and 4 the user.
                    ListViewItem LI = new ListViewItem(Rec.SerialNumber);
                    CALVERENCommon.CommonData.Date TDate =
                      new CALVERENCommon.CommonData.Date(Rec.PurchaseDate);
                    LI.SubItems.Add(TDate.ConvertDateToString(Format));
                    CALVERENCommon.CommonData.Date RDate =
                      new CALVERENCommon.CommonData.Date(Rec.RegistrationDate);
                    LI.SubItems.Add(RDate.ConvertDateToString(Format));
                    LI.SubItems.Add(Rec.ID.ToString());
                    LI.SubItems.Add(Rec.User);

                    // Set color
                    LI.ForeColor = System.Drawing.Color.Black;

                    ExtWarListView.Items.Add(LI);
                }

                // Remove headers
                if (ExtWarListView.Columns.Contains(columnHeaderWarrantyID))
                {
                    // Removing these columns hides the ID and user sub-items, but each item still
                    // carries them in its SubItems.
                    this.ExtWarListView.Columns.Remove(columnHeaderWarrantyID);
                }
                if (ExtWarListView.Columns.Contains(columnHeaderWarrantyUser))
                {
                    this.ExtWarListView.Columns.Remove(columnHeaderWarrantyUser);
                }
            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Failed to " +
                    "start the Account List", e);
            }
        }

        #endregion

        /// <summary>
        /// Reads or replaces the prMailMessageToolStripMenuItem field. The setter only stores the
        /// reference and does not place the item in any menu.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem MailMessageToolStripMenuItem
        {
            get
            {
                return prMailMessageToolStripMenuItem;
            }
            set
            {
                prMailMessageToolStripMenuItem = value;
            }
        }

        /// <summary>
        /// Delegate to notify of User account changes.
        /// </summary>
        private event ValtaVan.Event.UpdateUserEventHandler UserAccountChangeEvent
        {
            add
            {
                // A handler subscribed here joins the OnUpdateUser delegate itself, so it runs
                // whenever that delegate is invoked.
                OnUpdateUser += value;
            }
            remove
            {
                OnUpdateUser -= value;
            }
        }

        /// <summary>
        /// Delegate to notify about a delete requests
        /// </summary>
        private event ValtaVan.Event.DeleteAccountEventHandler Delete
        {
            add
            {
                // Forwards in the same way to the OnDeleteAccount delegate.
                OnDeleteAccount += value;
            }
            remove
            {
                OnDeleteAccount -= value;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit Dispose (disposing is true) and only if
            // it was created; base.Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
