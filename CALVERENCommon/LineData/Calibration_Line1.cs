namespace CALVERENCommon.LineData
{
    //==============================================================================
    // The fields of a reference-instrument line of the unit's calibration file
    // (HOST_CALIBRATION,<model>,<description>,<serial>,<cal date>,<cal due>),
    // counted from the record name at 0
    //==============================================================================
    public enum Calibration_Line1
    {
        Model = 1,
        Description,
        Serial,
        CalDate,
        CalDue
    }
}
