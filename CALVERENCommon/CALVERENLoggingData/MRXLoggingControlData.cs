using System;
using CALVERENCommon.CommonData;

namespace CALVERENCommon.CALVERENLoggingData
{
    //==============================================================================
    // One logging marker of the unit: the day a log was started. On the unit it
    // is 8 words: a marker word, year, month, day, first log sector, number of
    // records, flags and a spare word. The day's records follow one per sector
    // from SectorStart to SectorEnd.
    //==============================================================================
    public class MRXLoggingControlData
    {
        public const uint Marker = 0x314C4F47;

        public uint MarkerWord;
        public Date DateRTC = new Date(1, 1, 1);
        public uint SectorStart;
        public uint SectorEnd;
        public uint Records;
        public uint Flags;

        public static int Length
        {
            get { return 32; }
        }

        //===========================================================================
        // Read a marker from its bytes at iOffset; false if there aren't enough
        //===========================================================================
        public static bool Convert(byte[] data, int iOffset, ref MRXLoggingControlData markers)
        {
            if (iOffset < 0 || iOffset + Length > data.Length)
            {
                return false;
            }
            markers.MarkerWord = BitConverter.ToUInt32(data, iOffset);
            uint uYear = BitConverter.ToUInt32(data, iOffset + 4);
            uint uMonth = BitConverter.ToUInt32(data, iOffset + 8);
            uint uDay = BitConverter.ToUInt32(data, iOffset + 12);
            markers.SectorStart = BitConverter.ToUInt32(data, iOffset + 16);
            markers.Records = BitConverter.ToUInt32(data, iOffset + 20);
            markers.SectorEnd = markers.SectorStart + markers.Records - 1;
            markers.Flags = BitConverter.ToUInt32(data, iOffset + 24);
            if (uYear >= 1 && uYear <= 9999 && uMonth >= 1 && uMonth <= 12 && uDay >= 1 && uDay <= DateTime.DaysInMonth((int)uYear, (int)uMonth))
            {
                markers.DateRTC = new Date((byte)uDay, (byte)uMonth, (short)uYear);
            }
            else
            {
                markers.MarkerWord = 0;
            }
            return true;
        }

        //===========================================================================
        // A marker that the unit has written, with a real date
        //===========================================================================
        public bool IsValid()
        {
            return MarkerWord == Marker;
        }
    }
}
