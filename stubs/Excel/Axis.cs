// Stands in for Microsoft.Office.Interop.Excel.Axis (Excel object model): a chart axis.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a chart axis.</summary>
    public interface Axis
    {
        XlAxisType Type { get; }
        XlTickLabelPosition TickLabelPosition { get; set; }
        TickLabels TickLabels { get; }
        XlCategoryType CategoryType { get; set; }
        bool HasMajorGridlines { get; set; }
        Gridlines MajorGridlines { get; }
        XlTickMark MajorTickMark { get; set; }
        bool HasDisplayUnitLabel { get; set; }
        bool ReversePlotOrder { get; set; }
        double MinorUnit { get; set; }
        double MajorUnit { get; set; }
        double MinimumScale { get; set; }
        double MaximumScale { get; set; }
        double Left { get; }
        double Top { get; }
        double Width { get; }
        double Height { get; }
        ChartFormat Format { get; }
    }

    /// <summary>The in-memory axis: along the bottom (category) or the left (value) of the plot area.</summary>
    public class AxisClass : Axis
    {
        private readonly ChartClass chart;
        private Gridlines majorGridlines;

        public AxisClass(XlAxisType type, ChartClass chart)
        {
            Type = type;
            this.chart = chart;
            TickLabelPosition = XlTickLabelPosition.xlTickLabelPositionNextToAxis;
            CategoryType = XlCategoryType.xlAutomaticScale;
            MajorTickMark = XlTickMark.xlTickMarkOutside;
            MajorUnit = 1;
            MinorUnit = 0.2;
        }

        public XlAxisType Type { get; private set; }
        public XlTickLabelPosition TickLabelPosition { get; set; }
        public TickLabels TickLabels { get; } = new TickLabelsClass();
        public XlCategoryType CategoryType { get; set; }
        public bool HasMajorGridlines { get; set; }

        public Gridlines MajorGridlines
        {
            get
            {
                HasMajorGridlines = true;
                return majorGridlines ?? (majorGridlines = new GridlinesClass(this));
            }
        }

        public XlTickMark MajorTickMark { get; set; }
        public bool HasDisplayUnitLabel { get; set; }
        public bool ReversePlotOrder { get; set; }
        public double MinorUnit { get; set; }
        public double MajorUnit { get; set; }
        public double MinimumScale { get; set; }
        /// <summary>
        /// Maximum scale starts at a fixed 1 here, whereas Excel derives it from the plotted data.
        /// </summary>
        public double MaximumScale { get; set; } = 1;

        /// <summary>
        /// Placement and size come from the plot area with a fixed 20-point value-axis width and
        /// 15-point category-axis height, unlike Excel, which measures an axis from its laid-out
        /// labels.
        /// </summary>
        public double Left => Type == XlAxisType.xlValue ? chart.PlotArea.Left - Width : chart.PlotArea.Left;
        public double Top => Type == XlAxisType.xlValue ? chart.PlotArea.Top : chart.PlotArea.Top + chart.PlotArea.Height;
        public double Width => Type == XlAxisType.xlValue ? (TickLabelPosition == XlTickLabelPosition.xlTickLabelPositionNone ? 0 : 20) : chart.PlotArea.Width;
        public double Height => Type == XlAxisType.xlValue ? chart.PlotArea.Height : (TickLabelPosition == XlTickLabelPosition.xlTickLabelPositionNone ? 0 : 15);
        public ChartFormat Format { get; } = new ChartFormatClass();
    }
}
