// Stand-in for the USB locator/PCM unit, answering its command protocol over TCP on 127.0.0.1:
// the survey points the unit keeps, in the state file (survey.<number>=128 words of 8 hex digits,
// a point in the layout of a log record). How many of them the unit offers is its survey index,
// EEPROM byte 0x200; clearing it (the program's delete after reading) leaves the points unread.
// A fresh unit holds five points along a line, taken yesterday from 10:00 UTC a minute apart.
using System;
using System.Collections.Generic;
using System.Text;

namespace Device
{
    public partial class DeviceState
    {
        public const uint SurveyIndexAddress = 0x200;
        public const int FreshSurveyPoints = 5;

        #region Survey data
        public SortedDictionary<uint, uint[]> SurveyPoints = new SortedDictionary<uint, uint[]>();
        #endregion

        //===========================================================================
        // A fresh unit's survey points and its survey index
        //===========================================================================
        private void SeedSurveys()
        {
            DateTime first = DateTime.UtcNow.Date.AddDays(-1).AddHours(10);
            for (int i = 0; i < FreshSurveyPoints; i++)
            {
                SurveyPoints[(uint)i] = LogRecord(first.AddMinutes(i), i);
            }
            Eeprom[SurveyIndexAddress] = (byte)SurveyPoints.Count;
        }

        partial void LoadSurvey(uint u32Index, string szValue)
        {
            SurveyPoints[u32Index] = WordsFromHex(szValue);
        }

        partial void SaveSurvey(StringBuilder text)
        {
            text.AppendLine("# survey points by number, 128 words of 8 hex digits (a log record); the survey index is EEPROM byte 0x200");
            foreach (KeyValuePair<uint, uint[]> point in SurveyPoints)
            {
                StringBuilder words = new StringBuilder();
                foreach (uint u32Word in point.Value)
                {
                    words.Append(u32Word.ToString("X8"));
                }
                text.AppendLine(string.Format("survey.{0:X}={1}", point.Key, words));
            }
        }

        partial void LoadSurvey(uint u32Index, string szValue);
        partial void SaveSurvey(StringBuilder text);
    }
}
