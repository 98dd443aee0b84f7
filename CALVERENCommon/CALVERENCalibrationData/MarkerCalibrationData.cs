namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // The factory calibration of one marker type the unit locates: its
    // frequency and the calibration factors of its top and bottom antennas
    //==============================================================================
    public class MarkerCalibrationData
    {
        public uint MarkerType;
        public float Frequency;
        public float TopCalibration;
        public float BottomCalibration;
    }
}
