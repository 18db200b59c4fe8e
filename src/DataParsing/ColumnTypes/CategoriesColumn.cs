using Microsoft.Office.Interop.Excel;

namespace RalteTra.DataParsing.ColumnTypes
{
    /// <summary>
    /// A column (or row) of category labels of the chart data, or one of its outer class levels.
    /// </summary>
    public class CategoriesColumn
    {
        public string header;
        public Range range;

        public CategoriesColumn(string header, Range range)
        {
            this.header = header;
            this.range = range;
        }

        public void ReleaseObjects()
        {
            Helpers.Helpers.ReleaseComObject(range);
        }
    }
}
