/*
 * Keeps one shared DataTable with row and column counters, created lazily on the first read of
 * Instance. Every later read returns that same object, so all callers share one table and one set
 * of counts.
 */
using System;
using System.Data;
using CALVERENCommon.ExceptionLog;


namespace LanmeTix.CALVERENDataTable
{
    public class CALVERENDataTable
    {
        private static CALVERENDataTable mInstance = null;
        public DataTable mDataTable;
        public int mRows;
        public int mColumns;
        #region Constructor
        private CALVERENDataTable()
        {
            try
            {
                mDataTable = new DataTable();
                mRows = 0;
                mColumns = 0;
            }
            catch (Exception Ex)
            {
                // A failure here is logged, not thrown, so Instance still returns an object.
                ExceptionLog.Instance.Write("CALVERENDataTable.CALVERENDataTable", Ex);
            }
        }
        #endregion

        public static CALVERENDataTable Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new CALVERENDataTable();
                }
                return mInstance;
            }
        }
    }
}
