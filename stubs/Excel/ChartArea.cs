// Stands in for Microsoft.Office.Interop.Excel.ChartArea (Excel object model): the whole area of a chart.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a chart area.</summary>
    public interface ChartArea
    {
        double Left { get; set; }
        double Top { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        ChartFormat Format { get; }
        dynamic Copy();
    }

    /// <summary>The in-memory chart area: the size of its chart object.</summary>
    public class ChartAreaClass : ChartArea
    {
        private readonly ChartObjectClass chartObject;

        public ChartAreaClass(ChartObjectClass chartObject)
        {
            this.chartObject = chartObject;
        }

        public double Left { get; set; }
        public double Top { get; set; }

        public double Width
        {
            get { return chartObject.Width; }
            set { chartObject.Width = value; }
        }

        public double Height
        {
            get { return chartObject.Height; }
            set { chartObject.Height = value; }
        }

        public ChartFormat Format { get; } = new ChartFormatClass();

        /// <summary>Puts the chart on the clipboard (to be pasted linked).</summary>
        public dynamic Copy()
        {
            chartObject.Sheet.Workbook.App.Clipboard = chartObject.Chart;
            return true;
        }
    }
}
