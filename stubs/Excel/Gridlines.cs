// Stands in for Microsoft.Office.Interop.Excel.Gridlines (Excel object model): an axis' gridlines.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for gridlines.</summary>
    public interface Gridlines
    {
        ChartFormat Format { get; }
        dynamic Delete();
    }

    /// <summary>The in-memory gridlines; deleting them turns the axis' major gridlines off.</summary>
    public class GridlinesClass : Gridlines
    {
        private readonly AxisClass axis;

        public GridlinesClass(AxisClass axis)
        {
            this.axis = axis;
        }

        public ChartFormat Format { get; } = new ChartFormatClass();

        public dynamic Delete()
        {
            axis.HasMajorGridlines = false;
            return true;
        }
    }
}
