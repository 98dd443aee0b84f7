using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENLoggingData
{
    //==============================================================================
    // The log index of one unit: the days whose records its logging file holds.
    // It is LOG<serial number><postfix> in the data folder (postfix ".idx", or
    // ".pcmidx" for the PCM logs), a text file with one day per line as
    // yyyy-MM-dd, in date order.
    //==============================================================================
    public class CALVERENLoggingIndexData
    {
        #region Constants
        public const string IndexFilePostfix = ".idx";
        public const string IndexFilePostfixPcm = ".pcmidx";
        private const string FilePrefix = "LOG";
        private const string DateTextFormat = "yyyy-MM-dd";
        #endregion

        private List<Date> mDates = new List<Date>();

        public CALVERENLoggingIndexData()
        {
        }

        //===========================================================================
        // The logged days, in date order
        //===========================================================================
        public List<Date> Dates
        {
            get { return mDates; }
        }

        //===========================================================================
        // The log index of a unit, for the locator or the PCM logs
        //===========================================================================
        public static string FileName(string szSerialNumber, bool bIsPcm)
        {
            string szDataFolder = string.Empty;
            CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
            return szDataFolder + FilePrefix + szSerialNumber + (bIsPcm ? IndexFilePostfixPcm : IndexFilePostfix);
        }

        //===========================================================================
        // Note a day that has records, once
        //===========================================================================
        public void Add(Date date)
        {
            DateTime day = date.ToDateTime();
            int iIndex = mDates.FindIndex(d => d.ToDateTime() >= day);
            if (iIndex < 0)
            {
                mDates.Add(new Date(day));
            }
            else if (mDates[iIndex].ToDateTime() != day)
            {
                mDates.Insert(iIndex, new Date(day));
            }
        }

        //===========================================================================
        // Read an index file into a new index; false (and no days) when it is
        // missing or can't be read
        //===========================================================================
        public static bool Read(string szFileName, ref CALVERENLoggingIndexData indexData)
        {
            indexData = new CALVERENLoggingIndexData();
            try
            {
                if (!File.Exists(szFileName))
                {
                    return false;
                }
                foreach (string szLine in File.ReadAllLines(szFileName, Encoding.UTF8))
                {
                    if (szLine.Trim().Length > 0)
                    {
                        indexData.Add(new Date(DateTime.ParseExact(szLine.Trim(), DateTextFormat, CultureInfo.InvariantCulture)));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENLoggingIndexData.Read " + szFileName, ex);
                indexData = new CALVERENLoggingIndexData();
                return false;
            }
        }

        public bool Write(string szFileName)
        {
            try
            {
                StringBuilder text = new StringBuilder();
                foreach (Date date in mDates)
                {
                    text.Append(date.ToDateTime().ToString(DateTextFormat, CultureInfo.InvariantCulture)).Append("\r\n");
                }
                File.WriteAllText(szFileName, text.ToString(), new UTF8Encoding(false));
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENLoggingIndexData.Write " + szFileName, ex);
                return false;
            }
        }
    }
}
