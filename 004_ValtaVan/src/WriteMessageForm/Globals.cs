namespace ValtaVan.WriteMessageForm
{
    //==============================================================================
    // The program's run mode as the message pad's send checks it: messages are
    // not sent from a debug run or a QA test run, and only a normal run logs
    // them. Nothing in the program starts either of those runs.
    //==============================================================================
    public static class Globals
    {
        public enum Mode
        {
            eModeNormal,
            eModeDebug
        }

        public enum Test
        {
            eModeNone,
            eModeQATest
        }

        public class Status
        {
            public Mode Mode = Mode.eModeNormal;
            public Test Test = Test.eModeNone;
        }

        public static readonly Status AppStatus = new Status();
    }
}
