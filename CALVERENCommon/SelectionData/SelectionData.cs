using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CALVERENCommon.SelectionData
{
    //==============================================================================
    // The units and days the data viewer shows: a unit's serial number and the
    // days (UTC, as ddMMMyy text, e.g. 05Mar24) of its logging file to show
    //==============================================================================
    public class Selection
    {
        public string SerialNumber;
        public List<string> Dates;

        public Selection(string szSerialNumber)
        {
            SerialNumber = szSerialNumber;
            Dates = new List<string>();
        }
    }

    //==============================================================================
    // The selection file, Selection.txt in the data folder: one line per unit,
    // its serial number and then its days, separated by tabs. No file means
    // nothing is selected.
    //==============================================================================
    public static class SelectionData
    {
        public const string szFileName = "Selection.txt";
        private const char Separator = '\t';

        public static string FileName()
        {
            string szDataFolder = string.Empty;
            CALVERENRegistry.CALVERENRegistry.Instance.GetDataFolder(ref szDataFolder);
            return szDataFolder + szFileName;
        }

        //===========================================================================
        // The selections of the file; false (and none) when it is missing or
        // can't be read
        //===========================================================================
        public static bool Read(out List<Selection> selections)
        {
            selections = new List<Selection>();
            try
            {
                string szFile = FileName();
                if (!File.Exists(szFile))
                {
                    return false;
                }
                foreach (string szLine in File.ReadAllLines(szFile, Encoding.UTF8))
                {
                    string[] fields = szLine.Split(Separator);
                    if (fields[0].Length == 0)
                    {
                        continue;
                    }
                    Selection selection = new Selection(fields[0]);
                    for (int i = 1; i < fields.Length; i++)
                    {
                        if (fields[i].Length > 0)
                        {
                            selection.Dates.Add(fields[i]);
                        }
                    }
                    selections.Add(selection);
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("SelectionData.Read", ex);
                selections = new List<Selection>();
                return false;
            }
        }

        public static bool Write(List<Selection> selections)
        {
            try
            {
                StringBuilder text = new StringBuilder();
                foreach (Selection selection in selections)
                {
                    text.Append(selection.SerialNumber);
                    foreach (string szDate in selection.Dates)
                    {
                        text.Append(Separator).Append(szDate);
                    }
                    text.Append("\r\n");
                }
                File.WriteAllText(FileName(), text.ToString(), new UTF8Encoding(false));
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("SelectionData.Write", ex);
                return false;
            }
        }
    }
}
