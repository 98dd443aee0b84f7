/*
 * Holds the five values of a version file and loads them with Read. Read parses the file into
 * locals and copies them to the fields only after every line has been handled. Any exception,
 * whether from file access, a missing '=', a bad number or a bad date, is logged and turned into
 * false, which leaves the object as it was. Version.Record.cs adds a constructor that fills the
 * same fields from a web-service record.
 */
using System;
using System.IO;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // The contents of a *.version file: one "Name=Value" line for each of
    // Product, Major, Minor, Date (yyyy-MM-dd) and Description
    //==============================================================================
    public partial class Version
    {
        public string Product = string.Empty;
        public int Major;
        public int Minor;
        public Date Date = new Date();
        public string Description = string.Empty;

        public Version()
        {
        }

        //===========================================================================
        // Read a version file; false, with the fields left as they were, if the
        // file can't be read or a line is malformed
        //===========================================================================
        public bool Read(string szFilePath)
        {
            try
            {
                // The locals start from the current values, so a key that is missing from the file
                // keeps its old value instead of being reset.
                string szProduct = Product, szDescription = Description;
                int nMajor = Major, nMinor = Minor;
                Date date = Date;
                foreach (string szLine in File.ReadAllLines(szFilePath))
                {
                    // Blank or whitespace-only lines are skipped rather than treated as malformed.
                    if (szLine.Trim().Length == 0)
                    {
                        continue;
                    }
                    int nEquals = szLine.IndexOf('=');
                    if (nEquals < 0)
                    {
                        throw new FormatException("No '=' in \"" + szLine + "\"");
                    }
                    // The value is everything after the first '=', trimmed, so "Description=a=b"
                    // gives "a=b".
                    string szValue = szLine.Substring(nEquals + 1).Trim();
                    // Keys are matched case-sensitively after trimming. Unknown keys are ignored,
                    // and when a key appears twice the last value wins.
                    switch (szLine.Substring(0, nEquals).Trim())
                    {
                        case "Product":
                            szProduct = szValue;
                            break;
                        case "Major":
                            nMajor = int.Parse(szValue);
                            break;
                        case "Minor":
                            nMinor = int.Parse(szValue);
                            break;
                        case "Date":
                            // Only an exact yyyy-MM-dd date such as 2021-03-04 parses; "2021-3-4"
                            // throws and fails the whole read.
                            date = new Date(DateTime.ParseExact(szValue, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                            break;
                        case "Description":
                            szDescription = szValue;
                            break;
                    }
                }
                // The fields are assigned only here, after the loop, so a failure on any line
                // leaves all five unchanged.
                Product = szProduct;
                Major = nMajor;
                Minor = nMinor;
                Date = date;
                Description = szDescription;
                return true;
            }
            catch (Exception ex)
            {
                // The file path goes into the log entry, so a failed read can be traced to its
                // file.
                ExceptionLog.ExceptionLog.Instance.Write("Version.Read " + szFilePath, ex);
                return false;
            }
        }
    }
}
