namespace CALVERENCommon
{
    //==============================================================================
    // The message folders as the web service marks a message to a user: a new
    // one is in the inbox ("Unread"), a deleted one in the deleted folder until
    // it is recovered. The service keeps no sent folder: no message has its mark.
    //==============================================================================
    public class Folder
    {
        private static Folder instance = null;
        private static readonly object padlock = new object();

        private Folder()
        {
        }

        public static Folder Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new Folder();
                    }
                    return instance;
                }
            }
        }

        public string Inbox { get { return Constants.Constants.MessageStatus.NOT_READ; } }
        public string Sent { get { return "Sent"; } }
        public string Deleted { get { return "Delete"; } }
    }
}
