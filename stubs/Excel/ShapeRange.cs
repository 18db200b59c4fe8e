// Stands in for Microsoft.Office.Interop.Excel.ShapeRange (Excel object model): a set of shapes of a worksheet (a selection, shapes by name, an ungrouped group).
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a shape range.</summary>
    public interface ShapeRange : IEnumerable
    {
        int Count { get; }
        Shape Item(object Index);
        Shape Group();
        dynamic Select(object Replace = null);
    }

    /// <summary>The in-memory shape range.</summary>
    public class ShapeRangeClass : ShapeRange
    {
        private readonly ShapesClass owner;
        private readonly List<ShapeClass> shapes;

        public ShapeRangeClass(ShapesClass owner, List<ShapeClass> shapes)
        {
            this.owner = owner;
            this.shapes = shapes;
        }

        public int Count => shapes.Count;

        public Shape Item(object Index)
        {
            if (Index is string name)
            {
                var found = shapes.Find(s => s.Name == name);
                if (found == null) throw new COMException("The item with the specified name wasn't found.");
                return found;
            }
            return shapes[System.Convert.ToInt32(Index) - 1];
        }

        /// <summary>Groups the shapes into one group shape ("Group N") that takes their place on the sheet.</summary>
        public Shape Group()
        {
            if (shapes.Count < 2) throw new COMException("This member can only be accessed for a group.");
            return owner.Group(shapes);
        }

        /// <summary>One shape: as Shape.Select. Several: the selection becomes a DrawingObjects of them.</summary>
        public dynamic Select(object Replace = null)
        {
            if (shapes.Count == 1)
            {
                shapes[0].Select(Replace);
                return true;
            }
            owner.Sheet.Workbook.App.Selection = new DrawingObjectsClass(new ShapeRangeClass(owner, new List<ShapeClass>(shapes)));
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return shapes.ToArray().GetEnumerator();
        }
    }
}
