namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // A reference instrument of the calibration rig, as the unit's calibration
    // file lists it
    //==============================================================================
    public class Instrument
    {
        public string Model { get; set; }
        public string Description { get; set; }
        public string Serial { get; set; }
        public string CalDate { get; set; }
        public string CalDue { get; set; }
    }
}
