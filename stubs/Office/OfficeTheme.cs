// Stands in for Microsoft.Office.Core.OfficeTheme (Office shared library): a document's theme.
namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for a document theme.</summary>
    public interface OfficeTheme
    {
        ThemeColorScheme ThemeColorScheme { get; }
    }

    /// <summary>The in-memory theme (Office's default colours).</summary>
    public class OfficeThemeClass : OfficeTheme
    {
        public ThemeColorScheme ThemeColorScheme { get; } = new ThemeColorSchemeClass();
    }
}
