using System;
using System.Collections.Generic;
using System.IO;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENData
{
    //==============================================================================
    // The data logs: the connected unit and its logging markers (the days it
    // has logged, as the identification reads them), and the unit's logging and
    // index files in the data folder
    //==============================================================================
    public partial class CALVERENData
    {
        public enum OldUnitCodeList
        {
            None,
            Version1
        }

        // the connected unit and its logging markers: the identification's
        // ProductTypeInfo.UnitHeader, LoggingMarker and LoggingMarkerAdd read and
        // write these
        public OldUnitCodeList OldUnitCode = OldUnitCodeList.None;
        public UnitHeader UnitData = new UnitHeader();
        public List<MRXLoggingControlData> LoggingControlData = new List<MRXLoggingControlData>();
        public List<MRXLoggingControlData> LoggingControlDataPcm = new List<MRXLoggingControlData>();

        private CALVERENLoggingData.CALVERENLoggingData mLoggingData = new CALVERENLoggingData.CALVERENLoggingData();
        private CALVERENLoggingIndexData mLoggingIndexData = new CALVERENLoggingIndexData();

        //===========================================================================
        // The logging file and the log index last read
        //===========================================================================
        public CALVERENLoggingData.CALVERENLoggingData LoggingData
        {
            get { return mLoggingData; }
        }

        public CALVERENLoggingIndexData LoggingIndexData
        {
            get { return mLoggingIndexData; }
        }

        public bool ReadLoggingFile(string szFileName)
        {
            return CALVERENLoggingData.CALVERENLoggingData.Read(szFileName, ref mLoggingData);
        }

        public bool ReadLoggingIndexFile(string szFileName)
        {
            return CALVERENLoggingIndexData.Read(szFileName, ref mLoggingIndexData);
        }

        //===========================================================================
        // Make the unit's logging file and log index, empty, if it has none yet
        //===========================================================================
        public void LogFileCheck(string szSerialNumber, bool bIsPcm)
        {
            try
            {
                string szFileName = CALVERENLoggingData.CALVERENLoggingData.FileName(szSerialNumber, bIsPcm);
                if (!File.Exists(szFileName))
                {
                    new CALVERENLoggingData.CALVERENLoggingData().Write(szFileName);
                }
                string szIndexFileName = CALVERENLoggingIndexData.FileName(szSerialNumber, bIsPcm);
                if (!File.Exists(szIndexFileName))
                {
                    new CALVERENLoggingIndexData().Write(szIndexFileName);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CALVERENData.LogFileCheck", ex);
            }
        }
    }
}
