// Stand-in for Excel's COM automation (Microsoft.Office.Interop.Excel), doing the work over NPOI.
// Sheets, worksheets and ranges with only the members 002_SyteVik calls: the used range, its
// columns and cells, a cell's value and setting the number format of whole columns.
using System;
using System.Collections.Generic;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    //==============================================================================
    // The sheets of a workbook, 1-based as in Excel
    //==============================================================================
    public class Sheets
    {
        private readonly IWorkbook mBook;

        internal Sheets(IWorkbook book)
        {
            mBook = book;
        }

        // A Worksheet
        public object this[object Index]
        {
            get { return new Worksheet(mBook.GetSheetAt(Convert.ToInt32(Index) - 1)); }
        }
    }

    public class Worksheet
    {
        private readonly ISheet mSheet;

        internal Worksheet(ISheet sheet)
        {
            mSheet = sheet;
        }

        //===========================================================================
        // From the first to the last used row and column; A1 on an empty sheet
        //===========================================================================
        public Range UsedRange
        {
            get
            {
                int iFirstColumn = int.MaxValue;
                int iLastColumn = -1;
                for (int iRow = mSheet.FirstRowNum; iRow <= mSheet.LastRowNum; iRow++)
                {
                    IRow row = mSheet.GetRow(iRow);
                    if (row != null && row.LastCellNum > 0)
                    {
                        iFirstColumn = Math.Min(iFirstColumn, row.FirstCellNum);
                        iLastColumn = Math.Max(iLastColumn, row.LastCellNum - 1);
                    }
                }
                if (iLastColumn < 0)
                {
                    return new Range(mSheet, 0, 0, 0, 0, false);
                }
                return new Range(mSheet, mSheet.FirstRowNum, iFirstColumn, mSheet.LastRowNum, iLastColumn, false);
            }
        }
    }

    //==============================================================================
    // A rectangle of cells (0-based, last row and column included). A Columns
    // range counts columns; any other counts cells.
    //==============================================================================
    public class Range
    {
        private readonly ISheet mSheet;
        private readonly int miFirstRow;
        private readonly int miFirstColumn;
        private readonly int miLastRow;
        private readonly int miLastColumn;
        private readonly bool mbColumns;

        internal Range(ISheet sheet, int iFirstRow, int iFirstColumn, int iLastRow, int iLastColumn, bool bColumns)
        {
            mSheet = sheet;
            miFirstRow = iFirstRow;
            miFirstColumn = iFirstColumn;
            miLastRow = iLastRow;
            miLastColumn = iLastColumn;
            mbColumns = bColumns;
        }

        public Range Columns
        {
            get { return new Range(mSheet, miFirstRow, miFirstColumn, miLastRow, miLastColumn, true); }
        }

        public Range Cells
        {
            get { return new Range(mSheet, miFirstRow, miFirstColumn, miLastRow, miLastColumn, false); }
        }

        public int Count
        {
            get
            {
                int iColumns = miLastColumn - miFirstColumn + 1;
                return mbColumns ? iColumns : (miLastRow - miFirstRow + 1) * iColumns;
            }
        }

        // The cell (a Range) at 1-based row and column, counted from this range's top left
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int iRow = miFirstRow + Convert.ToInt32(RowIndex) - 1;
                int iColumn = miFirstColumn + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(mSheet, iRow, iColumn, iRow, iColumn, false);
            }
        }

        // The value of a single cell: double (dates too), string, bool, or null when blank
        public object Value2
        {
            get
            {
                if (miFirstRow != miLastRow || miFirstColumn != miLastColumn)
                {
                    throw new NotSupportedException("Value2 is read from one cell only");
                }
                IRow row = mSheet.GetRow(miFirstRow);
                ICell cell = row == null ? null : row.GetCell(miFirstColumn);
                if (cell == null)
                {
                    return null;
                }
                CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                if (type == CellType.Numeric)
                {
                    return cell.NumericCellValue;
                }
                if (type == CellType.String)
                {
                    return cell.StringCellValue;
                }
                if (type == CellType.Boolean)
                {
                    return cell.BooleanCellValue;
                }
                return null;
            }
        }

        public Range EntireColumn
        {
            get { return new Range(mSheet, 0, miFirstColumn, mSheet.Workbook.SpreadsheetVersion.LastRowIndex, miLastColumn, false); }
        }

        //===========================================================================
        // Gives every cell of the range in the sheet's used rows the number format
        // (any format string NPOI takes), keeping the rest of each cell's style
        //===========================================================================
        public object NumberFormat
        {
            set
            {
                string szFormat = Convert.ToString(value);
                Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
                int iLastRow = Math.Min(miLastRow, mSheet.LastRowNum);
                for (int iRow = Math.Max(miFirstRow, mSheet.FirstRowNum); iRow <= iLastRow; iRow++)
                {
                    IRow row = mSheet.GetRow(iRow);
                    if (row == null)
                    {
                        continue;
                    }
                    for (int iColumn = miFirstColumn; iColumn <= miLastColumn; iColumn++)
                    {
                        ICell cell = row.GetCell(iColumn) ?? row.CreateCell(iColumn);
                        cell.CellStyle = Workbook.StyleWithFormat(mSheet.Workbook, cell.CellStyle, szFormat, styles);
                    }
                }
            }
        }
    }
}
