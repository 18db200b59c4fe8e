// Stands in for Microsoft.Office.Interop.Excel.DataLabels (Excel object model): the data labels of a chart series.
using System;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a series' data labels.</summary>
    public interface DataLabels
    {
        int Count { get; }
        DataLabel Item(object Index);
        dynamic Position { get; set; }
        bool ShowValue { get; set; }
        bool ShowCategoryName { get; set; }
        bool ShowSeriesName { get; set; }
        dynamic NumberFormat { get; set; }
        ChartFormat Format { get; }
    }

    /// <summary>The in-memory data labels: settings for the whole series; Item gives the point's label.</summary>
    public class DataLabelsClass : DataLabels
    {
        private readonly SeriesClass series;

        public DataLabelsClass(SeriesClass series)
        {
            this.series = series;
        }

        public int Count => series.PointCount;

        public DataLabel Item(object Index)
        {
            return ((Point)series.Points(Convert.ToInt32(Index))).DataLabel;
        }

        public dynamic Position { get; set; } = XlDataLabelPosition.xlLabelPositionRight;
        public bool ShowValue { get; set; } = true;
        public bool ShowCategoryName { get; set; }
        public bool ShowSeriesName { get; set; }
        public dynamic NumberFormat { get; set; } = "General";
        public ChartFormat Format { get; } = new ChartFormatClass();
    }
}
