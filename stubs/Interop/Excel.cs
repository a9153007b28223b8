// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel), as Excel is not here: the
// members the plug-in calls, reading and writing real .xlsx files through ClosedXML.
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { }
    }

    public class Workbooks
    {
        public Workbook Open(string fileName, object updateLinks = null, object readOnly = null)
        {
            return new Workbook(new XLWorkbook(fileName.Replace('\\', Path.DirectorySeparatorChar)));
        }

        public Workbook Add(object template = null)
        {
            var book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
            return new Workbook(book);
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook _book;
        public Workbook(XLWorkbook book) { _book = book; Worksheets = new Sheets(book); }
        public Sheets Worksheets { get; }
        public void SaveAs(object fileName, params object[] options) => _book.SaveAs(((string)fileName).Replace('\\', Path.DirectorySeparatorChar));
        public void Close(object saveChanges = null, object fileName = null, object routeWorkbook = null) => _book.Dispose();
    }

    public class Sheets
    {
        private readonly XLWorkbook _book;
        public Sheets(XLWorkbook book) { _book = book; }
        public int Count => _book.Worksheets.Count;
        /// <summary>1-based, as in Excel.</summary>
        public Worksheet this[int index] => new Worksheet(_book.Worksheet(index));
    }

    public class Worksheet
    {
        private readonly IXLWorksheet _sheet;
        public Worksheet(IXLWorksheet sheet) { _sheet = sheet; }
        public string Name { get { return _sheet.Name; } set { _sheet.Name = value; } }
        public Range Cells => new Range(_sheet, null);
        public Range Columns => new Range(_sheet, null);

        /// <summary>From A1 to the last used row and column.</summary>
        public Range UsedRange
        {
            get
            {
                var last = _sheet.LastCellUsed();
                return new Range(_sheet, null, last == null ? 0 : _sheet.LastRowUsed().RowNumber(), last == null ? 0 : _sheet.LastColumnUsed().ColumnNumber());
            }
        }
    }

    /// <summary>A block of cells: the whole sheet, a used range (its row and column counts) or one cell.</summary>
    public class Range
    {
        private readonly IXLWorksheet _sheet;
        private readonly IXLCell _cell;
        public Range(IXLWorksheet sheet, IXLCell cell, int rows = 0, int columns = 0)
        {
            _sheet = sheet;
            _cell = cell;
            Count = rows;
            ColumnCount = columns;
        }

        public int Count { get; }
        private int ColumnCount { get; }
        public Range Rows => new Range(_sheet, null, Count);
        public Range Columns => new Range(_sheet, null, ColumnCount);

        /// <summary>Late-bound as in Excel: read its value2, or assign a value to the cell.</summary>
        public dynamic this[int row, int column]
        {
            get { return new Range(_sheet, _sheet.Cell(row, column)); }
            set { _sheet.Cell(row, column).Value = value ?? ""; }
        }

        public object value2
        {
            get { return _cell.IsEmpty() ? null : _cell.Value; }
            set { _cell.Value = value; }
        }

        public void AutoFit() => _sheet.Columns().AdjustToContents();
    }
}
