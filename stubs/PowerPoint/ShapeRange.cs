// Stands in for Microsoft.Office.Interop.PowerPoint.ShapeRange (PowerPoint object model): a set of shapes (what Paste returns).
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Stand-in for a shape range; position and size apply to every shape in it.</summary>
    public interface ShapeRange : IEnumerable
    {
        int Count { get; }
        float Left { get; set; }
        float Top { get; set; }
        float Width { get; set; }
        float Height { get; set; }
        MsoTriState LockAspectRatio { get; set; }
    }

    /// <summary>The in-memory shape range.</summary>
    public class ShapeRangeClass : ShapeRange
    {
        private readonly List<ShapeClass> shapes;

        public ShapeRangeClass(List<ShapeClass> shapes)
        {
            this.shapes = shapes;
        }

        public int Count => shapes.Count;

        public float Left
        {
            get { return shapes[0].Left; }
            set { shapes.ForEach(s => s.Left = value); }
        }

        public float Top
        {
            get { return shapes[0].Top; }
            set { shapes.ForEach(s => s.Top = value); }
        }

        public float Width
        {
            get { return shapes[0].Width; }
            set
            {
                shapes.ForEach(s =>
                {
                    if (LockAspectRatio == MsoTriState.msoTrue && s.Width != 0) s.Height = s.Height * value / s.Width;
                    s.Width = value;
                });
            }
        }

        public float Height
        {
            get { return shapes[0].Height; }
            set { shapes.ForEach(s => s.Height = value); }
        }

        /// <summary>With msoTrue, a new Width scales Height in proportion.</summary>
        public MsoTriState LockAspectRatio { get; set; }

        public IEnumerator GetEnumerator()
        {
            return shapes.GetEnumerator();
        }
    }
}
