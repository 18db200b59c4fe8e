using System.Drawing;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Comparisons of worksheet ranges and the dashed frame the tutorials draw around a range.
    /// </summary>
    public static class RangeHelpers
    {
        /// <summary>
        /// True when the range is one or more whole rows or whole columns of its worksheet.
        /// </summary>
        public static bool IsRangeARowOrColumn(Range range)
        {
            return range.Address == range.EntireRow.Address || range.Address == range.EntireColumn.Address;
        }

        /// <summary>
        /// True when both ranges are the same cells of the same worksheet.
        /// </summary>
        public static bool IsRangeSameAsRange(Range range, Range otherRange)
        {
            return range != null && otherRange != null && range.Worksheet.Name == otherRange.Worksheet.Name &&
                   range.Address == otherRange.Address;
        }

        /// <summary>
        /// True when every cell of <paramref name="range"/> lies inside <paramref name="outerRange"/>.
        /// </summary>
        public static bool IsRangeWithinRange(Range range, Range outerRange)
        {
            if (range == null || outerRange == null || range.Worksheet.Name != outerRange.Worksheet.Name)
            {
                return false;
            }
            var intersection = range.Application.Intersect(range, outerRange);
            return intersection != null && intersection.Count == range.Count;
        }

        /// <summary>
        /// Draws (or, with xlLineStyleNone, removes) the four outer borders of a range.
        /// </summary>
        public static void SetRangeEdgeBorders(this Range range, XlLineStyle lineStyle, XlBorderWeight weight, Color color)
        {
            foreach (var edge in new[] { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeRight, XlBordersIndex.xlEdgeBottom })
            {
                var border = range.Borders[edge];
                border.LineStyle = lineStyle;
                if (lineStyle != XlLineStyle.xlLineStyleNone)
                {
                    border.Weight = weight;
                    border.Color = ColorTranslator.ToOle(color);
                }
                Helpers.ReleaseComObject(border);
            }
        }
    }
}
