// Stands in for Microsoft.Office.Interop.Excel.TickLabels (Excel object model): the labels along a chart axis.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for an axis' tick labels.</summary>
    public interface TickLabels
    {
        Font Font { get; }
        string NumberFormat { get; set; }
        dynamic Delete();
    }

    /// <summary>The in-memory tick labels.</summary>
    public class TickLabelsClass : TickLabels
    {
        public Font Font { get; } = new FontClass();
        public string NumberFormat { get; set; } = "General";
        public dynamic Delete()
        {
            return true;
        }
    }
}
