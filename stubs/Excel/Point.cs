// Stands in for Microsoft.Office.Interop.Excel.Point (Excel object model): one point of a chart series.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a series point.</summary>
    public interface Point
    {
        double Left { get; }
        double Top { get; }
        ChartFormat Format { get; }
        XlMarkerStyle MarkerStyle { get; set; }
        int MarkerSize { get; set; }
        int MarkerForegroundColor { get; set; }
        int MarkerBackgroundColor { get; set; }
        bool HasDataLabel { get; set; }
        DataLabel DataLabel { get; }
    }

    /// <summary>The in-memory point: spread evenly across the plot area, in its vertical middle (values are not scaled).</summary>
    public class PointClass : Point
    {
        private readonly SeriesClass series;
        private readonly int index;
        private DataLabel dataLabel;

        public PointClass(SeriesClass series, int index)
        {
            this.series = series;
            this.index = index;
            MarkerStyle = series.MarkerStyle;
            MarkerSize = series.MarkerSize;
        }

        public double Left
        {
            get
            {
                var plot = series.Chart.PlotArea;
                int count = System.Math.Max(series.PointCount, index);
                return plot.Left + (index - 0.5) * plot.InsideWidth / count;
            }
        }

        /// <summary>
        /// Top is the plot area's vertical middle whatever the point's value, unlike Excel, where
        /// it follows the value's position on the value axis.
        /// </summary>
        public double Top => series.Chart.PlotArea.Top + series.Chart.PlotArea.InsideHeight / 2;

        public ChartFormat Format { get; } = new ChartFormatClass();
        public XlMarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; }
        public int MarkerForegroundColor { get; set; }
        public int MarkerBackgroundColor { get; set; }
        public bool HasDataLabel { get; set; }

        public DataLabel DataLabel
        {
            get
            {
                HasDataLabel = true;
                return dataLabel ?? (dataLabel = new DataLabelClass());
            }
        }
    }
}
