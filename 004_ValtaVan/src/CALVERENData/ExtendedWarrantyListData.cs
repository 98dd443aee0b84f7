/*
 * Holds one process-wide list of extended-warranty records, each with an ID, user, serial number,
 * purchase date and registration date. The list holder is created on first access to Instance and
 * hands out its list by reference. Whatever one caller adds or clears is therefore seen by every
 * other caller.
 */
namespace ValtaVan.CALVERENData
{
    using System;
    using System.Collections.Generic;

    public class ExtendedWarrantyListRecord
    {
        /// <summary>
        /// ID defaults to -1 and both strings to empty, so a fresh record returns no null strings
        /// until a caller assigns one.
        /// </summary>
        private int mId = -1;
        private string mUser = string.Empty;
        private string mSerial = string.Empty;
        /// <summary>
        /// Both dates equal DateTime.MinValue until set.
        /// </summary>
        private DateTime mPurchase = new DateTime();
        private DateTime mRegistration = new DateTime();

        public int ID
        {
            get
            {
                return this.mId;
            }
            set
            {
                this.mId = value;
            }
        }

        public string User
        {
            get
            {
                return this.mUser;
            }
            set
            {
                this.mUser = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return this.mSerial;
            }
            set
            {
                this.mSerial = value;
            }
        }

        public DateTime PurchaseDate
        {
            get
            {
                return this.mPurchase;
            }
            set
            {
                this.mPurchase = value;
            }
        }

        public DateTime RegistrationDate
        {
            get
            {
                return this.mRegistration;
            }
            set
            {
                this.mRegistration = value;
            }
        }
    }

    public class ExtendedWarrantyListData
    {
        private static ExtendedWarrantyListData sInstance;
        private List<ExtendedWarrantyListRecord> mList;

        private ExtendedWarrantyListData()
        {
            this.mList = new List<ExtendedWarrantyListRecord>();
        }

        public static ExtendedWarrantyListData Instance
        {
            get
            {
                // Created on first access; every later call returns the same object.
                if (sInstance == null)
                {
                    sInstance = new ExtendedWarrantyListData();
                }
                return sInstance;
            }
        }

        public void Clear()
        {
            // Clear empties the list in place, so callers already holding it see it empty too. The
            // setter instead swaps in another list, and earlier references then no longer follow
            // Instance.
            this.mList.Clear();
        }

        public List<ExtendedWarrantyListRecord> ExtendedWarrantyList
        {
            get
            {
                return this.mList;
            }
            set
            {
                this.mList = value;
            }
        }
    }
}
