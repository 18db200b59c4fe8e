// Stands in for Microsoft.Office.Core.ThemeColorScheme (Office shared library): the colours of a theme.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for a theme's colour scheme.</summary>
    public interface ThemeColorScheme
    {
        ThemeColor Colors(MsoThemeColorSchemeIndex Index);
    }

    /// <summary>The in-memory colour scheme: the Office theme's colours, as OLE RGB (0x00BBGGRR).</summary>
    public class ThemeColorSchemeClass : ThemeColorScheme
    {
        private readonly Dictionary<MsoThemeColorSchemeIndex, ThemeColor> colors = new Dictionary<MsoThemeColorSchemeIndex, ThemeColor>
        {
            { MsoThemeColorSchemeIndex.msoThemeDark1, new ThemeColorClass(Ole(0x00, 0x00, 0x00)) },
            { MsoThemeColorSchemeIndex.msoThemeLight1, new ThemeColorClass(Ole(0xFF, 0xFF, 0xFF)) },
            { MsoThemeColorSchemeIndex.msoThemeDark2, new ThemeColorClass(Ole(0x44, 0x54, 0x6A)) },
            { MsoThemeColorSchemeIndex.msoThemeLight2, new ThemeColorClass(Ole(0xE7, 0xE6, 0xE6)) },
            { MsoThemeColorSchemeIndex.msoThemeAccent1, new ThemeColorClass(Ole(0x44, 0x72, 0xC4)) },
            { MsoThemeColorSchemeIndex.msoThemeAccent2, new ThemeColorClass(Ole(0xED, 0x7D, 0x31)) },
            { MsoThemeColorSchemeIndex.msoThemeAccent3, new ThemeColorClass(Ole(0xA5, 0xA5, 0xA5)) },
            { MsoThemeColorSchemeIndex.msoThemeAccent4, new ThemeColorClass(Ole(0xFF, 0xC0, 0x00)) },
            { MsoThemeColorSchemeIndex.msoThemeAccent5, new ThemeColorClass(Ole(0x5B, 0x9B, 0xD5)) },
            { MsoThemeColorSchemeIndex.msoThemeAccent6, new ThemeColorClass(Ole(0x70, 0xAD, 0x47)) },
            { MsoThemeColorSchemeIndex.msoThemeHyperlink, new ThemeColorClass(Ole(0x05, 0x63, 0xC1)) },
            { MsoThemeColorSchemeIndex.msoThemeFollowedHyperlink, new ThemeColorClass(Ole(0x95, 0x4F, 0x72)) },
        };

        /// <summary>
        /// Always gives the fixed colours of the table above, whatever theme is in use, whereas
        /// Office returns the colours of the document's own theme.
        /// </summary>
        public ThemeColor Colors(MsoThemeColorSchemeIndex Index)
        {
            return colors[Index];
        }

        private static int Ole(int r, int g, int b)
        {
            return r | (g << 8) | (b << 16);
        }
    }
}
