// Stands in for Microsoft.Office.Interop.Excel.Range (Excel object model) with an in-memory implementation:
// one or more rectangular blocks of a sheet's cells, their values, addresses and positions (every column 48 pt wide, every row 15 pt high).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for an Excel range.</summary>
    public interface Range : IEnumerable
    {
        Application Application { get; }
        Worksheet Worksheet { get; }
        dynamic Parent { get; }
        int Row { get; }
        int Column { get; }
        int Count { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range Cells { get; }
        Range EntireRow { get; }
        Range EntireColumn { get; }
        string Address { get; }
        Areas Areas { get; }
        IndexedRange Resize { get; }
        IndexedRange Offset { get; }
        dynamic this[object RowIndex, object ColumnIndex = null] { get; }
        dynamic Value2 { get; set; }
        dynamic Value { get; set; }
        dynamic Formula { get; set; }
        dynamic Text { get; }
        dynamic NumberFormat { get; set; }
        dynamic Left { get; }
        dynamic Top { get; }
        dynamic Width { get; }
        dynamic Height { get; }
        Borders Borders { get; }
        PivotTable PivotTable { get; }
        Interior Interior { get; }
        dynamic Select();
        dynamic Copy(object Destination = null);
        dynamic CopyPicture(XlPictureAppearance Appearance = XlPictureAppearance.xlScreen, XlCopyPictureFormat Format = XlCopyPictureFormat.xlPicture);
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null, object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null);
        string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null);
        string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null);
    }

    /// <summary>The in-memory range.</summary>
    public class RangeClass : Range
    {
        public const double ColumnWidthPoints = 48;
        public const double RowHeightPoints = 15;

        private enum CountMode { Cells, Rows, Columns }

        private readonly CountMode mode;
        private Borders borders;
        private Interior interior;

        public RangeClass(WorksheetClass sheet, List<CellBlock> blocks)
            : this(sheet, blocks, CountMode.Cells)
        {
        }

        private RangeClass(WorksheetClass sheet, List<CellBlock> blocks, CountMode mode)
        {
            Sheet = sheet;
            Blocks = blocks;
            this.mode = mode;
            // Resize with zero or fewer rows or columns gives a block that ends before it starts
            // instead of throwing, where Excel raises an error.
            Resize = new IndexedRange((rows, columns) =>
            {
                var b = Blocks[0];
                int r = IsGiven(rows) ? Convert.ToInt32(rows) : b.Rows;
                int c = IsGiven(columns) ? Convert.ToInt32(columns) : b.Columns;
                return Block(b.Row1, b.Column1, b.Row1 + r - 1, b.Column1 + c - 1);
            });
            Offset = new IndexedRange((rows, columns) =>
            {
                int r = IsGiven(rows) ? Convert.ToInt32(rows) : 0;
                int c = IsGiven(columns) ? Convert.ToInt32(columns) : 0;
                var moved = Blocks.ConvertAll(b => new CellBlock(b.Row1 + r, b.Column1 + c, b.Row2 + r, b.Column2 + c));
                // Only a move above row 1 or left of column 1 throws here; Excel also throws when
                // the offset passes the last row or column.
                if (moved.Exists(b => b.Row1 < 1 || b.Column1 < 1)) throw new COMException("Exception from HRESULT: 0x800A03EC");
                return new RangeClass(Sheet, moved);
            });
        }

        public WorksheetClass Sheet { get; private set; }
        public List<CellBlock> Blocks { get; private set; }

        public Application Application => Sheet.Workbook.App;
        public Worksheet Worksheet => Sheet;
        public dynamic Parent => Sheet;
        public int Row => Blocks[0].Row1;
        public int Column => Blocks[0].Column1;

        public int Count
        {
            get
            {
                long count = 0;
                foreach (var b in Blocks)
                {
                    // Rows and Columns counts add up every block, unlike Excel, where Rows.Count
                    // and Columns.Count of a multi-area range count only its first area.
                    count += mode == CountMode.Rows ? b.Rows : mode == CountMode.Columns ? b.Columns : (long)b.Rows * b.Columns;
                }
                if (count > int.MaxValue) throw new OverflowException("Arithmetic operation resulted in an overflow.");
                return (int)count;
            }
        }

        public Range Rows => new RangeClass(Sheet, Blocks, CountMode.Rows);
        public Range Columns => new RangeClass(Sheet, Blocks, CountMode.Columns);
        public Range Cells => new RangeClass(Sheet, Blocks, CountMode.Cells);
        public Range EntireRow => new RangeClass(Sheet, Blocks.ConvertAll(b => new CellBlock(b.Row1, 1, b.Row2, ExcelReference.MaxColumns)));
        public Range EntireColumn => new RangeClass(Sheet, Blocks.ConvertAll(b => new CellBlock(1, b.Column1, ExcelReference.MaxRows, b.Column2)));

        /// <summary>The absolute A1 address ("$A$1:$B$2"; whole rows "$1:$2", whole columns "$A:$B").</summary>
        public string Address => get_Address();

        public Areas Areas => new AreasClass(Blocks.ConvertAll(b => (Range)new RangeClass(Sheet, new List<CellBlock> { b })));
        public IndexedRange Resize { get; private set; }
        public IndexedRange Offset { get; private set; }

        /// <summary>range[row, column] relative to the top-left cell; range[i] is the i-th cell (i-th row or column of Rows/Columns).</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                var b = Blocks[0];
                int i = Convert.ToInt32(RowIndex);
                if (IsGiven(ColumnIndex))
                {
                    int r = b.Row1 + i - 1;
                    int c = b.Column1 + Convert.ToInt32(ColumnIndex) - 1;
                    return Block(r, c, r, c);
                }
                switch (mode)
                {
                    case CountMode.Rows:
                        return Block(b.Row1 + i - 1, b.Column1, b.Row1 + i - 1, b.Column2);
                    case CountMode.Columns:
                        return Block(b.Row1, b.Column1 + i - 1, b.Row2, b.Column1 + i - 1);
                    default:
                        int row = b.Row1 + (i - 1) / b.Columns;
                        int column = b.Column1 + (i - 1) % b.Columns;
                        return Block(row, column, row, column);
                }
            }
        }

        /// <summary>One cell: its value (null when empty). A block: a 1-based object[,] of the first area's values.</summary>
        public dynamic Value2
        {
            get { return ReadValues((r, c) => Sheet.GetValue(r, c)); }
            set { WriteValues(value, false); }
        }

        public dynamic Value
        {
            // Value is Value2 here, unlike Excel, where Value turns date cells into DateTime and
            // currency cells into decimal.
            get { return Value2; }
            set { Value2 = value; }
        }

        /// <summary>Formulas are kept as text and not evaluated; reading gives the formula, or the value where there is none.</summary>
        public dynamic Formula
        {
            get { return ReadValues((r, c) => Sheet.GetFormula(r, c)); }
            set { WriteValues(value, true); }
        }

        /// <summary>
        /// Text ignores the number format and reads only the first cell, unlike Excel, which shows
        /// the formatted value and gives null when a multi-cell range's cells differ.
        /// </summary>
        public dynamic Text => Convert.ToString(Sheet.GetValue(Row, Column), CultureInfo.CurrentCulture) ?? string.Empty;

        /// <summary>The number format of the first cell ("General" until one is set).</summary>
        public dynamic NumberFormat
        {
            get
            {
                Sheet.numberFormats.TryGetValue(WorksheetClass.Key(Row, Column), out string format);
                // A range whose cells have different formats still reports the first cell's, where
                // Excel gives null.
                return format ?? "General";
            }
            set
            {
                foreach (var b in Blocks)
                {
                    // Blocks over ten million cells throw OutOfMemoryException here, where Excel
                    // can format whole columns.
                    if ((long)b.Rows * b.Columns > 10000000) throw new OutOfMemoryException("Range too large for the stand-in.");
                    for (int r = b.Row1; r <= b.Row2; r++)
                    {
                        for (int c = b.Column1; c <= b.Column2; c++)
                        {
                            Sheet.numberFormats[WorksheetClass.Key(r, c)] = Convert.ToString(value, CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
        }

        public dynamic Left => (Blocks[0].Column1 - 1) * ColumnWidthPoints;
        public dynamic Top => (Blocks[0].Row1 - 1) * RowHeightPoints;
        public dynamic Width => Blocks[0].Columns * ColumnWidthPoints;
        public dynamic Height => Blocks[0].Rows * RowHeightPoints;

        /// <summary>The stand-in has no pivot tables: as Excel does for a cell outside one, this throws.</summary>
        public PivotTable PivotTable
        {
            get { throw new COMException("Unable to get the PivotTable property of the Range class"); }
        }

        public Borders Borders => borders ?? (borders = new BordersClass());
        public Interior Interior => interior ?? (interior = new InteriorClass());

        /// <summary>Activates the range's sheet and makes the range the selection.</summary>
        public dynamic Select()
        {
            // The sheet is activated first, so selecting a range on an inactive sheet succeeds
            // here, where Excel throws.
            Sheet.Workbook.SetActiveSheet(Sheet);
            Sheet.Workbook.App.ActiveWorkbook = Sheet.Workbook;
            Sheet.Workbook.App.Selection = this;
            return true;
        }

        /// <summary>Copies the range to the destination range's top-left cell, or onto the clipboard when there is none.</summary>
        public dynamic Copy(object Destination = null)
        {
            if (Destination is RangeClass target)
            {
                var b = Blocks[0];
                var t = target.Blocks[0];
                for (int r = 0; r < b.Rows; r++)
                {
                    for (int c = 0; c < b.Columns; c++)
                    {
                        string formula = Sheet.GetFormula(b.Row1 + r, b.Column1 + c);
                        bool isFormula = formula.StartsWith("=");
                        // Only the first area's values and formulas are copied, with formulas
                        // unchanged, unlike Excel, which also copies formats and shifts relative
                        // references to the destination.
                        target.Sheet.SetValue(t.Row1 + r, t.Column1 + c, isFormula ? formula : Sheet.GetValue(b.Row1 + r, b.Column1 + c), isFormula);
                    }
                }
                return true;
            }
            Sheet.Workbook.App.Clipboard = this;
            return true;
        }

        /// <summary>Puts a picture of the range on the clipboard (the stand-in keeps the range itself).</summary>
        public dynamic CopyPicture(XlPictureAppearance Appearance = XlPictureAppearance.xlScreen, XlCopyPictureFormat Format = XlCopyPictureFormat.xlPicture)
        {
            Sheet.Workbook.App.Clipboard = this;
            return true;
        }

        /// <summary>The stand-in cannot render a PDF: the export does nothing.</summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null, object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
        {
        }

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            // Only RowAbsolute is read, as one flag for the whole address; ColumnAbsolute,
            // ReferenceStyle and RelativeTo are ignored, unlike Excel, which honours them, R1C1
            // style included.
            bool absolute = !(RowAbsolute is bool ra && !ra);
            string cells = string.Join(",", Blocks.ConvertAll(b => ExcelReference.Address(b, absolute)));
            if (External is bool external && external)
            {
                // The sheet name is never quoted here, where Excel writes '[Book1]My Sheet'! for
                // names that need quotes.
                return "[" + Sheet.Workbook.Name + "]" + Sheet.Name + "!" + cells;
            }
            return cells;
        }

        public string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            return get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
        }

        /// <summary>The reference a name or series formula uses: Sheet1!$A$1:$B$2 ('My Sheet'!$A$1 where Excel quotes).</summary>
        public string ExternalReference()
        {
            return ExcelReference.SheetPrefix(Sheet.Name) + string.Join(",", Blocks.ConvertAll(b => ExcelReference.Address(b)));
        }

        /// <summary>The cells one by one (or the rows/columns of Rows/Columns).</summary>
        public IEnumerator GetEnumerator()
        {
            foreach (var b in Blocks)
            {
                if (mode == CountMode.Rows)
                {
                    for (int r = b.Row1; r <= b.Row2; r++) yield return Block(r, b.Column1, r, b.Column2);
                }
                else if (mode == CountMode.Columns)
                {
                    for (int c = b.Column1; c <= b.Column2; c++) yield return Block(b.Row1, c, b.Row2, c);
                }
                else
                {
                    for (int r = b.Row1; r <= b.Row2; r++)
                    {
                        for (int c = b.Column1; c <= b.Column2; c++) yield return Block(r, c, r, c);
                    }
                }
            }
        }

        private RangeClass Block(int row1, int column1, int row2, int column2)
        {
            if (row1 < 1 || column1 < 1) throw new COMException("Exception from HRESULT: 0x800A03EC");
            return new RangeClass(Sheet, new List<CellBlock> { new CellBlock(row1, column1, row2, column2) });
        }

        private object ReadValues(Func<int, int, object> read)
        {
            var b = Blocks[0];
            if (b.Rows == 1 && b.Columns == 1)
            {
                return read(b.Row1, b.Column1);
            }
            if ((long)b.Rows * b.Columns > 10000000) throw new OutOfMemoryException("Range too large for the stand-in.");
            var array = ExcelReference.NewArray(b.Rows, b.Columns);
            for (int r = 0; r < b.Rows; r++)
            {
                for (int c = 0; c < b.Columns; c++)
                {
                    array[r + 1, c + 1] = read(b.Row1 + r, b.Column1 + c);
                }
            }
            return array;
        }

        private void WriteValues(object value, bool asFormula)
        {
            foreach (var b in Blocks)
            {
                if (value is Array array && array.Rank == 2)
                {
                    int r0 = array.GetLowerBound(0), c0 = array.GetLowerBound(1);
                    // Cells beyond the array's size are left as they were, unlike Excel, which
                    // fills them with #N/A.
                    for (int r = 0; r < b.Rows && r < array.GetLength(0); r++)
                    {
                        for (int c = 0; c < b.Columns && c < array.GetLength(1); c++)
                        {
                            Sheet.SetValue(b.Row1 + r, b.Column1 + c, array.GetValue(r0 + r, c0 + c), asFormula);
                        }
                    }
                }
                else if (value is Array row && row.Rank == 1)
                {
                    for (int c = 0; c < b.Columns && c < row.Length; c++)
                    {
                        for (int r = 0; r < b.Rows; r++)
                        {
                            Sheet.SetValue(b.Row1 + r, b.Column1 + c, row.GetValue(row.GetLowerBound(0) + c), asFormula);
                        }
                    }
                }
                else
                {
                    if ((long)b.Rows * b.Columns > 10000000) throw new OutOfMemoryException("Range too large for the stand-in.");
                    for (int r = b.Row1; r <= b.Row2; r++)
                    {
                        for (int c = b.Column1; c <= b.Column2; c++)
                        {
                            Sheet.SetValue(r, c, value, asFormula);
                        }
                    }
                }
            }
        }

        private static bool IsGiven(object argument)
        {
            return argument != null && argument != Type.Missing;
        }
    }
}
