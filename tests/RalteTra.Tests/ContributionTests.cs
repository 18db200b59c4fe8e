using System.Collections.Generic;
using System.Linq;
using RalteTra.VisualizationLogic;
using Xunit;
using ContributionMath = RalteTra.UDFs.ContributionMath;
using PartToWholeMath = RalteTra.UDFs.PartToWholeMath;
using VarianceMath = RalteTra.UDFs.VarianceMath;

namespace RalteTra.Tests
{
    public class ContributionTests
    {
        private static readonly double?[] NoBase = { null };

        private static string Describe(IEnumerable<ContributionCumulative> slices)
        {
            return string.Join(" ", slices.Select(s => $"[{s.Min},{s.Max}{(s.IsBaseValueMax ? " down" : "")}]"));
        }

        [Fact]
        public void EachStepFillsTheSliceFromTheRunningTotal()
        {
            var slices = ContributionMath.Slices(ContributionMath.Steps(new double?[] { 10, -3, null, 5 }, NoBase, false, true), false);

            Assert.Equal("[0,10] [7,10 down] [7,7] [7,12]", Describe(slices));
        }

        [Fact]
        public void WaterfallFunctionsDrawTheSlices()
        {
            var values = new object[,] { { 10.0 }, { -3.0 } };

            Assert.Equal(new object[] { 0.0, 7.0 }, ((object[,])UDFs.ContributionOffset(values, "", false, true, 0, 0)).Cast<object>());
            Assert.Equal(12.0, UDFs.ContributionCumulative(new object[,] { { 10.0 }, { 2.0 } }, "", false, true, 0, 0, true));
        }

        [Fact]
        public void DeviationStepsAreComparisonMinusBase()
        {
            var comparison = new double?[] { 12, 8 };
            var baseValues = new double?[] { 10, 10 };

            Assert.Equal(new double[] { 2, -2 }, ContributionMath.Steps(comparison, baseValues, false, true));
            Assert.Equal(new double[] { 10, -10 }, ContributionMath.Steps(comparison, baseValues, false, false));
        }

        [Fact]
        public void BridgeRunsFromOneTotalToTheNext()
        {
            var slices = ContributionMath.Slices(new double[] { 100, 20, -30, 90 }, true);

            Assert.Equal("[0,100] [100,120] [90,120 down] [0,90]", Describe(slices));
            Assert.Equal(new double?[] { 100, null, null, 90 }, ContributionMath.Parts(slices, true, ContributionMath.Part.Fix));
            Assert.Equal(new double?[] { null, 100, 90, null }, ContributionMath.Parts(slices, true, ContributionMath.Part.Offset));
            Assert.Equal(new double?[] { null, 20, null, null }, ContributionMath.Parts(slices, true, ContributionMath.Part.Positive));
            Assert.Equal(new double?[] { null, null, 30, null }, ContributionMath.Parts(slices, true, ContributionMath.Part.Negative));
        }

        [Fact]
        public void StepBelowZeroHangsFromItsOffset()
        {
            var slices = ContributionMath.Slices(new double[] { -5, -3 }, false);

            Assert.Equal(new double?[] { 0, -5 }, ContributionMath.Parts(slices, false, ContributionMath.Part.Offset));
            Assert.Equal(new double?[] { -5, -3 }, ContributionMath.Parts(slices, false, ContributionMath.Part.Negative));
        }

        [Fact]
        public void StepAcrossZeroIsTwoVisibleParts()
        {
            var slices = ContributionMath.Slices(new double[] { 5, -8 }, false);

            Assert.Equal(new double?[] { 0, null }, ContributionMath.Parts(slices, false, ContributionMath.Part.Offset));
            Assert.Equal(new double?[] { null, 5 }, ContributionMath.Parts(slices, false, ContributionMath.Part.Negative));
            Assert.Equal(new double?[] { null, -3 }, ContributionMath.Parts(slices, false, ContributionMath.Part.ReversedNegative));
        }

        [Fact]
        public void BreakCutsTheAxisBetweenZeroAndTheBreak()
        {
            var slices = ContributionMath.Slices(new double[] { 100, 20, -150 }, false);

            Assert.Equal("[0,20] [20,40] [-30,40 down]", Describe(ContributionMath.Break(slices, 80, 0)));
            Assert.Equal("[0,100] [100,120] [-20,120 down]", Describe(ContributionMath.Break(slices, 0, -10)));
        }

        [Fact]
        public void RangeOfTheRunningTotalsProposesTheBreak()
        {
            var range = ContributionMath.Range(new double[] { 100, -10, -5 }, false);

            Assert.Equal(85, range.Min);
            Assert.Equal(100, range.Max);
            Assert.True(range.IsBaseValueMax);
        }

        [Fact]
        public void PartToWholeSumsAndStacksPerCategory()
        {
            var columns = PartToWholeMath.Columns(new object[,] { { 1.0 }, { -2.0 }, { null } }, new object[,] { { 3.0 }, { 4.0 }, { null } }, null, null);

            Assert.Equal(2, columns.Count);
            Assert.Equal(new double?[] { 4, 2, null }, PartToWholeMath.Sums(columns));
            Assert.Equal(new double?[] { 4, 4, 0 }, PartToWholeMath.SignedSums(columns, true));
            Assert.Equal(new double?[] { 0, -2, 0 }, PartToWholeMath.SignedSums(columns, false));
        }

        [Fact]
        public void PartToWholeLegendStandsInTheMiddleOfItsPart()
        {
            var columns = new List<double?[]> { new double?[] { 1, 2 }, new double?[] { 3, 4 } };

            Assert.Equal(new double?[] { null, 4 }, PartToWholeMath.Legend(columns, 1, true));
            Assert.Equal(new double?[] { 0.5, null }, PartToWholeMath.Legend(columns, 0, false));
        }

        [Fact]
        public void ButterflyLeftSideRunsBelowZeroAndTheRightSideAbove()
        {
            var baseValues = new double?[] { 3, 7, null };

            Assert.Equal(-7, VarianceMath.InvertedBound(baseValues, false));
            Assert.Equal(0, VarianceMath.InvertedBound(baseValues, true));
            Assert.Equal(5, VarianceMath.Max(new double?[] { 2, 5 }));
        }
    }
}
