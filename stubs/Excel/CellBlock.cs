// Part of the Excel stand-in (Microsoft.Office.Interop.Excel): a rectangular block of cells of an in-memory range.
using System;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>One rectangular block of cells (1-based, inclusive).</summary>
    public struct CellBlock
    {
        public int Row1, Column1, Row2, Column2;

        public CellBlock(int row1, int column1, int row2, int column2)
        {
            Row1 = Math.Min(row1, row2);
            Row2 = Math.Max(row1, row2);
            Column1 = Math.Min(column1, column2);
            Column2 = Math.Max(column1, column2);
        }

        public int Rows => Row2 - Row1 + 1;
        public int Columns => Column2 - Column1 + 1;
    }
}
