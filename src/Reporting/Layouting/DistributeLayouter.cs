using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.Reporting.Layouting
{
    /// <summary>
    /// Spaces the selected shapes evenly, across or down, between the first and the last of
    /// them.
    /// </summary>
    public class DistributeLayouter
    {
        public void Layout(MsoDistributeCmd distributeCommand)
        {
            var shapes = SelectedShapes.Get();
            Distribute(shapes, distributeCommand);
            SelectedShapes.Release(shapes);
        }

        /// <summary>
        /// The outermost shapes stay; the others are placed in their order so that the gaps
        /// between neighbours are equal. Example: lefts 0, 10, 100 with widths 20 give gaps of
        /// 30 and the middle shape at 50. Fewer than three shapes stay as they are.
        /// </summary>
        public static void Distribute(IList<Shape> shapes, MsoDistributeCmd distributeCommand)
        {
            if (shapes.Count < 3)
            {
                return;
            }
            var horizontally = distributeCommand == MsoDistributeCmd.msoDistributeHorizontally;
            var ordered = shapes.OrderBy(shape => horizontally ? shape.Left : shape.Top).ToList();
            var start = horizontally ? ordered.First().Left : ordered.First().Top;
            var end = horizontally ? ordered.Last().Left + ordered.Last().Width : ordered.Last().Top + ordered.Last().Height;
            var sizes = ordered.Sum(shape => horizontally ? shape.Width : shape.Height);
            var gap = (end - start - sizes) / (ordered.Count - 1);
            var position = start;
            foreach (var shape in ordered)
            {
                if (horizontally)
                {
                    shape.Left = position;
                    position += shape.Width + gap;
                }
                else
                {
                    shape.Top = position;
                    position += shape.Height + gap;
                }
            }
        }
    }
}
