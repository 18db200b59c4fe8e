using System.Collections.Generic;
using RalteTra.DataParsing.UDFDataHandling;
using RalteTra.Helpers;
using RalteTra.Helpers.DifferenceHighlight;

namespace RalteTra
{
    /// <summary>
    /// Worksheet functions of the time and structure charts: dot positions, the arrows between
    /// two scenarios, and the values a difference highlight compares.
    /// </summary>
    public partial class UDFs
    {
        /// <summary>
        /// The heights of the dots of a structure dot chart, one per category from the top down:
        /// n − 0.5 for the first of n categories to 0.5 for the last.
        /// </summary>
        public static object[,] TimeAndStructureDotYValues(object categories)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var count = new DataHandler(DataHandler.ToArray(categories)).Count;
                var result = new object[count, 1];
                for (var i = 0; i < count; i++)
                {
                    result[i, 0] = count - i - 0.5;
                }
                return result;
            });
        }

        /// <summary>
        /// The value heights of the arrows from the base scenario to the comparison scenario,
        /// three points per category: base value, comparison value, #N/A (the gap that ends the
        /// arrow).
        /// </summary>
        public static object[,] TimeAndStructurePoint(object baseValues, object comparisonValues)
        {
            return UDFWrapper.SafelyRunUdf(() => ArrowPoints(DataHandler.ToArray(baseValues), DataHandler.ToArray(comparisonValues)));
        }

        internal static object[,] ArrowPoints(object[,] baseArray, object[,] comparisonArray)
        {
            var baseHandler = new DataHandler(baseArray);
            var comparisonHandler = new DataHandler(comparisonArray);
            var result = new List<object>();
            for (var i = 0; i < baseHandler.Count; i++)
            {
                var from = DataHandler.ToDouble(baseHandler.GetValueAt(baseArray, i));
                var to = i < comparisonHandler.Count ? DataHandler.ToDouble(comparisonHandler.GetValueAt(comparisonArray, i)) : null;
                var hasArrow = from != null && to != null;
                result.Add(hasArrow ? (object)from.Value : DataHandler.NA);
                result.Add(hasArrow ? (object)to.Value : DataHandler.NA);
                result.Add(DataHandler.NA);
            }
            return ToColumn(result.ToArray());
        }

        /// <summary>
        /// The category positions of the arrows, three per category to match
        /// <see cref="TimeAndStructurePoint"/>: i, i, #N/A for category i (1-based).
        /// </summary>
        public static object[,] TimeAndStructurePointBase(object baseValues)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var count = new DataHandler(DataHandler.ToArray(baseValues)).Count;
                var result = new List<object>();
                for (var i = 1; i <= count; i++)
                {
                    result.Add((double)i);
                    result.Add((double)i);
                    result.Add(DataHandler.NA);
                }
                return ToColumn(result.ToArray());
            });
        }

        /// <summary>
        /// The value a difference highlight starts or ends at: the value of the data column at
        /// the chosen category (the <paramref name="index"/>-th one with that text, when
        /// categories repeat), or at the 1-based position <paramref name="index"/> when the
        /// chart has no categories. #N/A when there is no such value.
        /// </summary>
        public static object TimeAndStructureDifferenceY(object categories, object values, object category, double index)
        {
            return UDFWrapper.SafelyRunUdf(() => DifferenceYValue(DataHandler.ToArray(categories), DataHandler.ToArray(values), CategoryText(category) ?? string.Empty, (int)index));
        }

        internal static object DifferenceYValue(object[,] categories, object[,] values, string category, int index)
        {
            var dh = new DataHandler(values);
            var position = DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, values, category, index, dh).GetDifferenceHighlightValueIndex();
            if (position < 0 || position >= dh.Count)
            {
                return DataHandler.NA;
            }
            var value = DataHandler.ToDouble(dh.GetValueAt(values, position));
            return value != null ? (object)value.Value : DataHandler.NA;
        }

        /// <summary>
        /// A series as long as <paramref name="series"/> whose every value is
        /// <paramref name="value"/>; the scatter axis of a dot chart sits on it.
        /// </summary>
        public static object[,] FixedValueSeries(object series, object value)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var array = DataHandler.ToArray(series);
                var dh = new DataHandler(array);
                var fixedValue = FirstNumber(value) ?? 0;
                var result = new List<object>();
                for (var i = 0; i < dh.Count; i++)
                {
                    result.Add(fixedValue);
                }
                return dh.CreateResult(result);
            });
        }

        private static object[,] ToColumn(params object[] values)
        {
            var result = new object[values.Length, 1];
            for (var i = 0; i < values.Length; i++)
            {
                result[i, 0] = values[i];
            }
            return result;
        }
    }
}
