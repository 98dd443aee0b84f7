/*
 * Reads the stored user name and password through the shared GetValue. Each getter returns false
 * and leaves an empty string when the value is missing or can't be read.
 */
namespace CALVERENCommon.CALVERENRegistry
{
    //==============================================================================
    // The signed-in user's name and password
    //==============================================================================
    public partial class CALVERENRegistry
    {
        public bool GetUsername(ref string szValue) { return GetValue("UserName", string.Empty, ref szValue); }
        public bool GetPassword(ref string szValue) { return GetValue("Password", string.Empty, ref szValue); }
    }
}
