// Stands in for Microsoft.Office.Interop.PowerPoint.Slide (PowerPoint object model): one slide.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for a slide.</summary>
    public interface Slide
    {
        Shapes Shapes { get; }
    }

    /// <summary>The in-memory slide.</summary>
    public class SlideClass : Slide
    {
        public Shapes Shapes { get; } = new ShapesClass();
    }
}
