// Stands in for Microsoft.Office.Interop.PowerPoint.Presentation (PowerPoint object model): a presentation, its slides and page set-up.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for a presentation.</summary>
    public interface Presentation
    {
        Application Application { get; }
        Slides Slides { get; }
        PageSetup PageSetup { get; }
        void Close();
    }

    /// <summary>The in-memory presentation: records the slides and what is pasted on them.</summary>
    public class PresentationClass : Presentation
    {
        private readonly PresentationsClass owner;

        public PresentationClass(ApplicationClass application, PresentationsClass owner)
        {
            Application = application;
            this.owner = owner;
            Slides = new SlidesClass();
            PageSetup = new PageSetupClass();
        }

        public Application Application { get; private set; }
        public Slides Slides { get; private set; }
        public PageSetup PageSetup { get; private set; }

        public void Close()
        {
            owner.items.Remove(this);
        }
    }
}
