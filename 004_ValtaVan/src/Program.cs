using System;
using System.IO;
using System.Windows.Forms;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan
{
    public static class Program
    {
        //===========================================================================
        // The start of ValtaVan: the data folder, then the main window, which asks
        // who signs in
        //===========================================================================
        [STAThread]
        static void Main()
        {
            SetUpDataFolder();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ValtaVanForm());
        }

        //===========================================================================
        // Create the data folder and copy into it the shipped data files
        // (the Data folder beside the program) that it doesn't hold yet
        //===========================================================================
        public static void SetUpDataFolder()
        {
            try
            {
                string szDataFolder = string.Empty;
                CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
                Directory.CreateDirectory(szDataFolder);

                string szShipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
                if (!Directory.Exists(szShipped))
                {
                    return;
                }
                foreach (string szFile in Directory.GetFiles(szShipped, "*", SearchOption.AllDirectories))
                {
                    string szTarget = szDataFolder + szFile.Substring(szShipped.Length + 1);
                    if (!File.Exists(szTarget))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(szTarget));
                        File.Copy(szFile, szTarget);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Program.SetUpDataFolder", ex);
            }
        }
    }
}
