/*
 * Holds one shared DataTable with public row and column counters, created lazily on the first read
 * of Instance; the constructor starts the table empty with both counts at zero.
 */
using System;
using System.Data;

namespace ValtaVan.CALVERENData
{
    public class CALVERENDataTable
    {
        /// <summary>
        /// Singleton
        /// </summary>
        private static CALVERENDataTable mInstance;
        public DataTable mDataTable;
        /// <summary>
        /// Nothing in this class changes these counts after construction.
        /// </summary>
        public int mRows;
        public int mColumns;
        private CALVERENDataTable()
        {
            try
            {
                mDataTable = new DataTable();
                mRows = 0;
                mColumns = 0;
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("CALVERENDataTable::CALVERENDataTable - Exception - ", ex);
            }
        }
        public static CALVERENDataTable Instance
        {
            get
            {
                // The first read builds the instance, and every later read returns that same
                // object.
                if (mInstance == null)
                {
                    mInstance = new CALVERENDataTable();
                }
                return mInstance;
            }
        }
    }
}
