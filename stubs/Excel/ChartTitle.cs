// Stands in for Microsoft.Office.Interop.Excel.ChartTitle (Excel object model): a chart's title.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a chart title.</summary>
    public interface ChartTitle
    {
        double Left { get; set; }
        double Top { get; set; }
        string Caption { get; set; }
        string Text { get; set; }
        ChartFormat Format { get; }
        dynamic HorizontalAlignment { get; set; }
        dynamic Delete();
    }

    /// <summary>The in-memory chart title: Caption and Text are the same text (a "=reference" is kept as given).</summary>
    public class ChartTitleClass : ChartTitle
    {
        private readonly ChartClass chart;

        public ChartTitleClass(ChartClass chart)
        {
            this.chart = chart;
            Left = 5;
            Top = 2;
            Caption = string.Empty;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public string Caption { get; set; }

        public string Text
        {
            get { return Caption; }
            set { Caption = value; }
        }

        public ChartFormat Format { get; } = new ChartFormatClass();
        public dynamic HorizontalAlignment { get; set; }

        public dynamic Delete()
        {
            chart.HasTitle = false;
            return true;
        }
    }
}
