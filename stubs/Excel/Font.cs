// Stands in for Microsoft.Office.Interop.Excel.Font (Excel object model): the font of cells or chart text.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a font; its members are dynamic as with embedded interop types.</summary>
    public interface Font
    {
        dynamic Name { get; set; }
        dynamic Size { get; set; }
        dynamic Bold { get; set; }
        dynamic Italic { get; set; }
        dynamic Color { get; set; }
        dynamic ColorIndex { get; set; }
    }

    /// <summary>The in-memory font.</summary>
    public class FontClass : Font
    {
        public dynamic Name { get; set; } = "Calibri";
        public dynamic Size { get; set; } = 10.0;
        public dynamic Bold { get; set; } = false;
        public dynamic Italic { get; set; } = false;
        public dynamic Color { get; set; } = 0.0;
        public dynamic ColorIndex { get; set; } = XlColorIndex.xlColorIndexAutomatic;
    }
}
