/*
 * Gives lazy access to the unit calibration history: the CalibrationFile is created on the first
 * use of CalibrationData. ReadCalibrationFile loads the file through that property, so it works
 * even before anything else has used the property.
 */
using CALVERENCommon.CALVERENCalibrationData;

namespace CALVERENCommon.CALVERENData
{
    //==============================================================================
    // The calibration history of the units calibrated and validated here
    // (CalibrationHistory.xml)
    //==============================================================================
    public partial class CALVERENData
    {
        public const string szCalibrationFileName = "CalibrationHistory.xml";

        private CalibrationFile mCalibrationData;

        public CalibrationFile CalibrationData
        {
            get
            {
                if (mCalibrationData == null)
                {
                    mCalibrationData = new CalibrationFile(DataFile(szCalibrationFileName));
                }
                return mCalibrationData;
            }
        }

        public bool ReadCalibrationFile()
        {
            return CalibrationData.Read();
        }
    }
}
