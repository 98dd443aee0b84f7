using System;

namespace CALVERENCommon.Event
{
    //==============================================================================
    // Raised by MessageWorker when a message has been stored, or could not be
    //==============================================================================
    public delegate void MessageEventHandler(object sender, MessageEventArgs e);

    public class MessageEventArgs : EventArgs
    {
        public bool mbSuccess;

        public MessageEventArgs(bool bSuccess)
        {
            mbSuccess = bSuccess;
        }
    }
}
