/*
 * Builds a diagnostic report and writes it to the exception log as one message. The report has the
 * processor id, OS version, a 32 or 64 bit figure and the UI culture, then one line per .sgx file
 * under the data folder with its product and major.minor version. GetId supplies the processor id.
 * An exception anywhere in Run drops the report and logs the exception instead.
 */
using System;
using System.IO;
using System.CodeDom;


namespace ValtaVan.Diagnostic
{
    public class Diagnostic
    {
        public Diagnostic()
        {
        }

        public static void Run()
        {
            try
            {
                string msg = string.Empty;

                msg = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("diagnostic_title", "Diagnostics") + Environment.NewLine;
                msg += CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("diagnostic_id", "Id: ") + GetId() + "   " + Environment.OSVersion.ToString() + "   " + Environment.NewLine;
                // Starts at 32 and changes to 64 only when the OS check reports 64-bit, giving the
                // line "Bit: 64".
                int oSType = 32;
                if (CALVERENCommon.Utilities.Utilities.Is64BitOperatingSystem())
                    oSType = 64;
                msg += CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("diagnostic_bit", "Bit: ") + oSType + Environment.NewLine;
                msg += CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName("diagnostic_culture", "Culture: ") + System.Globalization.CultureInfo.CurrentUICulture.Name + Environment.NewLine;

                string dataFolder = string.Empty;
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref dataFolder);
                // Subfolders are searched too; an empty or missing data folder makes GetFiles
                // throw, which abandons the report.
                string[] files = Directory.GetFiles(dataFolder, "*.sgx", SearchOption.AllDirectories);
                foreach (string file in files)
                {
                    CALVERENCommon.CommonData.Version version = new CALVERENCommon.CommonData.Version();
                    version.Read(file);
                    // For example, Major 2 and Minor 5 give "<product> 2.5".
                    msg = msg + version.Product + " " + version.Major + "." + version.Minor + Environment.NewLine;
                }

                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write(msg);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Diagnostic.Run - Exception - ", ex);
            }
        }

        private static string GetId()
        {
            try
            {
                string id = string.Empty;

                using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_Processor"))
                using (System.Management.ManagementObjectCollection results = searcher.Get())
                {
                    // Only the first processor is read, because the loop breaks after it.
                    foreach (System.Management.ManagementObject searchObj in results)
                    {
                        id = searchObj["ProcessorId"].ToString();
                        break;
                    }
                }

                // Stays empty when the query returns no processors.
                return id;
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("Diagnostic.GetId - Exception - ", ex);

                // On failure, the report line shows "Id: " with nothing after it.
                return string.Empty;
            }
        }
    }
}
