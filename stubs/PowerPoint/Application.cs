// Stands in for Microsoft.Office.Interop.PowerPoint.Application (PowerPoint object model): the PowerPoint application and its presentations.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for PowerPoint's application.</summary>
    public interface Application
    {
        Presentations Presentations { get; }
        MsoTriState Visible { get; set; }
        void Activate();
    }

    /// <summary>The in-memory PowerPoint application.</summary>
    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Presentations = new PresentationsClass(this);
        }

        public Presentations Presentations { get; private set; }

        public MsoTriState Visible { get; set; }

        public void Activate()
        {
            Visible = MsoTriState.msoTrue;
        }
    }
}
