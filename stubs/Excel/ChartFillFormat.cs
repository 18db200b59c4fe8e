// Stands in for Microsoft.Office.Interop.Excel.ChartFillFormat (Excel object model): the fill of a chart series (Series.Fill).
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a series' fill.</summary>
    public interface ChartFillFormat
    {
        MsoTriState Visible { get; set; }
    }

    /// <summary>The in-memory series fill.</summary>
    public class ChartFillFormatClass : ChartFillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }
}
