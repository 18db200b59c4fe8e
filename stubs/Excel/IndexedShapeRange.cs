// Part of the Excel stand-in (Microsoft.Office.Interop.Excel): the COM indexed property Shapes.Range[names],
// written as a property whose type has an indexer.
using System;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>An indexed property returning a ShapeRange.</summary>
    public class IndexedShapeRange
    {
        private readonly Func<object, ShapeRange> get;

        public IndexedShapeRange(Func<object, ShapeRange> get)
        {
            this.get = get;
        }

        public ShapeRange this[object Index] => get(Index);
    }
}
