using System;
using System.Windows.Forms;

namespace LanmeTix
{
    static class Program
    {
        //===========================================================================
        // The start of LanmeTix: the data folder, then the data window, in PCM-X
        // mode when the first argument is "PcmX" (any case)
        //===========================================================================
        [STAThread]
        static void Main(string[] args)
        {
            // ValtaVan.Program is internal to ValtaVan: its SetUpDataFolder is called as the
            // translation editor calls it (public ValtaVan.Program would allow a plain call)
            typeof(ValtaVan.PleaseWaitForm.PleaseWaitForm).Assembly.GetType("ValtaVan.Program").GetMethod("SetUpDataFolder").Invoke(null, null);
            bool isPcmX = args.Length > 0 && string.Compare(args[0], "PcmX", StringComparison.OrdinalIgnoreCase) == 0;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CALVERENDataForm(isPcmX));
        }
    }
}
