// Stands in for Microsoft.Office.Core.FillFormat (Office shared library): the fill of text (Font2.Fill).
namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for a fill format.</summary>
    public interface FillFormat
    {
        MsoTriState Visible { get; set; }
        ColorFormat ForeColor { get; }
        float Transparency { get; set; }
    }

    /// <summary>The in-memory fill format.</summary>
    public class FillFormatClass : FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public ColorFormat ForeColor { get; } = new ColorFormatClass();
        public float Transparency { get; set; }
    }
}
