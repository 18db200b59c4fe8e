using System;
using System.Collections.Generic;
using System.Linq;
using RalteTra.DataParsing.UDFDataHandling;
using RalteTra.Helpers;

namespace RalteTra
{
    /// <summary>
    /// Worksheet functions of the variance charts (PlusMinus, PlusMinusDot, VarianceACT and
    /// VarianceArea). The chart names call them with the base and comparison columns; each
    /// returns one column with a value per category, #N/A where the series has no point.
    /// </summary>
    public partial class UDFs
    {
        /// <summary>
        /// The deviations that are zero or above; #N/A for the others. Relative deviations are
        /// percentages of the base.
        /// </summary>
        public static object PlusMinusPositive(object baseValues, object comparisonValues, bool absolute)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(VarianceMath.Positive(
                VarianceMath.Deviations(UdfValues.ToNumbers(baseValues), UdfValues.ToNumbers(comparisonValues), absolute))));
        }

        /// <summary>
        /// The deviations below zero; #N/A for the others.
        /// </summary>
        public static object PlusMinusNegative(object baseValues, object comparisonValues, bool absolute)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(VarianceMath.Negative(
                VarianceMath.Deviations(UdfValues.ToNumbers(baseValues), UdfValues.ToNumbers(comparisonValues), absolute))));
        }

        /// <summary>
        /// The deviations of one sign (positive when <paramref name="positive"/> is true, else
        /// negative), each held within the limits. A limit of 0 means no limit.
        /// </summary>
        public static object PlusMinusOutliers(object baseValues, object comparisonValues, bool absolute, double minLimit, double maxLimit, bool positive)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var deviations = VarianceMath.Limit(VarianceMath.Deviations(UdfValues.ToNumbers(baseValues), UdfValues.ToNumbers(comparisonValues), absolute), minLimit, maxLimit);
                return UdfValues.ToColumn(positive ? VarianceMath.Positive(deviations) : VarianceMath.Negative(deviations));
            });
        }

        /// <summary>
        /// The positions of the dots along the category axis: 1, 2, ... n on a horizontal chart,
        /// n - 0.5 down to 0.5 on a vertical one (categories run from the top).
        /// </summary>
        public static object PlusMinusDotYValues(object values, bool vertical)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(VarianceMath.DotPositions(UdfValues.ToNumbers(values).Length, vertical)));
        }

        /// <summary>
        /// The lower part of an integrated variance column: the smaller of base and actual, or the
        /// actual alone when there is no base.
        /// </summary>
        public static object VarianceACTSeries(object baseValues, object comparisonValues)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(VarianceMath.ActualPart(UdfValues.ToNumbers(baseValues), UdfValues.ToNumbers(comparisonValues))));
        }

        /// <summary>
        /// The part of the actual above the base; #N/A where the actual is not above it.
        /// </summary>
        public static object VarianceACTPositive(object baseValues, object comparisonValues)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(VarianceMath.ActualAboveBase(UdfValues.ToNumbers(baseValues), UdfValues.ToNumbers(comparisonValues))));
        }

        /// <summary>
        /// The gap from the actual up to the base; #N/A where the actual is not below it.
        /// </summary>
        public static object VarianceACTNegative(object baseValues, object comparisonValues)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(VarianceMath.ActualAboveBase(UdfValues.ToNumbers(comparisonValues), UdfValues.ToNumbers(baseValues))));
        }

        /// <summary>
        /// The visible bounds of the horizontal integrated variance chart as one column
        /// {max; min}; its hidden scatter series spans the value axis with it.
        /// </summary>
        public static object VarianceACTHSeriesMax(object visibleMax, object visibleMin)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(new double?[] { UdfValues.ToNumbers(visibleMax).FirstOrDefault(), UdfValues.ToNumbers(visibleMin).FirstOrDefault() }));
        }

        /// <summary>
        /// A line of the area chart. A blank cell is 0 when blanks are shown, and #N/A (the line
        /// runs on over it) when they are not.
        /// </summary>
        public static object AreaBlanks(object values, bool showBlanks)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(VarianceMath.Blanks(UdfValues.ToNumbers(values), showBlanks)));
        }

        /// <summary>
        /// The band where the comparison is above the base (its height), 0 elsewhere, so the
        /// stacked area stays closed.
        /// </summary>
        public static object AreaPositive(object baseValues, object comparisonValues)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(VarianceMath.Band(UdfValues.ToNumbers(baseValues), UdfValues.ToNumbers(comparisonValues))));
        }

        /// <summary>
        /// The band where the comparison is below the base, as a negative height, 0 elsewhere:
        /// stacked on the base and the positive band, it reaches down to the comparison.
        /// </summary>
        public static object AreaNegative(object baseValues, object comparisonValues)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(VarianceMath.Band(UdfValues.ToNumbers(comparisonValues), UdfValues.ToNumbers(baseValues)).Select(v => -v).ToArray()));
        }

        /// <summary>
        /// The deviations of one sign as an area from 0, with 0 for the other sign and for
        /// categories without a deviation.
        /// </summary>
        public static object AreaPlusMinus(object baseValues, object comparisonValues, bool absolute, bool positive)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var deviations = VarianceMath.Deviations(UdfValues.ToNumbers(baseValues), UdfValues.ToNumbers(comparisonValues), absolute);
                return UdfValues.ToColumn(VarianceMath.Blanks(positive ? VarianceMath.Positive(deviations) : VarianceMath.Negative(deviations), true));
            });
        }

        /// <summary>
        /// An end of a difference highlight on a PlusMinus chart: the deviation at the chosen
        /// category (the <paramref name="index"/>-th one with that text), #N/A when there is none.
        /// </summary>
        public static object PlusMinusDifferenceY(object categories, object baseValues, object comparisonValues, object category, double index, bool absolute)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.At(VarianceMath.Deviations(UdfValues.ToNumbers(baseValues), UdfValues.ToNumbers(comparisonValues), absolute),
                DifferencePosition(categories, comparisonValues, category, index)));
        }

        /// <summary>
        /// An end of a difference highlight on an integrated variance chart: the top of the
        /// category's stack, the larger of base and actual.
        /// </summary>
        public static object VarianceActHDifferenceY(object categories, object baseValues, object comparisonValues, object category, double index)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.At(VarianceMath.Pairs(UdfValues.ToNumbers(baseValues), UdfValues.ToNumbers(comparisonValues),
                (b, c) => c == null ? null : b == null ? c : Math.Max(b.Value, c.Value)), DifferencePosition(categories, comparisonValues, category, index)));
        }

        /// <summary>
        /// An end of a difference highlight on a variance area chart: the comparison at the
        /// chosen category, or with <paramref name="plusMinus"/> the deviation.
        /// </summary>
        public static object VarianceAreaDifferenceY(object categories, object baseValues, object comparisonValues, object category, double index, bool plusMinus, bool absolute)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var comparison = UdfValues.ToNumbers(comparisonValues);
                var values = plusMinus ? VarianceMath.Deviations(UdfValues.ToNumbers(baseValues), comparison, absolute) : comparison;
                return UdfValues.At(values, DifferencePosition(categories, comparisonValues, category, index));
            });
        }

        /// <summary>
        /// The 0-based position of a difference highlight's category in the values, or -1.
        /// </summary>
        private static int DifferencePosition(object categories, object values, object category, double index)
        {
            var valuesArray = DataHandler.ToArray(values);
            var dh = new DataHandler(valuesArray);
            var position = Helpers.DifferenceHighlight.DifferenceHighlightHelper.GetDifferenceHighlightHelper(DataHandler.ToArray(categories), valuesArray,
                CategoryText(category) ?? string.Empty, (int)index, dh).GetDifferenceHighlightValueIndex();
            return position < 0 || position >= dh.Count ? -1 : position;
        }

        /// <summary>
        /// Turns worksheet-function arguments into numbers and numbers back into a result column.
        /// </summary>
        internal static class UdfValues
        {
            /// <summary>
            /// The values of a range (by rows, so a row or a column gives its cells in order) or of
            /// a single value. Blanks, texts and errors become null.
            /// </summary>
            internal static double?[] ToNumbers(object values)
            {
                var array = values as Array;
                if (array == null)
                {
                    return new[] { DataHandler.ToDouble(values) };
                }
                return array.Cast<object>().Select(DataHandler.ToDouble).ToArray();
            }

            /// <summary>
            /// The value at a 0-based position, #N/A when there is none.
            /// </summary>
            internal static object At(double?[] values, int position)
            {
                return position >= 0 && position < values.Length && values[position] != null ? (object)values[position].Value : DataHandler.NA;
            }

            /// <summary>
            /// One value per row; null becomes #N/A. An empty list gives a single #N/A.
            /// </summary>
            internal static object[,] ToColumn(double?[] values)
            {
                var result = new object[Math.Max(values.Length, 1), 1];
                result[0, 0] = DataHandler.NA;
                for (var i = 0; i < values.Length; i++)
                {
                    result[i, 0] = values[i].HasValue ? (object)values[i].Value : DataHandler.NA;
                }
                return result;
            }
        }

        /// <summary>
        /// The arithmetic of the variance functions, kept apart from Excel's argument types.
        /// A null stands for a category without a point.
        /// </summary>
        internal static class VarianceMath
        {
            /// <summary>
            /// comparison - base when absolute; else (comparison - base) / |base| in percent. No
            /// deviation when either value is blank, nor a relative one on a base of 0.
            /// </summary>
            internal static double? Deviation(double? baseValue, double? comparison, bool absolute)
            {
                if (baseValue == null || comparison == null)
                {
                    return null;
                }
                var difference = comparison.Value - baseValue.Value;
                if (absolute)
                {
                    return difference;
                }
                if (baseValue.Value == 0)
                {
                    return null;
                }
                return difference / Math.Abs(baseValue.Value) * 100;
            }

            internal static double?[] Deviations(double?[] baseValues, double?[] comparisonValues, bool absolute)
            {
                return Pairs(baseValues, comparisonValues, (b, c) => Deviation(b, c, absolute));
            }

            /// <summary>
            /// A zero deviation counts as positive, so it still gets its label.
            /// </summary>
            internal static double?[] Positive(double?[] deviations)
            {
                return deviations.Select(d => d >= 0 ? d : null).ToArray();
            }

            internal static double?[] Negative(double?[] deviations)
            {
                return deviations.Select(d => d < 0 ? d : null).ToArray();
            }

            /// <summary>
            /// Holds each value within [minLimit, maxLimit]. A maxLimit of 0 or less and a minLimit
            /// of 0 or more mean no limit on that side.
            /// </summary>
            internal static double?[] Limit(double?[] values, double minLimit, double maxLimit)
            {
                return values.Select(v =>
                {
                    if (v == null)
                    {
                        return v;
                    }
                    if (maxLimit > 0 && v > maxLimit)
                    {
                        return maxLimit;
                    }
                    if (minLimit < 0 && v < minLimit)
                    {
                        return minLimit;
                    }
                    return v;
                }).ToArray();
            }

            internal static double?[] DotPositions(int count, bool vertical)
            {
                return Enumerable.Range(1, count).Select(i => (double?)(vertical ? count - i + 0.5 : i)).ToArray();
            }

            internal static double?[] ActualPart(double?[] baseValues, double?[] comparisonValues)
            {
                return Pairs(baseValues, comparisonValues, (b, c) => c == null ? null : b == null ? c : Math.Min(b.Value, c.Value));
            }

            /// <summary>
            /// upper - lower where upper is above lower; null elsewhere and where either is blank.
            /// </summary>
            internal static double?[] ActualAboveBase(double?[] lower, double?[] upper)
            {
                return Pairs(lower, upper, (l, u) => l != null && u != null && u > l ? u - l : null);
            }

            /// <summary>
            /// upper - lower where upper is above lower, else 0.
            /// </summary>
            internal static double?[] Band(double?[] lower, double?[] upper)
            {
                return Pairs(lower, upper, (l, u) => l != null && u != null && u > l ? u - l : 0);
            }

            internal static double?[] Blanks(double?[] values, bool showBlanks)
            {
                return values.Select(v => v ?? (showBlanks ? 0 : (double?)null)).ToArray();
            }

            internal static double Max(IEnumerable<double?> values)
            {
                return values.Where(v => v != null).Select(v => v.Value).Concat(new[] { 0.0 }).Max();
            }

            internal static double Min(IEnumerable<double?> values)
            {
                return values.Where(v => v != null).Select(v => v.Value).Concat(new[] { 0.0 }).Min();
            }

            /// <summary>
            /// The bound of the values turned negative (the left side of a butterfly):
            /// max(0, -min(values)) or min(0, -max(values)).
            /// </summary>
            internal static double InvertedBound(double?[] values, bool max)
            {
                var inverted = values.Select(v => -v);
                return max ? Max(inverted) : Min(inverted);
            }

            /// <summary>
            /// Applies <paramref name="pair"/> to equal positions; the shorter list is padded with
            /// blanks.
            /// </summary>
            internal static double?[] Pairs(double?[] first, double?[] second, Func<double?, double?, double?> pair)
            {
                var count = Math.Max(first.Length, second.Length);
                var result = new double?[count];
                for (var i = 0; i < count; i++)
                {
                    result[i] = pair(i < first.Length ? first[i] : null, i < second.Length ? second[i] : null);
                }
                return result;
            }
        }
    }
}
