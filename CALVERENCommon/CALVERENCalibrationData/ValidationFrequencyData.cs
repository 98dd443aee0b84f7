namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // One frequency of an eCert validation: the divisor and prescaler the unit
    // runs it with, the factory (Old) and measured (New) responses of its five
    // channels, and whether the measured ones are within the limits
    //==============================================================================
    public class ValidationFrequencyData
    {
        public uint Divisor;
        public int PreScaler;
        public float OldHorizontalTopResult;
        public float OldHorizontalBottomResult;
        public float OldVerticalTopResult;
        public float OldVerticalBottomResult;
        public float OldM90Result;
        public float NewHorizontalTopResult;
        public float NewHorizontalBottomResult;
        public float NewVerticalTopResult;
        public float NewVerticalBottomResult;
        public float NewM90Result;
        public bool Status;

        public void Copy(ValidationFrequencyData data)
        {
            Divisor = data.Divisor;
            PreScaler = data.PreScaler;
            OldHorizontalTopResult = data.OldHorizontalTopResult;
            OldHorizontalBottomResult = data.OldHorizontalBottomResult;
            OldVerticalTopResult = data.OldVerticalTopResult;
            OldVerticalBottomResult = data.OldVerticalBottomResult;
            OldM90Result = data.OldM90Result;
            NewHorizontalTopResult = data.NewHorizontalTopResult;
            NewHorizontalBottomResult = data.NewHorizontalBottomResult;
            NewVerticalTopResult = data.NewVerticalTopResult;
            NewVerticalBottomResult = data.NewVerticalBottomResult;
            NewM90Result = data.NewM90Result;
            Status = data.Status;
        }
    }
}
