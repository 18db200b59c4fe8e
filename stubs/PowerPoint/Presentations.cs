// Stands in for Microsoft.Office.Interop.PowerPoint.Presentations (PowerPoint object model): the open presentations.
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for PowerPoint's open presentations.</summary>
    public interface Presentations : IEnumerable
    {
        int Count { get; }
        Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue);
    }

    /// <summary>The in-memory presentation list.</summary>
    public class PresentationsClass : Presentations
    {
        private readonly ApplicationClass application;
        internal readonly List<PresentationClass> items = new List<PresentationClass>();

        public PresentationsClass(ApplicationClass application)
        {
            this.application = application;
        }

        public int Count => items.Count;

        /// <summary>
        /// WithWindow is ignored, so every presentation is added the same way; PowerPoint, given
        /// msoFalse, opens the presentation without a window.
        /// </summary>
        public Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            var presentation = new PresentationClass(application, this);
            items.Add(presentation);
            return presentation;
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }
}
