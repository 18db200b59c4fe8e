// Stands in for Microsoft.Office.Interop.Excel.Areas (Excel object model): the rectangular blocks of a multi-area range.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a range's areas.</summary>
    public interface Areas : IEnumerable
    {
        int Count { get; }
        Range this[int Index] { get; }
    }

    /// <summary>The in-memory areas list.</summary>
    public class AreasClass : Areas
    {
        private readonly List<Range> areas;

        public AreasClass(List<Range> areas)
        {
            this.areas = areas;
        }

        public int Count => areas.Count;
        public Range this[int Index] => areas[Index - 1];

        public IEnumerator GetEnumerator()
        {
            return areas.GetEnumerator();
        }
    }
}
