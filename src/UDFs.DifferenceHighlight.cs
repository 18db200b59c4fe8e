using RalteTra.DataParsing.UDFDataHandling;
using RalteTra.Helpers;
using RalteTra.Helpers.DifferenceHighlight;

namespace RalteTra
{
    /// <summary>
    /// Worksheet functions of the difference highlight series "Difference&lt;n&gt;": its 8 points run
    /// from the From bar to the arrow column right of the last category (points 1-2), mark the From
    /// value (3), draw the variance down (4) or up (6) from the From value, mark the To value (7)
    /// and go back to the To bar (8). Point 5 returns to the From value unseen.
    /// </summary>
    public partial class UDFs
    {
        /// <summary>
        /// The X values of the 8 points in category units (category p sits at x = p); the bars'
        /// connectors start at their right edge, half a <paramref name="connectorWidth"/> right of
        /// the category. The arrow column is at the right edge of the last category, one connector
        /// width further right when <paramref name="offset"/>.
        /// </summary>
        public static object[,] DifferenceX(object categories, object category1, double index1, object category2, double index2, double connectorWidth, bool offset)
        {
            return UDFWrapper.SafelyRunUdf(() => DifferenceXValues(DataHandler.ToArray(categories), category1, index1, category2, index2, connectorWidth, offset));
        }

        internal static object[,] DifferenceXValues(object[,] categories, object category1, double index1, object category2, double index2, double connectorWidth, bool offset)
        {
            var dh = new DataHandler(categories);
            var arrow = dh.Count + 0.5 + (offset ? connectorWidth : 0);
            var from = DifferenceCategoryPosition(categories, category1, index1, dh) + connectorWidth / 2;
            var to = DifferenceCategoryPosition(categories, category2, index2, dh) + connectorWidth / 2;
            return ToColumn(from, arrow, arrow, arrow, arrow, arrow, arrow, to);
        }

        /// <summary>
        /// The Y values of the 8 points: a falling variance draws point 4 down to the To value, a
        /// rising one point 6 up to it; the other variance point stays on the From value.
        /// </summary>
        public static object[,] DifferenceY(object y1, object y2)
        {
            return UDFWrapper.SafelyRunUdf(() => DifferenceYValues(FirstNumber(y1), FirstNumber(y2)));
        }

        internal static object[,] DifferenceYValues(double? from, double? to)
        {
            if (from == null || to == null)
            {
                return ToColumn(DataHandler.NA, DataHandler.NA, DataHandler.NA, DataHandler.NA, DataHandler.NA, DataHandler.NA, DataHandler.NA, DataHandler.NA);
            }
            var start = from.Value;
            var end = to.Value;
            return ToColumn(start, start, start, end < start ? end : start, start, end > start ? end : start, end, end);
        }

        /// <summary>
        /// The height of the labels: halfway between the two values.
        /// </summary>
        public static object DifferenceLabelY(object y1, object y2)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var from = FirstNumber(y1);
                var to = FirstNumber(y2);
                return from == null || to == null ? DataHandler.NA : (object)((from.Value + to.Value) / 2);
            });
        }

        /// <summary>
        /// The 1-based position of the chosen category (its <paramref name="index"/>-th occurrence).
        /// </summary>
        private static int DifferenceCategoryPosition(object[,] categories, object category, double index, DataHandler dh)
        {
            var text = CategoryText(DataHandler.ToArray(category)[0, 0]) ?? string.Empty;
            return DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, categories, text, (int)index, dh).GetDifferenceHighlightValueIndex() + 1;
        }
    }
}
