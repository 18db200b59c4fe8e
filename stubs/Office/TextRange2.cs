// Stands in for Microsoft.Office.Core.TextRange2 (Office shared library): a run of text in a text frame.
namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for a text range.</summary>
    public interface TextRange2
    {
        string Text { get; set; }
        Font2 Font { get; }
    }

    /// <summary>The in-memory text range.</summary>
    public class TextRange2Class : TextRange2
    {
        public string Text { get; set; } = string.Empty;
        public Font2 Font { get; } = new Font2Class();
    }
}
