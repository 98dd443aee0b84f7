/*
 * Holds the unit's serial number, product type and two feature flags as plain public fields. The
 * constructor calls Clear, so a new header starts as an empty serial number, zero and false, the
 * same state Clear restores when the object is reused.
 */
namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // What the unit's factory configuration says of it
    //==============================================================================
    public class UnitHeader
    {
        public string SerialNumber;
        public uint ProductType;
        public bool MmcsdRtcEnabled;
        public bool LogMenuEnabled;

        public UnitHeader()
        {
            Clear();
        }

        public void Clear()
        {
            SerialNumber = string.Empty;
            ProductType = 0;
            MmcsdRtcEnabled = false;
            LogMenuEnabled = false;
        }
    }
}
