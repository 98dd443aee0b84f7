/*
 * Keeps a single shared CollectionData object bound to Collection.xml in the data folder taken
 * from the registry. The constructor sets the file path and then reads the XML through the base
 * class. The Create override builds a default document with one field entry per column of the data
 * table (cMRXColumnData) and writes it to that same path. The constructor and Create both log their exceptions instead of
 * throwing them, so callers always get an object back even when reading or writing fails.
 */
using System;
using System.IO;

using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CollectionData;
using CALVERENCommon.CALVERENData;

namespace LanmeTix.DataCollectionData
{
    /// <summary>
    /// 紀錄Client端是資料 :  Collesction.xml
    /// </summary>
    public class DataCollectionData : CollectionData
    {
        /// <summary>
        /// 單例模式
        /// </summary>
        private static DataCollectionData _instance;

        /// <summary>
        /// ctor
        /// </summary>
        protected DataCollectionData()
        {
            // If the folder lookup or the read fails, the error is logged and construction still
            // completes, so Instance never returns null.
            try
            {
                // GetDataFolder fills this string through the ref argument.
                string outPath = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref outPath);
                // mszVersionXML is inherited from CollectionData, and Create also writes to this
                // path.
                mszVersionXML = outPath + "\\Collection.xml";
                // The path is assigned before this call, so the read comes after the target file
                // has been chosen.
                base.ReadXML();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataCollectionData.DataCollectionData()", ex);
            }
        }

        #region Pubilc Field

        /// <summary>
        /// 單例模式
        /// </summary>
        public static DataCollectionData Instance
        {
            get 
            {
                // The object is built on first access; every later access returns that same
                // object, so the constructor's read happens once.
                if (null == _instance)
                {
                    _instance = new DataCollectionData();
                }
                return _instance;
            }
        }

        #endregion

        #region Pubilc method

        /// <summary>
        /// 產生Collection.XML
        /// </summary>
        protected override void Create()
        {
            // A failure to build or write the file is logged here and never reaches the caller.
            try
            {
                // The whole document is assembled in memory and written in one call at the end.
                string strTemp = string.Empty;
                // The declaration says utf-8, which matches the default encoding File.WriteAllText
                // uses.
                strTemp += "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + Environment.NewLine;
                // The root element is named xml, and a single data element holds every field
                // entry.
                strTemp += "<xml>" + Environment.NewLine;
                strTemp += "    <data>" + Environment.NewLine;
                // One field per column the data table has (cMRXColumnData), with its own numeric
                // value, so a column whose value is 3 is passed as (column, 3), in the table's order.
                foreach (CALVERENCommon.cMRXColumnData field in Enum.GetValues(typeof(CALVERENCommon.cMRXColumnData)))
                {
                    strTemp += CreateField(field, (int)field);
                }

                // The closing tags mirror the opening ones in reverse order; changing either side
                // alone makes the XML malformed.
                strTemp += "    </data>" + Environment.NewLine;
                strTemp += "</xml>" + Environment.NewLine;
                // WriteAllText creates the file or overwrites an existing one. If the folder is
                // missing it throws, and the catch below logs that.
                File.WriteAllText(mszVersionXML, strTemp);
            }
            catch (Exception ex)
            {
                // The message is tagged with the method name, and the caller is not told that the
                // write failed.
                ExceptionLog.Instance.Write("DataCollectionData.Create()", ex);
            }
        }
        #endregion
    }
}
