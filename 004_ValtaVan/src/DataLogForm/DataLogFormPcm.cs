using System.Threading;
using ValtaVan.CALVERENThread;

namespace ValtaVan.DataLogForm
{
    //==============================================================================
    // The data-log page for the unit's PCM logs: the same page over the PCM
    // logging markers and the PCM logging and index files
    //==============================================================================
    public class DataLogFormPcm : DataLogForm
    {
        public DataLogFormPcm()
            : base()
        {
            Name = "DataLogFormPcm";
            Tag = "DataLogFormPcm";
        }

        protected override bool IsPcm
        {
            get { return true; }
        }

        protected override ThreadStart PopulateDataLogList()
        {
            return new PopulateDataLogListThread(mPopulateStopEvent, mPopulateStoppedEvent, this).Run;
        }

        protected override ThreadStart TransferDataLog()
        {
            return new DataLogTransferThread(mTransferStopEvent, mTransferStoppedEvent, this).Run;
        }
    }
}
