namespace ValtaVan.CALVERENData
{
    using System.Collections.Generic;

    //==============================================================================
    // One message of the signed-in user's inbox, as the message list shows it
    //==============================================================================
    public class MessageListRecord
    {
        // Status of a message the user has not read yet
        public const string NEW_MESSAGE = CALVERENCommon.Constants.Constants.MessageStatus.NOT_READ;

        public string From = string.Empty;
        public string Subject = string.Empty;
        public string DateTimeStamp = string.Empty;
        public string Status = string.Empty;
        public string Body = string.Empty;
        public int ID = -1;
        public int MessageID = -1;
    }

    //==============================================================================
    // Message statuses the list reader looks for
    //==============================================================================
    public static class CALVERENMessageStatus
    {
        // A deleted message: the user has messages to recover
        public const string HasFilesToRecover = "Delete";
    }

    //==============================================================================
    // The signed-in user's messages as MessageListReadThread last read them
    //==============================================================================
    public class MessageListData
    {
        private static MessageListData sInstance;
        private static readonly object sPadlock = new object();
        private List<MessageListRecord> mList = new List<MessageListRecord>();
        private bool mbFilesToRecover = false;

        private MessageListData()
        {
        }

        public static MessageListData Instance
        {
            get
            {
                lock (sPadlock)
                {
                    if (sInstance == null)
                    {
                        sInstance = new MessageListData();
                    }
                    return sInstance;
                }
            }
        }

        public void Clear()
        {
            mList.Clear();
        }

        // True when the user has deleted messages that can be recovered
        public bool FilesToRecover
        {
            get { return mbFilesToRecover; }
            set { mbFilesToRecover = value; }
        }

        public List<MessageListRecord> MessageList
        {
            get { return mList; }
        }
    }
}
