// Stands in for Microsoft.Office.Core.Font2 (Office shared library): the font of a text range.
namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for a text range's font.</summary>
    public interface Font2
    {
        string Name { get; set; }
        float Size { get; set; }
        MsoTriState Bold { get; set; }
        MsoTriState Italic { get; set; }
        FillFormat Fill { get; }
    }

    /// <summary>The in-memory font.</summary>
    public class Font2Class : Font2
    {
        public string Name { get; set; } = "Calibri";
        public float Size { get; set; } = 10;
        public MsoTriState Bold { get; set; } = MsoTriState.msoFalse;
        public MsoTriState Italic { get; set; } = MsoTriState.msoFalse;
        public FillFormat Fill { get; } = new FillFormatClass();
    }
}
