// Stands in for Microsoft.Office.Interop.Excel.PivotTable (Excel object model): a pivot table (the in-memory sheets have none).
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a pivot table.</summary>
    public interface PivotTable
    {
        Range TableRange2 { get; }
    }
}
