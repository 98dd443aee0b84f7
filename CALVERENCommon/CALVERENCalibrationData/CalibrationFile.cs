/*
 * Keeps the whole history in one in-memory list, loaded from and saved to a single XML file by a
 * shared serializer. Read replaces the list, Add and the Delete methods change it in place, and
 * nothing reaches the disk until Write. Callers therefore call Read, make their changes, then call
 * Write. Adding finds or creates the unit's entry by serial number. Read and Write log any
 * exception and return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // The calibration history, <Data>CalibrationHistory.xml: one <Unit
    // SerialNumber=".."> per unit under a <CalibrationHistory> root, holding its
    // <Calibration> and <Validation> records in the order they were made, each
    // with one element per field of UnitCalibrationData / UnitValidationData
    // (XmlSerializer's layout). A unit with no record left is dropped.
    //==============================================================================
    public class CalibrationFile
    {
        /// <summary>
        /// Built once and shared by all instances. The root attribute names the root element
        /// CalibrationHistory instead of the default ArrayOfUnitCalibrationHistoryData.
        /// </summary>
        private static readonly XmlSerializer mSerializer =
            new XmlSerializer(typeof(List<UnitCalibrationHistoryData>), new XmlRootAttribute("CalibrationHistory"));

        private readonly string mszFilePath;

        /// <summary>
        /// Read assigns a new list, so a reference taken before a Read keeps the old contents.
        /// </summary>
        public List<UnitCalibrationHistoryData> CalibrationHistory = new List<UnitCalibrationHistoryData>();

        public CalibrationFile(string szFilePath)
        {
            mszFilePath = szFilePath;
        }

        //===========================================================================
        // Read the history; with no file the history is empty
        //===========================================================================
        public bool Read()
        {
            // The list is cleared first, so a missing or unreadable file leaves an empty history
            // rather than the previous one. In both cases Read returns false.
            CalibrationHistory = new List<UnitCalibrationHistoryData>();
            try
            {
                if (!File.Exists(mszFilePath))
                {
                    return false;
                }
                using (FileStream stream = File.OpenRead(mszFilePath))
                {
                    CalibrationHistory = (List<UnitCalibrationHistoryData>)mSerializer.Deserialize(stream);
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CalibrationFile.Read", ex);
                return false;
            }
        }

        public bool Write()
        {
            try
            {
                // File.Create truncates an existing file, so each Write saves the whole list
                // again.
                using (FileStream stream = File.Create(mszFilePath))
                {
                    mSerializer.Serialize(stream, CalibrationHistory);
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CalibrationFile.Write", ex);
                return false;
            }
        }

        public void Add(UnitHeader unit, UnitCalibrationData calibration)
        {
            // Unit creates the entry the first time a serial number is seen and appends it to the
            // end of the list. Records are appended, which keeps them in the order they were
            // added.
            Unit(unit.SerialNumber).UnitCalibrationData.Add(calibration);
        }

        public void Add(UnitHeader unit, UnitValidationData validation)
        {
            Unit(unit.SerialNumber).UnitValidationData.Add(validation);
        }

        //===========================================================================
        // Delete the unit's calibration / validation of that issue date
        // (yyyy/MM/dd)
        //===========================================================================
        public void DeleteCalibration(string szSerialNumber, string szIssueDate)
        {
            UnitCalibrationHistoryData unit = Find(szSerialNumber);
            if (unit != null)
            {
                // If no record has that date, Find returns null and Remove(null) changes nothing.
                // If two records share the date, only the first is removed.
                unit.UnitCalibrationData.Remove(unit.UnitCalibrationData.Find(c => c.IssueDate == szIssueDate));
                DropIfEmpty(unit);
            }
        }

        public void DeleteValidation(string szSerialNumber, string szIssueDate)
        {
            UnitCalibrationHistoryData unit = Find(szSerialNumber);
            if (unit != null)
            {
                unit.UnitValidationData.Remove(unit.UnitValidationData.Find(v => v.IssueDate == szIssueDate));
                DropIfEmpty(unit);
            }
        }

        public bool SerialNumberExists(string szSerialNumber)
        {
            return Find(szSerialNumber) != null;
        }

        /// <summary>
        /// This counts units, not calibration or validation records.
        /// </summary>
        public int SerialNumberCount()
        {
            return CalibrationHistory.Count;
        }

        private UnitCalibrationHistoryData Find(string szSerialNumber)
        {
            // The match is exact and case-sensitive. If a read file holds a serial number twice,
            // the first entry is used.
            return CalibrationHistory.Find(u => u.SerialNumber == szSerialNumber);
        }

        private UnitCalibrationHistoryData Unit(string szSerialNumber)
        {
            UnitCalibrationHistoryData unit = Find(szSerialNumber);
            if (unit == null)
            {
                unit = new UnitCalibrationHistoryData { SerialNumber = szSerialNumber };
                CalibrationHistory.Add(unit);
            }
            return unit;
        }

        private void DropIfEmpty(UnitCalibrationHistoryData unit)
        {
            // Removing the emptied unit keeps Write from saving an empty Unit element.
            if (unit.UnitCalibrationData.Count == 0 && unit.UnitValidationData.Count == 0)
            {
                CalibrationHistory.Remove(unit);
            }
        }
    }
}
