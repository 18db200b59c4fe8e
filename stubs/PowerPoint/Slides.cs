// Stands in for Microsoft.Office.Interop.PowerPoint.Slides (PowerPoint object model): the slides of a presentation.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for a presentation's slides.</summary>
    public interface Slides : IEnumerable
    {
        int Count { get; }
        Slide this[object Index] { get; }
        Slide Add(int Index, PpSlideLayout Layout);
    }

    /// <summary>The in-memory slide list.</summary>
    public class SlidesClass : Slides
    {
        internal readonly List<SlideClass> items = new List<SlideClass>();

        public int Count => items.Count;

        public Slide this[object Index] => items[System.Convert.ToInt32(Index) - 1];

        /// <summary>Inserts a slide at the 1-based index.</summary>
        public Slide Add(int Index, PpSlideLayout Layout)
        {
            var slide = new SlideClass();
            items.Insert(System.Math.Max(0, System.Math.Min(Index - 1, items.Count)), slide);
            return slide;
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }
}
