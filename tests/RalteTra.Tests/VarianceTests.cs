using System.Linq;
using RalteTra.DataParsing.UDFDataHandling;
using Xunit;
using VarianceMath = RalteTra.UDFs.VarianceMath;
using UdfValues = RalteTra.UDFs.UdfValues;

namespace RalteTra.Tests
{
    public class VarianceTests
    {
        [Fact]
        public void PlusMinusFunctionsSplitTheDeviationsBySign()
        {
            var baseValues = new object[,] { { 100.0 }, { 100.0 }, { null } };
            var actual = new object[,] { { 110.0 }, { 90.0 }, { 5.0 } };

            var positive = (object[,])UDFs.PlusMinusPositive(baseValues, actual, false);
            var negative = (object[,])UDFs.PlusMinusNegative(baseValues, actual, false);

            Assert.Equal(new object[] { 10.0, DataHandler.NA, DataHandler.NA }, positive.Cast<object>());
            Assert.Equal(new object[] { DataHandler.NA, -10.0, DataHandler.NA }, negative.Cast<object>());
        }

        [Fact]
        public void AbsoluteDeviationIsComparisonMinusBase()
        {
            Assert.Equal(20, VarianceMath.Deviation(100, 120, true));
            Assert.Equal(-20, VarianceMath.Deviation(100, 80, true));
        }

        [Fact]
        public void RelativeDeviationIsInPercentOfTheBaseSize()
        {
            Assert.Equal(-25, VarianceMath.Deviation(200, 150, false));
            Assert.Equal(50, VarianceMath.Deviation(-100, -50, false));
        }

        [Fact]
        public void BaseOfZeroHasNoRelativeDeviation()
        {
            Assert.Null(VarianceMath.Deviation(0, 5, false));
            Assert.Equal(5, VarianceMath.Deviation(0, 5, true));
        }

        [Fact]
        public void BlanksHaveNoDeviation()
        {
            Assert.Null(VarianceMath.Deviation(null, 5, true));
            Assert.Null(VarianceMath.Deviation(5, null, false));
        }

        [Fact]
        public void ZeroDeviationGoesToThePositiveSeries()
        {
            var deviations = new double?[] { 0, -1, 2 };

            Assert.Equal(new double?[] { 0, null, 2 }, VarianceMath.Positive(deviations));
            Assert.Equal(new double?[] { null, -1, null }, VarianceMath.Negative(deviations));
        }

        [Fact]
        public void OutliersAreHeldAtTheLimits()
        {
            Assert.Equal(new double?[] { 4, -3, 2, null }, VarianceMath.Limit(new double?[] { 5, -7, 2, null }, -3, 4));
            Assert.Equal(new double?[] { 5, -7 }, VarianceMath.Limit(new double?[] { 5, -7 }, 0, 0));
        }

        [Fact]
        public void BlanksAndTextsAreNoNumbersAndNoPointBecomesNA()
        {
            Assert.Equal(new double?[] { null, null, 2, null }, UdfValues.ToNumbers(new object[,] { { "" }, { "x" }, { 2.0 }, { null } }));

            var column = UdfValues.ToColumn(new double?[] { 1, null });

            Assert.Equal(1.0, column[0, 0]);
            Assert.Equal(DataHandler.NA, column[1, 0]);
        }

        [Fact]
        public void IntegratedVarianceStacksActualAndDeviation()
        {
            var baseValues = new double?[] { 100, 100, null };
            var actual = new double?[] { 120, 80, 50 };

            Assert.Equal(new double?[] { 100, 80, 50 }, VarianceMath.ActualPart(baseValues, actual));
            Assert.Equal(new double?[] { 20, null, null }, VarianceMath.ActualAboveBase(baseValues, actual));
            Assert.Equal(new double?[] { null, 20, null }, VarianceMath.ActualAboveBase(actual, baseValues));
        }

        [Fact]
        public void AreaBandsAreZeroWhereTheyAreEmpty()
        {
            Assert.Equal(new double?[] { 5, 0, 0 }, VarianceMath.Band(new double?[] { 10, 10, null }, new double?[] { 15, 5, 3 }));
        }

        [Fact]
        public void BlanksAreZeroWhenShownAndLeftOutOtherwise()
        {
            Assert.Equal(new double?[] { 0, 1 }, VarianceMath.Blanks(new double?[] { null, 1 }, true));
            Assert.Equal(new double?[] { null, 1 }, VarianceMath.Blanks(new double?[] { null, 1 }, false));
        }

        [Fact]
        public void DotsStandAtTheCategoryPositions()
        {
            Assert.Equal(new double?[] { 1, 2, 3 }, VarianceMath.DotPositions(3, false));
            Assert.Equal(new double?[] { 2.5, 1.5, 0.5 }, VarianceMath.DotPositions(3, true));
        }
    }
}
