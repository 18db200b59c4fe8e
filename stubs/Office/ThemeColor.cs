// Stands in for Microsoft.Office.Core.ThemeColor (Office shared library): one colour of a theme.
namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for a theme colour.</summary>
    public interface ThemeColor
    {
        int RGB { get; set; }
    }

    /// <summary>The in-memory theme colour (OLE RGB, 0x00BBGGRR).</summary>
    public class ThemeColorClass : ThemeColor
    {
        public ThemeColorClass(int rgb)
        {
            RGB = rgb;
        }

        public int RGB { get; set; }
    }
}
