/*
 * Holds the program's shared logging state in one lazily created instance: a status flag, a cancel
 * flag, a DataLog and a serial number for display. The DataLog carries a transfer mode plus two
 * lists, and Clear on LoggingData resets both flags and then empties those lists in place, so any
 * code holding references to the lists sees them emptied. Clear does not reset the display serial
 * number. ClearLog is rebuilt from the logging device's serial number on every read rather than
 * stored.
 */
using System;
using System.Collections.Generic;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan.CALVERENData
{
    public class LoggingData
    {
        private static LoggingData _instance;

        private LoggingData()
        {
            _status = false;
            _cancel = false;
            _dataLog = new DataLog();
            _displaySerialNumber = String.Empty;
        }

        /// <summary>
        /// Built on the first read and reused for every later read, so all callers share the same
        /// flags and DataLog.
        /// </summary>
        public static LoggingData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LoggingData();
                }
                return _instance;
            }
        }

        public void Clear()
        {
            try
            {
                // The flags are reset before the DataLog so they are cleared even if the DataLog
                // call throws. For example, if DataLog was set to null, the exception is logged
                // rather than rethrown.
                _status = false;
                _cancel = false;
                _dataLog.Clear();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("LoggingData::Clear", ex);
            }
        }

        private bool _status;

        public bool Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private bool _cancel;

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        private DataLog _dataLog;

        /// <summary>
        /// The setter can replace the whole DataLog, and later Clear calls then act on the new
        /// object.
        /// </summary>
        public DataLog DataLog
        {
            get { return _dataLog; }
            set { _dataLog = value; }
        }

        public string ClearLog
        {
            get
            {
                // For a logging device with serial number "A1", this yields "<CLEAR>A1".
                return String.Format("<CLEAR>{0}", DataManager.Instance.LoggingDevice.SerialNumber);
            }
        }

        private string _displaySerialNumber;

        public string DisplaySerialNumber
        {
            get { return _displaySerialNumber; }
            set { _displaySerialNumber = value; }
        }
    }

    /// <summary>
    /// Transfer settings for a logging run: a mode that defaults to All, a list of strings and a
    /// list of per-unit logging data.
    /// </summary>
    public class DataLog
    {
        private TransferMode _transferMode;

        private List<String> _mrxDragAndDropList;

        private List<UnitLoggingData> _mrxUnitLoggingDataList;

        public DataLog()
        {
            try
            {
                _transferMode = TransferMode.All;
                _mrxDragAndDropList = new List<String>();
                _mrxUnitLoggingDataList = new List<UnitLoggingData>();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataLog::DataLog", ex);
            }
        }

        public void Clear()
        {
            try
            {
                // The mode goes back to its constructor default before the lists are emptied. If a
                // setter left a list null, the mode is still reset, and the exception is caught
                // and logged.
                _transferMode = TransferMode.All;
                _mrxDragAndDropList.Clear();
                _mrxUnitLoggingDataList.Clear();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataLog::Clear", ex);
            }
        }

        public TransferMode TransferMode
        {
            get { return _transferMode; }
            set { _transferMode = value; }
        }

        public List<String> MRXDragAndDropList
        {
            get { return _mrxDragAndDropList; }
            set { _mrxDragAndDropList = value; }
        }

        public List<UnitLoggingData> MRXUnitLoggingDataList
        {
            get { return _mrxUnitLoggingDataList; }
            set { _mrxUnitLoggingDataList = value; }
        }
    }
}
