// Stands in for Microsoft.Office.Interop.Excel.DataLabel (Excel object model): the data label of one chart point.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a point's data label.</summary>
    public interface DataLabel
    {
        dynamic Position { get; set; }
        bool ShowValue { get; set; }
        bool ShowCategoryName { get; set; }
        bool ShowSeriesName { get; set; }
        dynamic NumberFormat { get; set; }
        string Text { get; set; }
        double Left { get; set; }
        double Top { get; set; }
        ChartFormat Format { get; }
    }

    /// <summary>The in-memory data label.</summary>
    public class DataLabelClass : DataLabel
    {
        public dynamic Position { get; set; } = XlDataLabelPosition.xlLabelPositionRight;
        public bool ShowValue { get; set; } = true;
        public bool ShowCategoryName { get; set; }
        public bool ShowSeriesName { get; set; }
        public dynamic NumberFormat { get; set; } = "General";
        public string Text { get; set; } = string.Empty;
        public double Left { get; set; }
        public double Top { get; set; }
        public ChartFormat Format { get; } = new ChartFormatClass();
    }
}
