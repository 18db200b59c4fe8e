// Stands in for Microsoft.Office.Core.ColorFormat (Office shared library): a colour as an OLE RGB value (0x00BBGGRR).
namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for a colour format.</summary>
    public interface ColorFormat
    {
        int RGB { get; set; }
    }

    /// <summary>The in-memory colour format.</summary>
    public class ColorFormatClass : ColorFormat
    {
        public int RGB { get; set; }
    }
}
