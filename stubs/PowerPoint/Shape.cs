// Stands in for Microsoft.Office.Interop.PowerPoint.Shape (PowerPoint object model): a shape on a slide.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for a slide shape.</summary>
    public interface Shape
    {
        float Left { get; set; }
        float Top { get; set; }
        float Width { get; set; }
        float Height { get; set; }
    }

    /// <summary>The in-memory slide shape; Content is what was pasted.</summary>
    public class ShapeClass : Shape
    {
        public ShapeClass(object content)
        {
            Content = content;
            Width = 480;
            Height = 288;
        }

        public object Content { get; private set; }

        /// <summary>True when pasted as a link (PasteSpecial with Link).</summary>
        public bool Linked { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
