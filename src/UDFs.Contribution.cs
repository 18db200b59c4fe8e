using System;
using System.Collections.Generic;
using System.Linq;
using RalteTra.Helpers;
using ContributionSlice = RalteTra.VisualizationLogic.ContributionCumulative;

namespace RalteTra
{
    /// <summary>
    /// Worksheet functions of the contribution (waterfall), part-to-whole and butterfly charts,
    /// and the inverted bounds of the butterfly's left side.
    /// </summary>
    public partial class UDFs
    {
        /// <summary>
        /// The largest (<paramref name="max"/>) or smallest bound of all waterfall slices after
        /// the breaks, with 0.
        /// </summary>
        public static object ContributionCumulative(object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak, bool max)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var slices = ContributionSlices(values, baseValues, bridge, absolute, positiveBreak, negativeBreak);
                var bounds = slices.SelectMany(s => new double?[] { s.Min, s.Max });
                return (object)(max ? VarianceMath.Max(bounds) : VarianceMath.Min(bounds));
            });
        }

        /// <summary>
        /// The invisible part of each waterfall column, from 0 to the near end of its slice.
        /// </summary>
        public static object ContributionOffset(object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak)
        {
            return ContributionPart(values, baseValues, bridge, absolute, positiveBreak, negativeBreak, ContributionMath.Part.Offset);
        }

        /// <summary>
        /// The visible part of the rising steps (the upper part of a step across 0).
        /// </summary>
        public static object ContributionPositive(object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak)
        {
            return ContributionPart(values, baseValues, bridge, absolute, positiveBreak, negativeBreak, ContributionMath.Part.Positive);
        }

        /// <summary>
        /// The part below 0 of a rising step across 0.
        /// </summary>
        public static object ContributionReversedPositive(object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak)
        {
            return ContributionPart(values, baseValues, bridge, absolute, positiveBreak, negativeBreak, ContributionMath.Part.ReversedPositive);
        }

        /// <summary>
        /// The visible part of the falling steps (the upper part of a step across 0).
        /// </summary>
        public static object ContributionNegative(object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak)
        {
            return ContributionPart(values, baseValues, bridge, absolute, positiveBreak, negativeBreak, ContributionMath.Part.Negative);
        }

        /// <summary>
        /// The part below 0 of a falling step across 0.
        /// </summary>
        public static object ContributionReversedNegative(object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak)
        {
            return ContributionPart(values, baseValues, bridge, absolute, positiveBreak, negativeBreak, ContributionMath.Part.ReversedNegative);
        }

        /// <summary>
        /// The totals of a bridge (its first and last value) as whole columns from 0.
        /// </summary>
        public static object ContributionFix(object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak)
        {
            return ContributionPart(values, baseValues, bridge, absolute, positiveBreak, negativeBreak, ContributionMath.Part.Fix);
        }

        private static object ContributionPart(object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak, ContributionMath.Part part)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var slices = ContributionSlices(values, baseValues, bridge, absolute, positiveBreak, negativeBreak);
                return UdfValues.ToColumn(ContributionMath.Parts(slices, bridge, part));
            });
        }

        /// <summary>
        /// The waterfall slices as drawn: the steps of the values, filled cumulatively and cut by
        /// the breaks.
        /// </summary>
        private static List<ContributionSlice> ContributionSlices(object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak)
        {
            return ContributionMath.Break(ContributionMath.Slices(ContributionMath.Steps(UdfValues.ToNumbers(values), UdfValues.ToNumbers(baseValues), bridge, absolute), bridge), positiveBreak, negativeBreak);
        }

        /// <summary>
        /// The total of each category over the part-to-whole series; #N/A where all are blank.
        /// </summary>
        public static object PartToWholeSum(object series1, object series2 = null, object series3 = null, object series4 = null, object series5 = null, object series6 = null, object series7 = null, object series8 = null)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(PartToWholeMath.Sums(PartToWholeMath.Columns(series1, series2, series3, series4, series5, series6, series7, series8))));
        }

        /// <summary>
        /// The highest stack: the largest sum of the positive parts of a category, at least 0.
        /// </summary>
        public static object PartToWholeMax(object series1, object series2 = null, object series3 = null, object series4 = null, object series5 = null, object series6 = null, object series7 = null, object series8 = null)
        {
            return UDFWrapper.SafelyRunUdf(() => (object)VarianceMath.Max(PartToWholeMath.SignedSums(PartToWholeMath.Columns(series1, series2, series3, series4, series5, series6, series7, series8), true)));
        }

        /// <summary>
        /// The lowest stack: the smallest sum of the negative parts of a category, at most 0.
        /// </summary>
        public static object PartToWholeMin(object series1, object series2 = null, object series3 = null, object series4 = null, object series5 = null, object series6 = null, object series7 = null, object series8 = null)
        {
            return UDFWrapper.SafelyRunUdf(() => (object)VarianceMath.Min(PartToWholeMath.SignedSums(PartToWholeMath.Columns(series1, series2, series3, series4, series5, series6, series7, series8), false)));
        }

        /// <summary>
        /// The legend point of series <paramref name="index"/> (1-based): the middle of its part in
        /// the last (or first) category, #N/A in every other category.
        /// </summary>
        public static object PartToWholeLegend(double index, bool lastPoint, object series1, object series2 = null, object series3 = null, object series4 = null, object series5 = null, object series6 = null, object series7 = null, object series8 = null)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.ToColumn(PartToWholeMath.Legend(PartToWholeMath.Columns(series1, series2, series3, series4, series5, series6, series7, series8), (int)index - 1, lastPoint)));
        }

        /// <summary>
        /// An end of a difference highlight on a waterfall: the running total after the chosen
        /// category's step, as drawn after the breaks.
        /// </summary>
        public static object ContributionDifferenceY(object categories, object values, object baseValues, bool bridge, bool absolute, double positiveBreak, double negativeBreak, object category, double index)
        {
            return UDFWrapper.SafelyRunUdf(() =>
            {
                var slices = ContributionSlices(values, baseValues, bridge, absolute, positiveBreak, negativeBreak);
                var ends = slices.Select((s, i) => (double?)(ContributionMath.IsTotal(i, slices.Count, bridge) ? (s.Max > 0 ? s.Max : s.Min) : s.IsBaseValueMax ? s.Min : s.Max)).ToArray();
                return UdfValues.At(ends, DifferencePosition(categories, values, category, index));
            });
        }

        /// <summary>
        /// An end of a difference highlight on a part-to-whole chart: the total of the chosen
        /// category.
        /// </summary>
        public static object PartToWholeDifferenceY(object categories, object category, double index, object series1, object series2 = null, object series3 = null, object series4 = null, object series5 = null, object series6 = null, object series7 = null, object series8 = null)
        {
            return UDFWrapper.SafelyRunUdf(() => UdfValues.At(PartToWholeMath.Sums(PartToWholeMath.Columns(series1, series2, series3, series4, series5, series6, series7, series8)),
                DifferencePosition(categories, series1, category, index)));
        }

        /// <summary>
        /// The largest value of the inverted series: -min(values), at least 0.
        /// </summary>
        public static object MaxInv(object values)
        {
            return UDFWrapper.SafelyRunUdf(() => (object)VarianceMath.InvertedBound(UdfValues.ToNumbers(values), true));
        }

        /// <summary>
        /// The smallest value of the inverted series: -max(values), at most 0.
        /// </summary>
        public static object MinInv(object values)
        {
            return UDFWrapper.SafelyRunUdf(() => (object)VarianceMath.InvertedBound(UdfValues.ToNumbers(values), false));
        }

        /// <summary>
        /// The waterfall arithmetic: steps, the cumulative slices each step fills, breaks, and the
        /// stacked parts that draw each slice.
        /// </summary>
        internal static class ContributionMath
        {
            internal enum Part
            {
                Offset,
                Positive,
                ReversedPositive,
                Negative,
                ReversedNegative,
                Fix
            }

            /// <summary>
            /// The steps of the waterfall. With base values (a deviation waterfall) each step is
            /// comparison - base; else the values themselves. Relative steps are percentages of the
            /// base total (deviation), of the first total (bridge) or of the total (structure).
            /// Blanks are steps of 0.
            /// </summary>
            internal static double[] Steps(double?[] values, double?[] baseValues, bool bridge, bool absolute)
            {
                var deviation = baseValues.Any(b => b != null);
                var steps = deviation
                    ? VarianceMath.Pairs(baseValues, values, (b, c) => (c ?? 0) - (b ?? 0)).Select(v => v.Value).ToArray()
                    : values.Select(v => v ?? 0).ToArray();
                if (absolute || steps.Length == 0)
                {
                    return steps;
                }
                var whole = Math.Abs(deviation ? baseValues.Sum(b => b ?? 0) : bridge ? steps[0] : steps.Sum());
                return steps.Select(s => whole == 0 ? 0 : s / whole * 100).ToArray();
            }

            /// <summary>
            /// The slice each step fills, from the running total before it to the one after it.
            /// In a bridge the first and last values are totals, filled from 0; the running total
            /// starts at the first one. IsBaseValueMax is true for a falling step.
            /// </summary>
            internal static List<ContributionSlice> Slices(double[] steps, bool bridge)
            {
                var slices = new List<ContributionSlice>();
                var cumulative = 0.0;
                for (var i = 0; i < steps.Length; i++)
                {
                    var start = IsTotal(i, steps.Length, bridge) ? 0 : cumulative;
                    var end = start + steps[i];
                    slices.Add(new ContributionSlice { Min = Math.Min(start, end), Max = Math.Max(start, end), IsBaseValueMax = end < start });
                    cumulative = end;
                }
                return slices;
            }

            internal static bool IsTotal(int index, int count, bool bridge)
            {
                return bridge && (index == 0 || index == count - 1);
            }

            /// <summary>
            /// The range of the running totals, which a break may cut away: Min and Max of the
            /// totals after each step, and whether the first of them is the largest.
            /// </summary>
            internal static ContributionSlice Range(double[] steps, bool bridge)
            {
                var slices = Slices(steps, bridge);
                if (slices.Count == 0)
                {
                    return new ContributionSlice();
                }
                var levels = slices.Select(s => s.IsBaseValueMax ? s.Min : s.Max).ToList();
                return new ContributionSlice { Min = levels.Min(), Max = levels.Max(), IsBaseValueMax = levels[0] >= levels.Max() };
            }

            /// <summary>
            /// Cuts the axis between 0 and the breaks: a bound above a positive break moves down by
            /// it, one between 0 and the break goes to 0; the same below a negative break. A break
            /// of 0 cuts nothing.
            /// </summary>
            internal static List<ContributionSlice> Break(List<ContributionSlice> slices, double positiveBreak, double negativeBreak)
            {
                Func<double, double> cut = v =>
                    v > 0 && positiveBreak > 0 ? Math.Max(v - positiveBreak, 0) :
                    v < 0 && negativeBreak < 0 ? Math.Min(v - negativeBreak, 0) : v;
                return slices.Select(s => new ContributionSlice { Min = cut(s.Min), Max = cut(s.Max), IsBaseValueMax = s.IsBaseValueMax }).ToList();
            }

            /// <summary>
            /// One stacked part of every slice (null where the part is empty). A slice on one side
            /// of 0 is an invisible offset from 0 to its near end plus the visible rest; a slice
            /// across 0 is two visible parts, one per side. Totals are one whole column.
            /// </summary>
            internal static double?[] Parts(List<ContributionSlice> slices, bool bridge, Part part)
            {
                var result = new double?[slices.Count];
                for (var i = 0; i < slices.Count; i++)
                {
                    var slice = slices[i];
                    var total = IsTotal(i, slices.Count, bridge);
                    var across = slice.Min < 0 && slice.Max > 0;
                    var rising = !slice.IsBaseValueMax;
                    switch (part)
                    {
                        case Part.Fix:
                            result[i] = total ? (double?)(slice.Max > 0 ? slice.Max : slice.Min) : null;
                            break;
                        case Part.Offset:
                            result[i] = total || across ? null : (double?)(slice.Min >= 0 ? slice.Min : slice.Max);
                            break;
                        case Part.Positive:
                        case Part.Negative:
                            if (!total && rising == (part == Part.Positive))
                            {
                                result[i] = across ? slice.Max : slice.Min >= 0 ? slice.Max - slice.Min : slice.Min - slice.Max;
                            }
                            break;
                        case Part.ReversedPositive:
                        case Part.ReversedNegative:
                            if (!total && across && rising == (part == Part.ReversedPositive))
                            {
                                result[i] = slice.Min;
                            }
                            break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The part-to-whole arithmetic over up to 8 series, one value per category each.
        /// </summary>
        internal static class PartToWholeMath
        {
            /// <summary>
            /// The numbers of each given series; a missing argument (one blank value) is left out.
            /// </summary>
            internal static List<double?[]> Columns(params object[] series)
            {
                return series.Select(UdfValues.ToNumbers).Where(s => s.Length > 1 || s.Any(v => v != null)).ToList();
            }

            internal static double?[] Sums(List<double?[]> columns)
            {
                return Enumerable.Range(0, Count(columns)).Select(i =>
                {
                    var values = columns.Select(c => At(c, i)).Where(v => v != null).ToList();
                    return values.Count == 0 ? null : (double?)values.Sum();
                }).ToArray();
            }

            /// <summary>
            /// Per category, the sum of the positive parts (or of the negative ones): the height
            /// of the stack above (or below) 0.
            /// </summary>
            internal static double?[] SignedSums(List<double?[]> columns, bool positive)
            {
                return Enumerable.Range(0, Count(columns)).Select(i =>
                    (double?)columns.Select(c => At(c, i) ?? 0).Where(v => positive ? v > 0 : v < 0).Sum()).ToArray();
            }

            /// <summary>
            /// The middle of part <paramref name="seriesIndex"/> (0-based) in the last or first
            /// category, stacked on the parts before it of the same sign; null elsewhere.
            /// </summary>
            internal static double?[] Legend(List<double?[]> columns, int seriesIndex, bool lastPoint)
            {
                var count = Count(columns);
                var result = new double?[count];
                if (count == 0 || seriesIndex < 0 || seriesIndex >= columns.Count)
                {
                    return result;
                }
                var point = lastPoint ? count - 1 : 0;
                var value = At(columns[seriesIndex], point) ?? 0;
                var below = columns.Take(seriesIndex).Select(c => At(c, point) ?? 0).Where(v => value < 0 ? v < 0 : v > 0).Sum();
                result[point] = below + value / 2;
                return result;
            }

            private static int Count(List<double?[]> columns)
            {
                return columns.Count == 0 ? 0 : columns.Max(c => c.Length);
            }

            private static double? At(double?[] column, int index)
            {
                return index < column.Length ? column[index] : null;
            }
        }
    }
}
