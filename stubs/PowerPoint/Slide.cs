// Stands in for Microsoft.Office.Interop.PowerPoint.Slide (PowerPoint object model): one slide.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for a slide.</summary>
    public interface Slide
    {
        PpSlideLayout Layout { get; }
        Shapes Shapes { get; }
    }

    /// <summary>The in-memory slide.</summary>
    public class SlideClass : Slide
    {
        public SlideClass(PpSlideLayout layout)
        {
            Layout = layout;
            Shapes = new ShapesClass();
        }

        public PpSlideLayout Layout { get; private set; }
        public Shapes Shapes { get; private set; }
    }
}
