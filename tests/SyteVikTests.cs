/*
 * Turns a small delimited survey file into a workbook with SyteVik.Excel.ReFormatCSV and reads it
 * back with NPOI, for both the .xls and .xlsx kinds. MakeWorkbook writes the text in the current
 * culture, so its date, time and number fields are written as the culture writes them. The second
 * test then runs ExcelDateFormatConversion on that workbook and checks the number format of each
 * column. Each test works in a fresh temporary folder that is removed after it.
 */
using System;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NUnit.Framework;

namespace Tests
{
    //==============================================================================
    // SyteVik.Excel over the Excel stand-in: delimited text to .xlsx/.xls, and
    // date/time number formats on the columns named in row 1
    //==============================================================================
    [TestFixture]
    public class SyteVikTests
    {
        /// <summary>
        /// One fixed moment supplies both the date field and the time field of the data row.
        /// </summary>
        private static readonly DateTime dtWhen = new DateTime(2024, 3, 5, 14, 30, 15);
        private string mszFolder;

        [SetUp]
        public void MakeFolder()
        {
            // A GUID in the name keeps the folders of different cases and runs apart.
            mszFolder = Path.Combine(Path.GetTempPath(), "SyteVikTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mszFolder);
        }

        [TearDown]
        public void RemoveFolder()
        {
            // Deleted recursively, together with the text file and the workbook.
            Directory.Delete(mszFolder, true);
        }

        [TestCase(false, ".xlsx")]
        [TestCase(true, ".xls")]
        public void ReFormatCSVWritesWorkbookBesideFile(bool bIsExcel97_2003, string szExtension)
        {
            string szWorkbook = MakeWorkbook(bIsExcel97_2003, szExtension);

            IWorkbook book = Read(szWorkbook);
            Assert.AreEqual(bIsExcel97_2003, book is HSSFWorkbook);
            IRow header = book.GetSheetAt(0).GetRow(0);
            IRow data = book.GetSheetAt(0).GetRow(1);
            Assert.AreEqual("Name", header.GetCell(0).StringCellValue);
            Assert.AreEqual("V", header.GetCell(1).StringCellValue);
            // The blank third header leaves no cell at all, while the data cell below it keeps the
            // text "x".
            Assert.IsNull(header.GetCell(2));
            Assert.AreEqual("D", header.GetCell(3).StringCellValue);
            Assert.AreEqual("Level", header.GetCell(4).StringCellValue);
            Assert.AreEqual("Point A", data.GetCell(0).StringCellValue);
            Assert.AreEqual(CellType.Numeric, data.GetCell(1).CellType);
            // The date field becomes a numeric cell holding the date at midnight.
            Assert.AreEqual(dtWhen.Date, DateUtil.GetJavaDate(data.GetCell(1).NumericCellValue));
            Assert.AreEqual("x", data.GetCell(2).StringCellValue);
            Assert.AreEqual(CellType.Numeric, data.GetCell(3).CellType);
            // Times become fractions of a day: 14:30:15 is 52215 s of 86400, about 0.60434.
            Assert.AreEqual(dtWhen.TimeOfDay.TotalDays, data.GetCell(3).NumericCellValue, 1e-9);
            Assert.AreEqual(CellType.Numeric, data.GetCell(4).CellType);
            Assert.AreEqual(12.5, data.GetCell(4).NumericCellValue);
        }

        [TestCase(false, ".xlsx")]
        [TestCase(true, ".xls")]
        public void ExcelDateFormatConversionFormatsNamedColumns(bool bIsExcel97_2003, string szExtension)
        {
            string szWorkbook = MakeWorkbook(bIsExcel97_2003, szExtension);

            // "V" gets the date format and "D" the time format; "W" names no column.
            SyteVik.Excel.ExcelDateFormatConversion(szWorkbook, new string[] { "V", "W" }, new string[] { "D" });

            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            IRow data = Read(szWorkbook).GetSheetAt(0).GetRow(1);
            // Columns named in neither list keep the General format.
            Assert.AreEqual("General", data.GetCell(0).CellStyle.GetDataFormatString());
            Assert.AreEqual(format.ShortDatePattern, data.GetCell(1).CellStyle.GetDataFormatString());
            Assert.AreEqual("General", data.GetCell(2).CellStyle.GetDataFormatString());
            Assert.AreEqual(format.LongTimePattern, data.GetCell(3).CellStyle.GetDataFormatString());
            Assert.AreEqual("General", data.GetCell(4).CellStyle.GetDataFormatString());
        }

        //===========================================================================
        // Writes Survey.csv split by the culture's list separator, as the callers
        // do (the third header is blank), and turns it into a workbook beside it
        //===========================================================================
        private string MakeWorkbook(bool bIsExcel97_2003, string szExtension)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            string szSeparator = culture.TextInfo.ListSeparator;
            string szCsv = Path.Combine(mszFolder, "Survey.csv");
            File.WriteAllLines(szCsv, new string[]
            {
                string.Join(szSeparator, "Name", "V", "", "D", "Level"),
                string.Join(szSeparator, "Point A", dtWhen.ToString("d", culture), "x", dtWhen.ToString("T", culture), 12.5.ToString(culture))
            });

            // The workbook is written beside the text file with the same base name, and
            // bIsExcel97_2003 chooses the extension.
            SyteVik.Excel.ReFormatCSV(szCsv, bIsExcel97_2003);

            string szWorkbook = Path.Combine(mszFolder, "Survey" + szExtension);
            Assert.IsTrue(File.Exists(szWorkbook), szWorkbook);
            return szWorkbook;
        }

        private static IWorkbook Read(string szFileName)
        {
            // The using block closes the file once the workbook has been created from it.
            using (FileStream stream = File.OpenRead(szFileName))
            {
                return WorkbookFactory.Create(stream);
            }
        }
    }
}
