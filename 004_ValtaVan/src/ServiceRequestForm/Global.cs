namespace ValtaVan.ServiceRequestForm
{
    //==============================================================================
    // The session a service request is sent in. A restricted session sends none;
    // nothing in the program restricts a session, so it stays a normal one.
    //==============================================================================
    public static class Global
    {
        public enum SessionMode
        {
            Normal = 0,
            Restricted
        }

        public enum SessionStatus
        {
            Open = 0,
            Restricted
        }

        public class SessionState
        {
            public SessionMode Mode = SessionMode.Normal;
            public SessionStatus Status = SessionStatus.Open;
        }

        public static readonly SessionState Session = new SessionState();
    }
}
