/*
 * Shared helpers: LaunchHelp builds a help path from the registry's data folder and the current
 * language, then opens it through the shell; a missing file is reported in a message box and other
 * failures go to the exception log. The two converters reinterpret arrays between bytes and 32-bit
 * words with Buffer.BlockCopy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace CALVERENCommon.Utilities
{
    //==============================================================================
    // Helpers shared by the suite's programs
    //==============================================================================
    public static partial class Utilities
    {
        //===========================================================================
        // Open the help page of a form: <Data>help/<language>/<tag>.pdf
        //===========================================================================
        public static void LaunchHelp(string szTag)
        {
            string szDataFolder = string.Empty;
            CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
            // The data folder is joined to "help" by plain concatenation, so the folder must end
            // with a separator; for tag Main and language en the path is <Data>help\en\Main.pdf.
            string szHelpFile = Path.Combine(Path.Combine(szDataFolder + "help", LanguageData.LanguageData.Instance.CurrentLanguage), szTag + ".pdf");
            try
            {
                if (!File.Exists(szHelpFile))
                {
                    MessageBox.Show(LanguageData.LanguageData.Instance.GetTagFromName("CantFindHelpFile", "Can't find the help file") + Environment.NewLine + szHelpFile,
                        szTag, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Process.Start(szHelpFile);
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("Utilities.LaunchHelp " + szHelpFile, ex);
            }
        }

        //===========================================================================
        // The bytes of an array of words, least significant byte first
        //===========================================================================
        public static byte[] ConvertFromUintArray(uint[] uintArray)
        {
            byte[] byteArray = new byte[uintArray.Length * 4];
            // BlockCopy keeps the machine's byte order, so on a little-endian machine 0x01020304
            // becomes 04 03 02 01.
            Buffer.BlockCopy(uintArray, 0, byteArray, 0, byteArray.Length);
            return byteArray;
        }

        //===========================================================================
        // The words of an array of bytes, the last one padded with zeros
        //===========================================================================
        public static uint[] ConvertFromByteArray(byte[] byteArray)
        {
            // The count rounds up to whole words: 5 bytes need (5+3)/4 = 2 words, and the three
            // bytes BlockCopy does not reach stay zero. An empty array gives no words.
            uint[] uintArray = new uint[(byteArray.Length + 3) / 4];
            Buffer.BlockCopy(byteArray, 0, uintArray, 0, byteArray.Length);
            return uintArray;
        }

        public static bool Is64BitOperatingSystem()
        {
            // This reports the operating system rather than the process, so a 32-bit process on
            // 64-bit Windows still gets true.
            return Environment.Is64BitOperatingSystem;
        }
    }
}
