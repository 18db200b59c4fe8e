// Stands in for Microsoft.Office.Interop.Excel.DrawingObjects (Excel object model): the selection when several shapes are selected.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a selection of several drawing objects.</summary>
    public interface DrawingObjects
    {
        ShapeRange ShapeRange { get; }
        dynamic Select(object Replace = null);
    }

    /// <summary>The in-memory multi-shape selection.</summary>
    public class DrawingObjectsClass : DrawingObjects
    {
        public DrawingObjectsClass(ShapeRange shapeRange)
        {
            ShapeRange = shapeRange;
        }

        public ShapeRange ShapeRange { get; private set; }

        public dynamic Select(object Replace = null)
        {
            return ShapeRange.Select(Replace);
        }
    }
}
