namespace CALVERENCommon.ApplicationBuildType
{
    //==============================================================================
    // Which build and edition of the suite this is. The account page keeps editing
    // the account, service requests and customer support from the employer build
    // and the viewer edition; this source makes the standard build in the full
    // edition, and nothing changes that while the program runs.
    //==============================================================================
    public class ApplicationBuildType
    {
        public enum Build
        {
            Standard,
            Employer
        }

        public enum Edition
        {
            Full,
            Viewer
        }

        private static ApplicationBuildType instance = null;
        private static readonly object padlock = new object();

        private readonly Build mCurrentBuild = Build.Standard;
        private readonly Edition mCurrentEdition = Edition.Full;

        private ApplicationBuildType()
        {
        }

        public static ApplicationBuildType Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new ApplicationBuildType();
                    }
                    return instance;
                }
            }
        }

        public Build EmployerBuild { get { return Build.Employer; } }
        public Build CurrentBuild { get { return mCurrentBuild; } }
        public Edition ViewerEdition { get { return Edition.Viewer; } }
        public Edition CurrentEdition { get { return mCurrentEdition; } }
    }
}
