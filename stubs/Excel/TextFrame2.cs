// Stands in for Microsoft.Office.Interop.Excel.TextFrame2 (Excel object model): the text of a chart element or shape.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a text frame.</summary>
    public interface TextFrame2
    {
        TextRange2 TextRange { get; }
        MsoTriState WordWrap { get; set; }
    }

    /// <summary>The in-memory text frame.</summary>
    public class TextFrame2Class : TextFrame2
    {
        public TextRange2 TextRange { get; } = new TextRange2Class();
        public MsoTriState WordWrap { get; set; } = MsoTriState.msoTrue;
    }
}
