// Stand-in for Microsoft Excel's COM automation (namespace Excel of its interop assembly), which needs Excel
// installed on the host: the members SystemSetting/ImportData calls. Workbooks.Open reads the workbook's cells through the
// NuGet package ExcelDataReader; the cells are read only, so Save writes nothing and Close/Quit let go of nothing.
// These are plain .NET objects, no COM objects: Marshal.ReleaseComObject refuses them.
using System.Collections.Generic;
using System.IO;

namespace Excel
{
    /// <summary>Excel itself (Excel.Application).</summary>
    public class Application
    {
        public bool Visible { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit() { }
    }

    /// <summary>The open workbooks.</summary>
    public class Workbooks
    {
        /// <summary>Opens the workbook file (.xls or .xlsx); the other arguments of Excel's Open are not used.</summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            Workbook book = new Workbook();
            using (FileStream stream = File.Open(Filename, FileMode.Open, FileAccess.Read))
            using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    book.Sheets.Add(new Worksheet(rows));
                } while (reader.NextResult());
            }
            return book;
        }

        public void Close() { }
    }

    /// <summary>A workbook: its sheets, counted from 1.</summary>
    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();

        public void Save() { }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    public class Sheets
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        internal void Add(Worksheet sheet) { sheets.Add(sheet); }

        public object this[object Index] { get { return sheets[(int)Index - 1]; } }
    }

    /// <summary>A sheet; Cells[row, column] (from 1) is the cell there.</summary>
    public class Worksheet
    {
        internal Worksheet(List<object[]> rows) { Cells = new Range(rows, 0, 0); }

        public Range Cells { get; }
    }

    /// <summary>A cell (or, as Cells, the whole sheet); Text is the cell's value as text, empty for an empty cell.</summary>
    public class Range
    {
        private readonly List<object[]> rows;
        private readonly int row, column;

        internal Range(List<object[]> rows, int row, int column)
        {
            this.rows = rows;
            this.row = row;
            this.column = column;
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(rows, row + (int)RowIndex - 1, column + (int)ColumnIndex - 1); }
        }

        public object Text
        {
            get
            {
                object value = row < rows.Count && column < rows[row].Length ? rows[row][column] : null;
                return value == null ? "" : value.ToString();
            }
        }
    }
}
