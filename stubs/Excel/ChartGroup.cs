// Stands in for Microsoft.Office.Interop.Excel.ChartGroup (Excel object model): a group of series of one chart type.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a chart group.</summary>
    public interface ChartGroup
    {
        int Overlap { get; set; }
        int GapWidth { get; set; }
    }

    /// <summary>The in-memory chart group.</summary>
    public class ChartGroupClass : ChartGroup
    {
        public int Overlap { get; set; }
        public int GapWidth { get; set; } = 150;
    }
}
