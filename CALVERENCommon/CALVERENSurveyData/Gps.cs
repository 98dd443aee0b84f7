/*
 * Holds the NMEA hemisphere letters for south and west as text constants, for code that compares
 * or writes position directions.
 */
namespace CALVERENCommon.Gps
{
    //==============================================================================
    // The hemisphere letters of NMEA positions
    //==============================================================================
    public static class Gps
    {
        public const string NMEA_SOUTH_DIRECTION = "S";
        public const string NMEA_WEST_DIRECTION = "W";
    }
}
