using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.Reporting.Layouting
{
    /// <summary>
    /// Aligns the selected shapes on the left, right, top or bottom edge of the outermost of
    /// them.
    /// </summary>
    public class AlignLayouter
    {
        public void Layout(MsoAlignCmd alignCommand)
        {
            var shapes = SelectedShapes.Get();
            Align(shapes, alignCommand);
            SelectedShapes.Release(shapes);
        }

        /// <summary>
        /// Lefts: every shape takes the smallest left; rights: every right edge goes to the
        /// largest right edge; tops and bottoms likewise. Fewer than two shapes stay as they are.
        /// </summary>
        public static void Align(IList<Shape> shapes, MsoAlignCmd alignCommand)
        {
            if (shapes.Count < 2)
            {
                return;
            }
            switch (alignCommand)
            {
                case MsoAlignCmd.msoAlignLefts:
                    var left = shapes.Min(shape => shape.Left);
                    foreach (var shape in shapes)
                    {
                        shape.Left = left;
                    }
                    break;
                case MsoAlignCmd.msoAlignRights:
                    var right = shapes.Max(shape => shape.Left + shape.Width);
                    foreach (var shape in shapes)
                    {
                        shape.Left = right - shape.Width;
                    }
                    break;
                case MsoAlignCmd.msoAlignTops:
                    var top = shapes.Min(shape => shape.Top);
                    foreach (var shape in shapes)
                    {
                        shape.Top = top;
                    }
                    break;
                case MsoAlignCmd.msoAlignBottoms:
                    var bottom = shapes.Max(shape => shape.Top + shape.Height);
                    foreach (var shape in shapes)
                    {
                        shape.Top = bottom - shape.Height;
                    }
                    break;
            }
        }
    }
}
