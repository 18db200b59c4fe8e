/*
 * Tests the worksheet functions that feed waterfall, bridge, deviation, part-to-whole and
 * butterfly charts. A contribution chart stacks helper series: an offset, then positive, negative,
 * fixed and reversed parts. These tests pin what each series holds per category for the same
 * input, and the axis bounds from ContributionCumulative. NA marks a point that is not drawn.
 * After the values come a base (empty text for none), a bridge flag, an absolute flag, and two
 * breaks, one above zero and one below.
 */
using System.Linq;
using RalteTra.DataParsing.UDFDataHandling;
using Xunit;

namespace RalteTra.Tests
{
    public class ContributionTests
    {
        /// <summary>
        /// This is the same object the functions return, so the expected arrays compare equal to
        /// their NA entries.
        /// </summary>
        private static readonly object NA = DataHandler.NA;

        [Fact]
        public void WaterfallDrawsEachStepFromTheRunningTotal()
        {
            // Running totals 10, 7, 7 (a blank is a step of 0) and 12.
            var values = new object[,] { { 10.0 }, { -3.0 }, { null }, { 5.0 } };

            // The offset is the lower end of each bar: 0 for the first, then 7 for the -3 step
            // (drawn 7..10), for the blank step and for +5 (drawn 7..12).
            Assert.Equal(new object[] { 0.0, 7.0, 7.0, 7.0 }, ((object[,])UDFs.ContributionOffset(values, "", false, true, 0, 0)).Cast<object>());
            // A blank gives a zero-height positive point rather than NA, and the negative step is
            // shown as its size 3. Fix stays NA because a plain waterfall has no totals.
            Assert.Equal(new object[] { 10.0, NA, 0.0, 5.0 }, ((object[,])UDFs.ContributionPositive(values, "", false, true, 0, 0)).Cast<object>());
            Assert.Equal(new object[] { NA, 3.0, NA, NA }, ((object[,])UDFs.ContributionNegative(values, "", false, true, 0, 0)).Cast<object>());
            Assert.Equal(new object[] { NA, NA, NA, NA }, ((object[,])UDFs.ContributionFix(values, "", false, true, 0, 0)).Cast<object>());
            // True gives the upper bound, the highest running total 12. False gives 0, since the
            // start at 0 lies below every running total.
            Assert.Equal(12.0, UDFs.ContributionCumulative(values, "", false, true, 0, 0, true));
            Assert.Equal(0.0, UDFs.ContributionCumulative(values, "", false, true, 0, 0, false));
        }

        [Fact]
        public void BridgeRunsFromOneTotalToTheNext()
        {
            var values = new object[,] { { 200.0 }, { 20.0 }, { -30.0 }, { 190.0 } };

            // The first and last values are totals drawn from 0. Between them, +20 stands on 200,
            // and -30 hangs from the running total 220 down to 190.
            Assert.Equal(new object[] { 200.0, NA, NA, 190.0 }, ((object[,])UDFs.ContributionFix(values, "", true, true, 0, 0)).Cast<object>());
            Assert.Equal(new object[] { NA, 200.0, 190.0, NA }, ((object[,])UDFs.ContributionOffset(values, "", true, true, 0, 0)).Cast<object>());
            Assert.Equal(new object[] { NA, 20.0, NA, NA }, ((object[,])UDFs.ContributionPositive(values, "", true, true, 0, 0)).Cast<object>());
            Assert.Equal(new object[] { NA, NA, 30.0, NA }, ((object[,])UDFs.ContributionNegative(values, "", true, true, 0, 0)).Cast<object>());
            // Relative steps of a bridge are in percent of its first total.
            Assert.Equal(new object[] { 100.0, NA, NA, 95.0 }, ((object[,])UDFs.ContributionFix(values, "", true, false, 0, 0)).Cast<object>());
            // Relative bridge steps are percentages of the first total 200, so the step of 20
            // becomes 10.
            Assert.Equal(new object[] { NA, 10.0, NA, NA }, ((object[,])UDFs.ContributionPositive(values, "", true, false, 0, 0)).Cast<object>());
        }

        [Fact]
        public void DeviationStepsAreComparisonMinusBaseAndRelativeToTheBaseTotal()
        {
            var comparison = new object[,] { { 12.0 }, { 8.0 } };
            var baseValues = new object[,] { { 10.0 }, { 10.0 } };

            // Each step is comparison minus base for its category: 12 - 10 = 2 rises, and 8 - 10 =
            // -2 falls, shown as size 2.
            Assert.Equal(new object[] { 2.0, NA }, ((object[,])UDFs.ContributionPositive(comparison, baseValues, false, true, 0, 0)).Cast<object>());
            Assert.Equal(new object[] { NA, 2.0 }, ((object[,])UDFs.ContributionNegative(comparison, baseValues, false, true, 0, 0)).Cast<object>());
            // Relative steps divide by the base total 10 + 10 = 20, so a step of 2 becomes 10
            // percent.
            Assert.Equal(new object[] { 10.0, NA }, ((object[,])UDFs.ContributionPositive(comparison, baseValues, false, false, 0, 0)).Cast<object>());
            Assert.Equal(new object[] { NA, 10.0 }, ((object[,])UDFs.ContributionNegative(comparison, baseValues, false, false, 0, 0)).Cast<object>());
        }

