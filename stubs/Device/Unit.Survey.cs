// Stand-in for the USB locator/PCM unit, answering its command protocol over TCP on 127.0.0.1:
// the survey command. The program reads the survey index (EEPROM byte 0x200) with 902, then each
// point with 320 (4/131): [3] the point's number -> [3..130] its 128 words (the layout of a log
// record); status 2 when the unit holds no such point. See notes/device-protocol.md.
namespace Device
{
    public partial class Unit
    {
        public const uint StatusNoSurveyPoint = 2;

        partial void AddSurveyCommands()
        {
            Add(320, "read survey point", ReadSurveyPoint);
        }

        // 320: [3] point number -> [3..130] the point's words
        private uint ReadSurveyPoint(uint[] command, uint[] reply)
        {
            uint[] words;
            if (!mState.SurveyPoints.TryGetValue(command[3], out words))
            {
                return StatusNoSurveyPoint;
            }
            for (int i = 0; i < words.Length; i++)
            {
                Put(reply, 3 + i, words[i]);
            }
            return StatusOk;
        }
    }
}
