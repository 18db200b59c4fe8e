// Part of the Excel stand-in (Microsoft.Office.Interop.Excel): a COM indexed property that gives a Range
// (sheet.Range["A1"], range.Resize[r, c], range.Offset[r, c]), written as a property whose type has an indexer.
using System;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>An indexed property returning a Range.</summary>
    public class IndexedRange
    {
        private readonly Func<object, object, Range> get;

        public IndexedRange(Func<object, object, Range> get)
        {
            this.get = get;
        }

        public Range this[object index1, object index2 = null]
        {
            get { return get(index1, index2); }
        }
    }
}
