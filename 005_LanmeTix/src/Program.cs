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
            // The data folder and its shipped files, as ValtaVan sets them up
            ValtaVan.Program.SetUpDataFolder();
            bool isPcmX = args.Length > 0 && string.Compare(args[0], "PcmX", StringComparison.OrdinalIgnoreCase) == 0;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CALVERENDataForm(isPcmX));
        }
    }
}
