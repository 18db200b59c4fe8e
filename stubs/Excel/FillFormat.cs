// Stands in for Microsoft.Office.Interop.Excel.FillFormat (Excel object model): the fill of a shape or chart element.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a fill format.</summary>
    public interface FillFormat
    {
        MsoTriState Visible { get; set; }
        ColorFormat ForeColor { get; }
        ColorFormat BackColor { get; }
        float Transparency { get; set; }
        MsoPatternType Pattern { get; }
        void Solid();
        void Patterned(MsoPatternType Pattern);
    }

    /// <summary>The in-memory fill format.</summary>
    public class FillFormatClass : FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public ColorFormat ForeColor { get; } = new ColorFormatClass();
        public ColorFormat BackColor { get; } = new ColorFormatClass();
        public float Transparency { get; set; }
        public MsoPatternType Pattern { get; private set; } = MsoPatternType.msoPatternMixed;

        /// <summary>
        /// This stub only sets Visible and resets Pattern; Excel's Solid also makes the fill a
        /// uniform colour fill, which is not recorded here.
        /// </summary>
        public void Solid()
        {
            Visible = MsoTriState.msoTrue;
            Pattern = MsoPatternType.msoPatternMixed;
        }

        public void Patterned(MsoPatternType Pattern)
        {
            Visible = MsoTriState.msoTrue;
            this.Pattern = Pattern;
        }
    }
}
