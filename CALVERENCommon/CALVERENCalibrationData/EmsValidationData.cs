/*
 * Plain data holder with public fields only, so XmlSerializer can save and load it. Copy
 * overwrites every field with those of another instance.
 */
namespace CALVERENCommon.CALVERENCalibrationData
{
    //==============================================================================
    // The emergency response system (EMS marker) part of an eCert validation:
    // the self-test limits, the detections at low, medium and high gain and
    // whether each is within its limits, and whether the unit booted again
    //==============================================================================
    public class EmsValidationData
    {
        /// <summary>
        /// There are eight limits in pairs. Low gain has a top pair and a bottom pair, while medium
        /// and high gain have one pair each.
        /// </summary>
        public float SelfTestLowTopLL;
        public float SelfTestLowTopHL;
        public float SelfTestLowBottomLL;
        public float SelfTestLowBottomHL;
        public float SelfTestMediumLL;
        public float SelfTestMediumHL;
        public float SelfTestHighLL;
        public float SelfTestHighHL;
        /// <summary>
        /// Results and statuses both have top and bottom values at each of the three gains, six of
        /// each.
        /// </summary>
        public uint LowTopResult;
        public uint LowBottomResult;
        public uint MediumTopResult;
        public uint MediumBottomResult;
        public uint HighTopResult;
        public uint HighBottomResult;
        public bool LowTopStatus;
        public bool LowBottomStatus;
        public bool MediumTopStatus;
        public bool MediumBottomStatus;
        public bool HighTopStatus;
        public bool HighBottomStatus;
        /// <summary>
        /// BootStatus stands alone, with no limits or result of its own.
        /// </summary>
        public bool BootStatus;

        /// <summary>
        /// Every field is a value type, so afterwards the two objects share nothing. All 21 fields
        /// are copied. A null data throws NullReferenceException before any field changes.
        /// </summary>
        public void Copy(EmsValidationData data)
        {
            SelfTestLowTopLL = data.SelfTestLowTopLL;
            SelfTestLowTopHL = data.SelfTestLowTopHL;
            SelfTestLowBottomLL = data.SelfTestLowBottomLL;
            SelfTestLowBottomHL = data.SelfTestLowBottomHL;
            SelfTestMediumLL = data.SelfTestMediumLL;
            SelfTestMediumHL = data.SelfTestMediumHL;
            SelfTestHighLL = data.SelfTestHighLL;
            SelfTestHighHL = data.SelfTestHighHL;
            LowTopResult = data.LowTopResult;
            LowBottomResult = data.LowBottomResult;
            MediumTopResult = data.MediumTopResult;
            MediumBottomResult = data.MediumBottomResult;
            HighTopResult = data.HighTopResult;
            HighBottomResult = data.HighBottomResult;
            LowTopStatus = data.LowTopStatus;
            LowBottomStatus = data.LowBottomStatus;
            MediumTopStatus = data.MediumTopStatus;
            MediumBottomStatus = data.MediumBottomStatus;
            HighTopStatus = data.HighTopStatus;
            HighBottomStatus = data.HighBottomStatus;
            BootStatus = data.BootStatus;
        }
    }
}
