/*
 * Checks the chart helper functions in UDFs against small grids of cells built inline, asserting
 * the numbers, label texts and NA gaps they return. Each test calls one or two functions and
 * flattens the result with Cast<object>(), so whole arrays compare in row-major order. NA is taken
 * from DataHandler, so the expected gaps are the same object the functions emit.
 */
using System.Linq;
using RalteTra.DataParsing.UDFDataHandling;
using Xunit;

namespace RalteTra.Tests
{
    public class UdfTests
    {
        /// <summary>
        /// Shared placeholder expected wherever a function leaves a point out of the chart.
        /// </summary>
        private static readonly object NA = DataHandler.NA;

        [Fact]
        public void ValueAxisBoundsAlwaysShowZero()
        {
            // Mixes a negative number with a null and a text cell; the expected maximum is 0.0,
            // not -3.0, so zero stays inside the axis range.
            var below = new object[,] { { -3.0 }, { null }, { "n/a" } };
            var across = new object[,] { { 5.0 }, { -7.0 } };

            Assert.Equal(0.0, UDFs.MaxFromScenarios(below));
            // With a second range both are combined: 5.0 comes from the second range as the
            // maximum and -7.0 as the minimum.
            Assert.Equal(5.0, UDFs.MaxFromScenarios(below, across));
            Assert.Equal(-7.0, UDFs.MinFromScenarios(below, across));
            // A range holding only 2.0 still gives a minimum of 0.0.
            Assert.Equal(0.0, UDFs.MinFromScenarios(new object[,] { { 2.0 } }));
            // The two results are 7.0 and 0.0, with the null argument yielding 0.0.
            Assert.Equal(new object[] { 7.0, 0.0 }, UDFs.TimeAndStructureMinMax(7.0, null).Cast<object>());
        }

        /// <summary>
        /// The expected offset is the label height over the plot height left after it: 15 × 100 /
        /// (200 − 15) = 15 × 100 / 185 ≈ 8.108 axis units, checked to six decimals.
        /// </summary>
        [Fact]
        public void LabelOffsetMakesRoomForTheOuterLabel()
        {
            // A column label is 1.5 font sizes high: 15 points of a 200 point plot over a span of 100.
            Assert.Equal(15.0 * 100 / 185, (double)UDFs.LabelOffset(0.0, 100.0, 200, 10, "#,##0", true, false, 0), 6);
            // With the outer-label flag off, no room is made.
            Assert.Equal(0.0, UDFs.LabelOffset(0.0, 100.0, 200, 10, "#,##0", false, false, 0));
            // A plot only 10 points high, the font size itself, gets no offset.
            Assert.Equal(0.0, UDFs.LabelOffset(0.0, 100.0, 10, 10, "#,##0", true, false, 0));
        }

        /// <summary>
        /// The span is 9 − (−5) = 14, and the offset again divides by the plot left after the
        /// label: 44 × 14 / (300 − 44) = 44 × 14 / 256 ≈ 2.406.
        /// </summary>
        [Fact]
        public void LabelOffsetOfABarChartFollowsTheLabelWidth()
        {
            // "|" stands for a double quote: -5 in 0"%" is "-5%", (3 + 1) x 0.55 x 10 = 22 points wide,
            // twice that with a factor of 1, over a span of 14 in a 300 point plot.
            Assert.Equal(44.0 * 14 / 256, (double)UDFs.LabelOffset(-5.0, 9.0, 300, 10, "0|%|", false, true, 1), 6);
        }

        [Fact]
        public void DifferenceLabelTexts()
        {
            var values = new object[,] { { 100.0 }, { 120.0 } };

            // Absolute difference 120 − 100 = 20 gets an explicit plus sign; on the next line the
            // sixth argument set to true reverses the sign to -20.
            Assert.Equal("+20", UDFs.DifferenceLabel(values, 100.0, 120.0, true, "0", false, false)[0, 0]);
            Assert.Equal("-20", UDFs.DifferenceLabel(values, 100.0, 120.0, true, "0", true, false)[0, 0]);
            // Relative difference 20 / 100 shown as +20.0%; with a "0%" format the percent sign
            // comes from the format, giving "+20%".
            Assert.Equal("+20.0%", UDFs.DifferenceLabel(values, 100.0, 120.0, false, "0.0", false, false)[0, 0]);
            Assert.Equal("+20%", UDFs.DifferenceLabel(values, 100.0, 120.0, false, "0%", false, false)[0, 0]);
            // From -100 to -150 is -50.0%, so the change is measured against the size of the base:
            // (−150 + 100) / 100.
            Assert.Equal("-50.0%", UDFs.DifferenceLabel(values, -100.0, -150.0, false, "0.0", false, false)[0, 0]);
            // A zero base gives no relative label, and a null base gives no label even for an
            // absolute difference.
            Assert.Equal(string.Empty, UDFs.DifferenceLabel(values, 0.0, 10.0, false, "0.0", false, false)[0, 0]);
            Assert.Equal(string.Empty, UDFs.DifferenceLabel(values, null, 10.0, true, "0", false, false)[0, 0]);
        }

        [Fact]
        public void HighlightsKeepOnlyTheHighlightedCategories()
        {
            // The date serial 45292.0 is matched by the text "45292", so a numeric category is
            // compared by its text form; "Jan" is not listed and becomes NA.
            var result = UDFs.Highlights(new object[,] { { "Jan" }, { "Feb" }, { 45292.0 } }, new object[,] { { 1.0 }, { 2.0 }, { 3.0 } },
                new object[,] { { "Feb" }, { "45292" } });

            Assert.Equal(new object[] { NA, 2.0, 3.0 }, result.Cast<object>());
        }

        [Fact]
        public void ArrowsRunFromBaseToComparisonAtTheirCategoryWithAGapAfterEach()
        {
            var baseValues = new object[,] { { 1.0 }, { 2.0 } };
            var comparison = new object[,] { { 3.0 }, { null } };

            // Each category takes three slots: base, comparison, gap. The second comparison is
            // null, so all three of its slots are NA.
            Assert.Equal(new object[] { 1.0, 3.0, NA, NA, NA, NA }, UDFs.TimeAndStructurePoint(baseValues, comparison).Cast<object>());
            // The base variant repeats each base value twice before the gap.
            Assert.Equal(new object[] { 1.0, 1.0, NA, 2.0, 2.0, NA }, UDFs.TimeAndStructurePointBase(baseValues).Cast<object>());
        }

        [Fact]
        public void StructureDotsStandFromTheTopDownWithTheAxisAtTheMinimum()
        {
            var categories = new object[,] { { "North" }, { "South" }, { "West" } };

            // Three categories get 2.5, 1.5, 0.5: the first at the top, each centred half a unit
            // inside its band.
            Assert.Equal(new object[] { 2.5, 1.5, 0.5 }, UDFs.TimeAndStructureDotYValues(categories).Cast<object>());
            // One copy of the fixed value per category.
            Assert.Equal(new object[] { -5.0, -5.0, -5.0 }, UDFs.FixedValueSeries(categories, -5.0).Cast<object>());
        }
    }
}
