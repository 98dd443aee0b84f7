/*
 * Uses Excel automation through COM interop to turn a delimited text file into an Excel workbook
 * saved beside it, and to apply date and time number formats to columns of an existing workbook by
 * header name. ReFormatCSV wraps the private conversion and then forces garbage collection so
 * released COM wrappers are finalized. Each worker starts a hidden Excel instance with alerts off,
 * acts on the first workbook or sheet, and calls Quit both on success and in its catch block.
 * Failures are written to the console and not rethrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using Microsoft.Office.Interop.Excel;

namespace SyteVik
{
    public static class Excel
    {
        /// <summary>
        /// Exceptions that escape the inner method's own handler, such as a failing Quit inside its
        /// catch block, are reported here instead of reaching the caller.
        /// </summary>
        public static void ReFormatCSV(string szFileName, bool bIsExcel97_2003)
        {
            try
            {
                ExcelReFormatCSV(szFileName, bIsExcel97_2003);

                // Collect garbage to kill Excel process
                GC.Collect();
                // Collecting, waiting for finalizers, then collecting again lets objects released
                // by the first round of finalizers be reclaimed as well.
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Excel processing failed. " + ex.Message);
            }
        }

        private static void ExcelReFormatCSV(string szFileName, bool bIsExcel97_2003)
        {
            Application oXL = null;
            try
            {
                // The flag switches format and extension together, so the saved file name matches
                // its content; false gives Open XML .xlsx.
                XlFileFormat FileFormat = XlFileFormat.xlOpenXMLWorkbook;
                string szExtension = ".xlsx";
                if (bIsExcel97_2003 == true)
                {
                    FileFormat = XlFileFormat.xlExcel8;
                    szExtension = ".xls";
                }

                Object ovMissing = System.Reflection.Missing.Value;
                FileInfo fi = new FileInfo(szFileName);
                string szFileNameWithoutExtension = Path.GetFileNameWithoutExtension(szFileName);
                // The output path is rebuilt from directory, base name and chosen extension, so
                // C:\data\in.csv with the flag false becomes C:\data\in.xlsx in the same folder.
                string szFilePath = Path.GetDirectoryName(szFileName);

                oXL = new ApplicationClass();
                // With DisplayAlerts off, SaveAs overwrites an existing file of the output name
                // without asking.
                oXL.Visible = false;
                oXL.DisplayAlerts = false;

                // Comma or semi-colon csv?
                string szFilePathName = szFilePath + Path.DirectorySeparatorChar + szFileNameWithoutExtension + szExtension;
                bool bCommaCSV = false;
                bool bSemiColonCSV = true;
                // Exactly one of the two flags ends up true: a culture list separator of ","
                // selects comma parsing, and any other separator selects semicolon parsing.
                if (CultureInfo.CurrentCulture.TextInfo.ListSeparator == ",")
                {
                    bCommaCSV = true;
                    bSemiColonCSV = false;
                }

                // With no text qualifier, quote characters are kept inside cell values, and with
                // ConsecutiveDelimiter false an empty field still occupies its own column.
                oXL.Workbooks.OpenText(
                                        szFileName,							// Filename
                                        Missing.Value,						// Origin						// http://msdn.microsoft.com/en-us/library/ms264861(VS.80).aspx
                                        Missing.Value,						// StartRow
                                        XlTextParsingType.xlDelimited,		// DataType
                                        XlTextQualifier.xlTextQualifierNone,	// TextQualifier
                                        false,								// ConsecutiveDelimiter
                                        Missing.Value,				            // Tab
                                        bSemiColonCSV,							// Semicolon
                                        bCommaCSV,							// Comma
                                        Missing.Value,								// Space
                                        Missing.Value,						// Other
                                        Missing.Value,						// OtherChar
                                        Missing.Value,						// FieldInfo
                                        Missing.Value,						// TextVisualLayout
                                        Missing.Value,						// DecimalSeparator
                                        Missing.Value,						// ThousandsSeparator
                                        Missing.Value,						// TrailingMinustNumbers
                                        Missing.Value						// Local
                                        );

                // Workbooks[1] is the text file just opened, since it is the first workbook in
                // this newly created instance.
                oXL.Workbooks[1].SaveAs(
                                    szFilePathName,         //--FileName
                                    FileFormat,             //--FileFormat
                                    ovMissing,              //--Password
                                    ovMissing,              //--WriteResPassword
                                    ovMissing,              //--ReadOnlyRecommended
                                    ovMissing,              //--CreateBackup
                                    XlSaveAsAccessMode.xlNoChange,  //--AccessMode
                                    ovMissing,              //--ConflictResolution
                                    ovMissing,              //--AddToMru
                                    ovMissing,              //--TextCodepage
                                    ovMissing,              //--TextVisualLayout
                                    ovMissing               //--Local
                                    );

                oXL.Workbooks[1].Close();

                // Quit the application and kill the process
                oXL.Quit();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Excel processing failed. " + ex.Message);
                // oXL stays null when the failure happens before the instance is created, so there
                // is nothing to quit.
                if (oXL != null)
                {
                    oXL.Quit();
                }
            }
        }

        /// <summary>
        /// Opens the workbook in place, reads the first row of the first sheet's used range, and
        /// formats each whole column whose header text is listed in szDate or szTime. Date names
        /// are checked first, so a name present in both lists gets the date format.
        /// </summary>
        public static void ExcelDateFormatConversion(string szFileName, string[] szDate, string[] szTime)
        {
            Application oXL = null;
            try
            {
                oXL = new Microsoft.Office.Interop.Excel.ApplicationClass();
                string szFileNameWithoutExtension = Path.GetFileNameWithoutExtension(szFileName);
                oXL.Visible = false;
                oXL.DisplayAlerts = false;
                Workbook oWB = oXL.Workbooks.Open(szFileName, Type.Missing, Type.Missing,
                                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                Worksheet oSheet = (Worksheet)oWB.Sheets[1];
                // UsedRange starts at the first used cell, not necessarily A1, so Cells[1, c]
                // below is relative to that corner.
                Range oRange = oSheet.UsedRange;
                int iRow = 1; // Only 1 line csv
                for (int iColumn = 1; iColumn <= oRange.Columns.Count; iColumn++)
                {
                    // Value2 returns the raw cell value, so a numeric header is compared by its
                    // converted string form.
                    string szText = Convert.ToString((oRange.Cells[iRow, iColumn] as Range).Value2); // blank header: "" matches no name

                    // Array.IndexOf compares with exact, case-sensitive string equality; a null
                    // name array throws and ends in the catch block below.
                    if (Array.IndexOf(szDate, szText) > -1)
                    {
                        (oRange.Cells[iRow, iColumn] as Range).EntireColumn.NumberFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                    }
                    else if (Array.IndexOf(szTime, szText) > -1)
                    {
                        (oRange.Cells[iRow, iColumn] as Range).EntireColumn.NumberFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                    }
                }

                // Writes back over the original file in its existing format.
                oWB.Save(); // Save as is
                oWB.Close(Missing.Value, Missing.Value, Missing.Value);
                oXL.Quit();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Excel processing failed. " + ex.Message);
                if (oXL != null)
                {
                    oXL.Quit();
                }
            }
        }
    }
}
