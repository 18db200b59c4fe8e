// Stands in for Microsoft.Office.Interop.Excel.LineFormat (Excel object model): the line of a shape or chart element.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a line format.</summary>
    public interface LineFormat
    {
        MsoTriState Visible { get; set; }
        float Weight { get; set; }
        ColorFormat ForeColor { get; }
        float Transparency { get; set; }
        MsoArrowheadStyle EndArrowheadStyle { get; set; }
        MsoLineDashStyle DashStyle { get; set; }
        MsoLineStyle Style { get; set; }
    }

    /// <summary>The in-memory line format.</summary>
    public class LineFormatClass : LineFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public float Weight { get; set; } = 0.75f;
        public ColorFormat ForeColor { get; } = new ColorFormatClass();
        public float Transparency { get; set; }
        public MsoArrowheadStyle EndArrowheadStyle { get; set; } = MsoArrowheadStyle.msoArrowheadNone;
        public MsoLineDashStyle DashStyle { get; set; } = MsoLineDashStyle.msoLineSolid;
        public MsoLineStyle Style { get; set; } = MsoLineStyle.msoLineSingle;
    }
}
