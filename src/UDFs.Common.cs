using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RalteTra.DataParsing.UDFDataHandling;
using RalteTra.Helpers;

namespace RalteTra
{
    /// <summary>
    /// Worksheet functions shared by the chart families: the axis bounds of a chart, the room its
    /// outer data labels need, the highlighted points and the difference-highlight labels.
    /// </summary>
    public partial class UDFs
    {
        /// <summary>
        /// The largest number of the given series, but at least 0, so the value axis always
        /// shows its zero line. Missing arguments and non-numbers are left out.
        /// </summary>
        public static object MaxFromScenarios(object series1, object series2 = null, object series3 = null, object series4 = null)
        {
            return UDFWrapper.SafelyRunUdf(() => (object)VarianceMath.Max(new[] { series1, series2, series3, series4 }.SelectMany(UdfValues.ToNumbers)));
        }

        /// <summary>
        /// The smallest number of the given series, but at most 0.
        /// </summary>
        public static object MinFromScenarios(object series1, object series2 = null, object series3 = null, object series4 = null)
        {
            return UDFWrapper.SafelyRunUdf(() => (object)VarianceMath.Min(new[] { series1, series2, series3, series4 }.SelectMany(UdfValues.ToNumbers)));
        }

        /// <summary>
        /// The axis bounds of a time or structure chart as one column {max; min}, plotted by its
        /// hidden MinMax series.
        /// </summary>
        public static object[,] TimeAndStructureMinMax(object visibleMax, object visibleMin)
        {
            return UDFWrapper.SafelyRunUdf(() => new object[,] { { FirstNumber(visibleMax) ?? 0 }, { FirstNumber(visibleMin) ?? 0 } });
        }

        /// <summary>
        /// How far the value axis must reach past the largest value (<paramref name="isMax"/>) or
        /// below the smallest one so that the outermost data label fits in the plot. A label
        /// is one line of text high on a column chart and as wide as the formatted value on a
        /// bar chart (<paramref name="isVertical"/>); <paramref name="factor"/> adds a share of
        /// that size. With the plot size S, the label size L and the value span R, the offset is
        /// L·R/(S−L), which makes the label take L points of the stretched axis.
        /// </summary>
        /// <param name="format">The label number format, with "|" standing for a double quote.</param>
        public static object LabelOffset(object min, object max, double chartSize, double fontSize, string format, bool isMax, bool isVertical, double factor)
        {
            return UDFWrapper.SafelyRunUdf(() => (object)LabelOffsetValue(FirstNumber(min) ?? 0, FirstNumber(max) ?? 0, chartSize, fontSize, format, isMax, isVertical, factor));
        }

        internal static double LabelOffsetValue(double min, double max, double chartSize, double fontSize, string format, bool isMax, bool isVertical, double factor)
        {
            var minValue = Math.Min(min, 0);
            var maxValue = Math.Max(max, 0);
            var value = isMax ? maxValue : minValue;
            var span = maxValue - minValue;
            if (value == 0 || span <= 0)
            {
                return 0;
            }
            var labelSize = isVertical ? TextWidth(FormatNumber(value, (format ?? string.Empty).Replace("|", "\"")), fontSize) : fontSize * 1.5;
            labelSize *= 1 + factor;
            if (chartSize <= labelSize)
            {
                return 0;
            }
            return labelSize * span / (chartSize - labelSize);
        }

        /// <summary>
        /// The label of a difference highlight: the change from <paramref name="y1"/> to
        /// <paramref name="y2"/> (reversed when <paramref name="invert"/>), as an absolute number
        /// or as a percentage of the first value, signed and in the label format. There is no
        /// relative label on a first value of 0. The data column and the offset flag are part of
        /// the name's arguments so that the label is calculated again when they change.
        /// </summary>
        public static object[,] DifferenceLabel(object values, object y1, object y2, bool absolute, string format, bool invert, bool offsetSecond)
        {
            return UDFWrapper.SafelyRunUdf(() => new object[,] { { DifferenceText(FirstNumber(y1), FirstNumber(y2), absolute, format, invert) } });
        }

        internal static string DifferenceText(double? y1, double? y2, bool absolute, string format, bool invert)
        {
            if (y1 == null || y2 == null)
            {
                return string.Empty;
            }
            var from = invert ? y2.Value : y1.Value;
            var to = invert ? y1.Value : y2.Value;
            var difference = to - from;
            format = string.IsNullOrEmpty(format) ? "#,##0" : format.Replace("|", "\"");
            if (absolute)
            {
                return FormatNumber(difference, ChartHelpers.GetUdfLabelFormat(format));
            }
            if (from == 0)
            {
                return string.Empty;
            }
            var relative = difference / Math.Abs(from);
            return format.Contains("%")
                ? FormatNumber(relative, ChartHelpers.GetUdfLabelFormat(format))
                : FormatNumber(relative * 100, ChartHelpers.GetUdfLabelFormat(format)) + "%";
        }

        /// <summary>
        /// The values of the highlighted categories, #N/A for the others. Categories are compared
        /// as text; numbers and dates as invariant numbers, the way the highlight list stores them.
        /// </summary>
        public static object[,] Highlights(object categories, object values, object highlights)
        {
            return UDFWrapper.SafelyRunUdf(() => HighlightedValues(DataHandler.ToArray(categories), DataHandler.ToArray(values), DataHandler.ToArray(highlights)));
        }

        internal static object[,] HighlightedValues(object[,] categories, object[,] values, object[,] highlights)
        {
            var dh = new DataHandler(values);
            var categoriesHandler = new DataHandler(categories);
            var highlighted = new HashSet<string>(highlights.Cast<object>().Select(CategoryText));
            var result = new List<object>();
            for (var i = 0; i < dh.Count; i++)
            {
                var category = i < categoriesHandler.Count ? CategoryText(categoriesHandler.GetValueAt(categories, i)) : null;
                result.Add(category != null && highlighted.Contains(category) ? dh.GetValueAt(values, i) : DataHandler.NA);
            }
            return dh.CreateResult(result);
        }

        internal static string CategoryText(object category)
        {
            var number = DataHandler.ToDouble(category);
            return number != null ? number.Value.ToString(CultureInfo.InvariantCulture) : category?.ToString();
        }

        private static double? FirstNumber(object argument)
        {
            return UdfValues.ToNumbers(argument).FirstOrDefault(v => v != null);
        }

        private static string FormatNumber(double value, string format)
        {
            try
            {
                return value.ToString(format, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return value.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// The width of a label text in points, taking an average character as 0.55 of the font
        /// size, plus a character of padding.
        /// </summary>
        private static double TextWidth(string text, double fontSize)
        {
            return (text.Length + 1) * fontSize * 0.55;
        }
    }
}
