// Stands in for Microsoft.Office.Interop.PowerPoint.Shapes (PowerPoint object model): the shapes of a slide.
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for a slide's shapes.</summary>
    public interface Shapes : IEnumerable
    {
        int Count { get; }
        ShapeRange Paste();
        ShapeRange PasteSpecial(PpPasteDataType DataType = PpPasteDataType.ppPasteDefault, MsoTriState DisplayAsIcon = MsoTriState.msoFalse, string IconFileName = "", int IconIndex = 0, string IconLabel = "", MsoTriState Link = MsoTriState.msoFalse);
    }

    /// <summary>The in-memory shapes of a slide: Paste records what the clipboard held.</summary>
    public class ShapesClass : Shapes
    {
        internal readonly List<ShapeClass> items = new List<ShapeClass>();

        public int Count => items.Count;

        public ShapeRange Paste()
        {
            var shape = new ShapeClass(OfficeClipboard.Content);
            items.Add(shape);
            return new ShapeRangeClass(new List<ShapeClass> { shape });
        }

        /// <summary>Records the paste like Paste; a linked paste is marked Linked.</summary>
        public ShapeRange PasteSpecial(PpPasteDataType DataType = PpPasteDataType.ppPasteDefault, MsoTriState DisplayAsIcon = MsoTriState.msoFalse, string IconFileName = "", int IconIndex = 0, string IconLabel = "", MsoTriState Link = MsoTriState.msoFalse)
        {
            var shape = new ShapeClass(OfficeClipboard.Content) { Linked = Link == MsoTriState.msoTrue };
            items.Add(shape);
            return new ShapeRangeClass(new List<ShapeClass> { shape });
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }
}
