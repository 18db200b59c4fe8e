// Stands in for Microsoft.Office.Interop.Excel.FillFormat (Excel object model): the fill of a shape or chart element.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a fill format.</summary>
    public interface FillFormat
    {
        MsoTriState Visible { get; set; }
        ColorFormat ForeColor { get; }
        float Transparency { get; set; }
        void Solid();
    }

    /// <summary>The in-memory fill format.</summary>
    public class FillFormatClass : FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public ColorFormat ForeColor { get; } = new ColorFormatClass();
        public float Transparency { get; set; }

        public void Solid()
        {
            Visible = MsoTriState.msoTrue;
        }
    }
}