        [Fact]
        public void StepsBelowZeroHangFromTheirOffsetAndAStepAcrossZeroIsTwoParts()
        {
            // Running totals -5, -8, 2 (rising across 0) and -4 (falling across 0).
            var values = new object[,] { { -5.0 }, { -3.0 }, { 10.0 }, { -6.0 } };

            // Bars below zero hang from their offset: the first runs from 0 down to -5 and the
            // second from -5 down to -8. The negative series keeps those values signed, as -5 and
            // -3.
            Assert.Equal(new object[] { 0.0, -5.0, NA, NA }, ((object[,])UDFs.ContributionOffset(values, "", false, true, 0, 0)).Cast<object>());
            Assert.Equal(new object[] { -5.0, -3.0, NA, 2.0 }, ((object[,])UDFs.ContributionNegative(values, "", false, true, 0, 0)).Cast<object>());
            // The falling step from 2 to -4 splits into 2 above zero in the negative series and -4
            // below zero in the reversed negative series.
            Assert.Equal(new object[] { NA, NA, NA, -4.0 }, ((object[,])UDFs.ContributionReversedNegative(values, "", false, true, 0, 0)).Cast<object>());
            // The rising step from -8 to 2 splits the same way: 2 above zero in the positive
            // series and -8 below zero in the reversed positive series, with no offset.
            Assert.Equal(new object[] { NA, NA, 2.0, NA }, ((object[,])UDFs.ContributionPositive(values, "", false, true, 0, 0)).Cast<object>());
            Assert.Equal(new object[] { NA, NA, -8.0, NA }, ((object[,])UDFs.ContributionReversedPositive(values, "", false, true, 0, 0)).Cast<object>());
        }

        [Fact]
        public void BreakCutsTheAxisBetweenZeroAndTheBreak()
        {
            // Slices 0..100, 100..120 and -30..120; a break at 80 leaves 0..20, 20..40 and -30..40.
            var values = new object[,] { { 100.0 }, { 20.0 }, { -150.0 } };

            // With a break at 80, values above it drop by 80, so the second bar's lower end 100
            // becomes 20. The third bar crosses zero and has no offset.
            Assert.Equal(new object[] { 0.0, 20.0, NA }, ((object[,])UDFs.ContributionOffset(values, "", false, true, 80, 0)).Cast<object>());
            // The top 120 becomes 40 and the bottom -30 is untouched. A break of -10 below zero
            // instead moves -30 up to -20.
            Assert.Equal(40.0, UDFs.ContributionCumulative(values, "", false, true, 80, 0, true));
            Assert.Equal(-30.0, UDFs.ContributionCumulative(values, "", false, true, 80, 0, false));
            Assert.Equal(-20.0, UDFs.ContributionCumulative(values, "", false, true, 0, -10, false));
            Assert.Equal(new object[] { NA, NA, -20.0 }, ((object[,])UDFs.ContributionReversedNegative(values, "", false, true, 0, -10)).Cast<object>());
            // A bound between 0 and the break goes to 0: 50..100 becomes 0..20.
            Assert.Equal(new object[] { 0.0, 0.0 }, ((object[,])UDFs.ContributionOffset(new object[,] { { 100.0 }, { -50.0 } }, "", false, true, 80, 0)).Cast<object>());
        }

        [Fact]
        public void PartToWholeSumsPerCategoryAndStacksEachSignApart()
        {
            var first = new object[,] { { 1.0 }, { -2.0 }, { null } };
            var second = new object[,] { { 3.0 }, { 6.0 }, { null } };

            // Sums are taken per category across series, and a category whose cells are all blank
            // gives NA, not 0.
            Assert.Equal(new object[] { 4.0, 4.0, NA }, ((object[,])UDFs.PartToWholeSum(first, second)).Cast<object>());
            // Signs stack apart: the first category reaches 1 + 3 = 4 and the second 6, with its
            // -2 below zero. The top is therefore 6 and the bottom -2.
            Assert.Equal(6.0, UDFs.PartToWholeMax(first, second));
            Assert.Equal(-2.0, UDFs.PartToWholeMin(first, second));
        }

        [Fact]
        public void PartToWholeLegendStandsInTheMiddleOfItsPart()
        {
            var first = new object[,] { { -1.0 }, { 2.0 } };
            var second = new object[,] { { 3.0 }, { 4.0 } };

            // A legend point sits at the middle of its part. In the last category the second
            // series runs from 2 to 6, giving 4, and the first runs from 0 to 2, giving 1.
            Assert.Equal(new object[] { NA, 4.0 }, ((object[,])UDFs.PartToWholeLegend(2, true, first, second)).Cast<object>());
            Assert.Equal(new object[] { NA, 1.0 }, ((object[,])UDFs.PartToWholeLegend(1, true, first, second)).Cast<object>());
            // The negative part of the first series is not under the second one.
            Assert.Equal(new object[] { 1.5, NA }, ((object[,])UDFs.PartToWholeLegend(2, false, first, second)).Cast<object>());
        }

        [Fact]
        public void ButterflyLeftSideRunsBelowZero()
        {
            var baseValues = new object[,] { { 3.0 }, { 7.0 }, { null } };

            // Values are negated for the left side, so 3 and 7 become -3 and -7. The minimum is
            // -7, and the maximum stays 0 because none is positive.
            Assert.Equal(-7.0, UDFs.MinInv(baseValues));
            Assert.Equal(0.0, UDFs.MaxInv(baseValues));
            // A negative input turns positive: -4 becomes 4, which is above 0.
            Assert.Equal(4.0, UDFs.MaxInv(new object[,] { { -4.0 }, { 2.0 } }));
        }
    }
}
