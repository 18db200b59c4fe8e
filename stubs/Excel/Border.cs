// Stands in for Microsoft.Office.Interop.Excel.Border (Excel object model): one edge of a range's border.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a border edge.</summary>
    public interface Border
    {
        dynamic LineStyle { get; set; }
        dynamic Weight { get; set; }
        dynamic Color { get; set; }
    }

    /// <summary>The in-memory border edge: no line until one is set.</summary>
    public class BorderClass : Border
    {
        public dynamic LineStyle { get; set; } = XlLineStyle.xlLineStyleNone;
        public dynamic Weight { get; set; } = XlBorderWeight.xlThin;
        public dynamic Color { get; set; } = 0.0;
    }
}
