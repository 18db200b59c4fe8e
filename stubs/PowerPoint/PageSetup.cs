// Stands in for Microsoft.Office.Interop.PowerPoint.PageSetup (PowerPoint object model): the slide size of a presentation.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for a presentation's page set-up.</summary>
    public interface PageSetup
    {
        float SlideWidth { get; set; }
        float SlideHeight { get; set; }
    }

    /// <summary>The in-memory page set-up (16:9 by default, in points).</summary>
    public class PageSetupClass : PageSetup
    {
        public float SlideWidth { get; set; } = 960;
        public float SlideHeight { get; set; } = 540;
    }
}
