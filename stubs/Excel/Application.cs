// Stand-in for Excel's COM automation (Microsoft.Office.Interop.Excel), doing the work over NPOI.
// It has only the members 002_SyteVik calls: the application and its open workbooks, reading a
// delimited text file or a workbook, saving as .xls (HSSF) or .xlsx (XSSF), and saving in place.
// No Excel process is started. Options the callers leave out (Missing) are refused when given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Text files and workbook files become NPOI workbooks held in the Workbooks list. Each
    /// Workbook wraps one of them and writes it through NPOI on Save, SaveAs or Close, converting
    /// between HSSF (.xls) and XSSF (.xlsx) when the saved format differs.
    /// </summary>
    public enum XlFileFormat
    {
        xlOpenXMLWorkbook = 51,
        xlExcel8 = 56
    }

    public enum XlTextParsingType
    {
        xlDelimited = 1
    }

    public enum XlTextQualifier
    {
        xlTextQualifierNone = -4142
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    //==============================================================================
    // The application: the list of open workbooks. Visible and DisplayAlerts are
    // kept but change nothing (files are overwritten without asking).
    //==============================================================================
    public class Application
    {
        private readonly Workbooks mWorkbooks = new Workbooks();

        public bool Visible { get; set; }

        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks
        {
            get { return mWorkbooks; }
        }

        // Closes every open workbook without saving it
        public void Quit()
        {
            // Unsaved changes are dropped silently. Excel asks about them unless DisplayAlerts is
            // false.
            mWorkbooks.CloseAll();
        }
    }

    public class ApplicationClass : Application
    {
    }

    //==============================================================================
    // The open workbooks, 1-based as in Excel
    //==============================================================================
    public class Workbooks
    {
        private readonly List<Workbook> mOpen = new List<Workbook>();

        public Workbook this[object Index]
        {
            // Only a number works as Index here. Excel also takes a workbook's name, which in this
            // stub makes Convert.ToInt32 throw FormatException.
            get { return mOpen[Convert.ToInt32(Index) - 1]; }
        }

        //===========================================================================
        // Reads a delimited text file into a new workbook of one sheet named after
        // the file. Numbers become numeric cells; text that parses as a date or a
        // time in the current culture becomes a date value with a date format.
        //===========================================================================
        public void OpenText(string Filename, object Origin, object StartRow, object DataType, XlTextQualifier TextQualifier,
                             object ConsecutiveDelimiter, object Tab, object Semicolon, object Comma, object Space,
                             object Other, object OtherChar, object FieldInfo, object TextVisualLayout,
                             object DecimalSeparator, object ThousandsSeparator, object TrailingMinusNumbers, object Local)
        {
            Workbook.NotGiven(Origin, FieldInfo, TextVisualLayout, DecimalSeparator, ThousandsSeparator, TrailingMinusNumbers, Local);
            if ((Workbook.Given(DataType) && Convert.ToInt32(DataType) != (int)XlTextParsingType.xlDelimited)
                || TextQualifier != XlTextQualifier.xlTextQualifierNone)
            {
                throw new NotSupportedException("Only delimited text without a text qualifier is read");
            }

            string szOther = Workbook.Given(OtherChar) ? Convert.ToString(OtherChar) : string.Empty;
            char[] delimiters = (Flag(Tab, "\t") + Flag(Semicolon, ";") + Flag(Comma, ",") + Flag(Space, " ")
                                 + Flag(Other, szOther.Length > 0 ? szOther.Substring(0, 1) : string.Empty)).ToCharArray();
            StringSplitOptions options = IsTrue(ConsecutiveDelimiter) ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None;
            int iStartRow = Workbook.Given(StartRow) ? Convert.ToInt32(StartRow) : 1;

            string[] lines = File.ReadAllLines(Filename);
            IWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet(WorkbookUtil.CreateSafeSheetName(Path.GetFileNameWithoutExtension(Filename)));
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            for (int iLine = iStartRow - 1; iLine < lines.Length; iLine++)
            {
                string[] fields = delimiters.Length > 0 ? lines[iLine].Split(delimiters, options) : new string[] { lines[iLine] };
                IRow row = null;
                for (int iField = 0; iField < fields.Length; iField++)
                {
                    if (fields[iField].Length == 0)
                    {
                        continue;
                    }
                    if (row == null)
                    {
                        row = sheet.CreateRow(iLine - iStartRow + 1);
                    }
                    SetText(book, row.CreateCell(iField), fields[iField], styles);
                }
            }
            mOpen.Add(new Workbook(this, book, null));
        }

        //===========================================================================
        // Reads an .xls or .xlsx file; the 14 further options must be left out
        //===========================================================================
        public Workbook Open(string Filename, object Option1, object Option2, object Option3, object Option4,
                             object Option5, object Option6, object Option7, object Option8, object Option9,
                             object Option10, object Option11, object Option12, object Option13, object Option14)
        {
            Workbook.NotGiven(Option1, Option2, Option3, Option4, Option5, Option6, Option7,
                              Option8, Option9, Option10, Option11, Option12, Option13, Option14);
            IWorkbook book;
            // A missing file throws FileNotFoundException from FileStream here, where Excel raises
            // a COMException.
            using (FileStream stream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                book = WorkbookFactory.Create(stream);
            }
            Workbook workbook = new Workbook(this, book, Path.GetFullPath(Filename));
            mOpen.Add(workbook);
            return workbook;
        }

        internal void Remove(Workbook workbook)
        {
            mOpen.Remove(workbook);
        }

        internal void CloseAll()
        {
            while (mOpen.Count > 0)
            {
                mOpen[0].Close();
            }
        }

        private static bool IsTrue(object flag)
        {
            return flag is bool && (bool)flag;
        }

        private static string Flag(object flag, string szText)
        {
            return IsTrue(flag) ? szText : string.Empty;
        }

        private static void SetText(IWorkbook book, ICell cell, string szText, Dictionary<string, ICellStyle> styles)
        {
            double dValue;
            DateTime dtValue;
            if (double.TryParse(szText, NumberStyles.Float, CultureInfo.CurrentCulture, out dValue))
            {
                cell.SetCellValue(dValue);
            }
            else if (DateTime.TryParse(szText, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out dtValue))
            {
                bool bTimeOnly = dtValue.Date == DateTime.MinValue.Date;
                string szFormat = bTimeOnly ? "h:mm:ss" : (dtValue.TimeOfDay == TimeSpan.Zero ? "m/d/yy" : "m/d/yy h:mm");
                cell.SetCellValue(bTimeOnly ? dtValue.TimeOfDay.TotalDays : DateUtil.GetExcelDate(dtValue));
                cell.CellStyle = Workbook.StyleWithFormat(book, null, szFormat, styles);
            }
            else
            {
                cell.SetCellValue(szText);
            }
        }
    }

    //==============================================================================
    // One open workbook over an NPOI workbook. One read from text has no file name
    // until SaveAs gives it one.
    //==============================================================================
    public class Workbook
    {
        private readonly Workbooks mOwner;
        private IWorkbook mBook;
        private string mszFileName;

        internal Workbook(Workbooks owner, IWorkbook book, string szFileName)
        {
            mOwner = owner;
            mBook = book;
            mszFileName = szFileName;
        }

        public Sheets Sheets
        {
            get { return new Sheets(mBook); }
        }

        //===========================================================================
        // Writes the workbook as .xlsx (xlOpenXMLWorkbook) or .xls (xlExcel8),
        // overwriting the file; the workbook then stands for that file
        //===========================================================================
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
                           object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
                           object ConflictResolution, object AddToMru, object TextCodepage,
                           object TextVisualLayout, object Local)
        {
            NotGiven(Password, WriteResPassword, ReadOnlyRecommended, CreateBackup, ConflictResolution,
                     AddToMru, TextCodepage, TextVisualLayout, Local);
            XlFileFormat format = Given(FileFormat) ? (XlFileFormat)Convert.ToInt32(FileFormat)
                                                    : (mBook is HSSFWorkbook ? XlFileFormat.xlExcel8 : XlFileFormat.xlOpenXMLWorkbook);
            if (format != XlFileFormat.xlExcel8 && format != XlFileFormat.xlOpenXMLWorkbook)
            {
                throw new NotSupportedException("Only .xls (xlExcel8) and .xlsx (xlOpenXMLWorkbook) are written");
            }
            if ((format == XlFileFormat.xlExcel8) != (mBook is HSSFWorkbook))
            {
                mBook = Copy(mBook, format == XlFileFormat.xlExcel8 ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook());
            }
            mszFileName = Path.GetFullPath(Convert.ToString(Filename));
            Save();
        }

        // Writes the workbook back to its file
        public void Save()
        {
            if (mszFileName == null)
            {
                throw new NotSupportedException("A workbook read from text is saved with SaveAs");
            }
            using (FileStream stream = new FileStream(mszFileName, FileMode.Create, FileAccess.Write))
            {
                mBook.Write(stream, true);
            }
        }

        // Saves first only when SaveChanges is true (to Filename when given)
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            NotGiven(RouteWorkbook);
            // When SaveChanges is left out, Excel asks whether to save a changed workbook; this
            // stub closes it without saving.
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Given(Filename))
                {
                    mszFileName = Path.GetFullPath(Convert.ToString(Filename));
                }
                Save();
            }
            mOwner.Remove(this);
            mBook.Close();
        }

        internal static bool Given(object option)
        {
            return option != null && option != Missing.Value;
        }

        internal static void NotGiven(params object[] options)
        {
            foreach (object option in options)
            {
                if (Given(option))
                {
                    throw new NotSupportedException("This stand-in for Excel does not take that option");
                }
            }
        }

        //===========================================================================
        // A style like baseStyle (or the default) with the number format szFormat,
        // made once for each base style and format
        //===========================================================================
        internal static ICellStyle StyleWithFormat(IWorkbook book, ICellStyle baseStyle, string szFormat, Dictionary<string, ICellStyle> styles)
        {
            string szKey = (baseStyle == null ? -1 : baseStyle.Index) + "|" + szFormat;
            ICellStyle style;
            if (!styles.TryGetValue(szKey, out style))
            {
                style = book.CreateCellStyle();
                if (baseStyle != null)
                {
                    style.CloneStyleFrom(baseStyle);
                }
                style.DataFormat = book.CreateDataFormat().GetFormat(szFormat);
                styles[szKey] = style;
            }
            return style;
        }

        // Copies values and number formats (nothing else) into a workbook of the other kind
        private static IWorkbook Copy(IWorkbook source, IWorkbook target)
        {
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            for (int iSheet = 0; iSheet < source.NumberOfSheets; iSheet++)
            {
                ISheet from = source.GetSheetAt(iSheet);
                ISheet to = target.CreateSheet(from.SheetName);
                for (int iRow = from.FirstRowNum; iRow <= from.LastRowNum; iRow++)
                {
                    IRow fromRow = from.GetRow(iRow);
                    if (fromRow == null)
                    {
                        continue;
                    }
                    IRow toRow = to.CreateRow(iRow);
                    foreach (ICell fromCell in fromRow.Cells)
                    {
                        ICell toCell = toRow.CreateCell(fromCell.ColumnIndex);
                        // Formula cells lose their content here: only numeric, string and boolean
                        // values are set, so a formula cell arrives blank. An Excel SaveAs keeps
                        // the formulas.
                        if (fromCell.CellType == CellType.Numeric)
                        {
                            toCell.SetCellValue(fromCell.NumericCellValue);
                        }
                        else if (fromCell.CellType == CellType.String)
                        {
                            toCell.SetCellValue(fromCell.StringCellValue);
                        }
                        else if (fromCell.CellType == CellType.Boolean)
                        {
                            toCell.SetCellValue(fromCell.BooleanCellValue);
                        }
                        if (fromCell.CellStyle.DataFormat != 0)
                        {
                            toCell.CellStyle = StyleWithFormat(target, null, fromCell.CellStyle.GetDataFormatString(), styles);
                        }
                    }
                }
            }
            source.Close();
            return target;
        }
    }
}
