// Stands in for Microsoft.Office.Interop.Excel.ChartFormat (Excel object model): the Office formatting of a chart element.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a chart element's format.</summary>
    public interface ChartFormat
    {
        FillFormat Fill { get; }
        LineFormat Line { get; }
        TextFrame2 TextFrame2 { get; }
    }

    /// <summary>The in-memory chart element format.</summary>
    public class ChartFormatClass : ChartFormat
    {
        public FillFormat Fill { get; } = new FillFormatClass();
        public LineFormat Line { get; } = new LineFormatClass();
        public TextFrame2 TextFrame2 { get; } = new TextFrame2Class();
    }
}
