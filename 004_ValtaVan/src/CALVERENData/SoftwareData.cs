/*
 * Keeps a single process-wide boolean status, created on first use of Instance; Clear resets it to
 * false, the value it starts with.
 */
namespace ValtaVan.CALVERENData
{
    public class SoftwareData
    {
        private static SoftwareData sInstance;
        private bool mStatus = false;

        private SoftwareData()
        {
        }

        public static SoftwareData Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new SoftwareData();
                }
                return sInstance;
            }
        }

        public void Clear()
        {
            this.mStatus = false;
        }

        public bool Status
        {
            get
            {
                return this.mStatus;
            }
            set
            {
                this.mStatus = value;
            }
        }
    }
}
