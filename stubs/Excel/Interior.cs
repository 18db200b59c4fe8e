// Stands in for Microsoft.Office.Interop.Excel.Interior (Excel object model): a range's fill.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a range's interior (fill).</summary>
    public interface Interior
    {
        dynamic Color { get; set; }
    }

    /// <summary>The in-memory interior: keeps the colour set.</summary>
    public class InteriorClass : Interior
    {
        public dynamic Color { get; set; } = 16777215.0;
    }
}
