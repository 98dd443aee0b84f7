namespace CALVERENCommon.Constants
{
    //==============================================================================
    // Values of sign-in, the account page and its messages and warranty list
    //==============================================================================
    public static partial class Constants
    {
        // The access a user registered from this program gets
        public const string szManagerAccess = "Manager";

        // Length of a SHA-256 hash in hex: a password of this length is taken as strong
        public const int nMaximumSHA256HashLength = 64;

        // Message statuses as the web service keeps them
        public static class MessageStatus
        {
            public const string READ = "Read";
            public const string NOT_READ = "Unread";
        }

        // Message pad lines of the extended-warranty list reader (tag ending, default text)
        public const string LanguageExtendedWarrantyListThreadStarted = "_Started";
        public const string LanguageDefaultExtendedWarrantyListThreadStarted = "Reading the extended warranty list";
        public const string LanguageExtendedWarrantyListThreadFinished = "_Finished";
        public const string LanguageDefaultExtendedWarrantyListThreadFinished = "Extended warranty list read";
    }
}
