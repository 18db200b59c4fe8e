/*
 * Checks the variance functions in UDFs, which compare a base column with an actual column row by
 * row and return chart series. Each test pairs two columns of equal length, some rows holding null
 * or text, and asserts every row of the result: a value where the row has a deviation of that
 * kind, NA or 0.0 where it has none. Results are cast to object[,] and flattened so whole columns
 * compare at once.
 */
using System.Linq;
using RalteTra.DataParsing.UDFDataHandling;
using Xunit;

namespace RalteTra.Tests
{
    public class VarianceTests
    {
        /// <summary>
        /// Shared placeholder expected for rows the chart leaves out.
        /// </summary>
        private static readonly object NA = DataHandler.NA;

        [Fact]
        public void PlusMinusFunctionsSplitTheDeviationsBySign()
        {
            var baseValues = new object[,] { { 200.0 }, { 200.0 }, { null }, { 200.0 } };
            // Row deviations are +50 and −50; the third row has a null base and the fourth a text
            // actual, so both yield nothing.
            var actual = new object[,] { { 250.0 }, { 150.0 }, { 5.0 }, { "n/a" } };

            // With the absolute flag true the raw deviations come through, each only in the series
            // of its own sign.
            Assert.Equal(new object[] { 50.0, NA, NA, NA }, ((object[,])UDFs.PlusMinusPositive(baseValues, actual, true)).Cast<object>());
            Assert.Equal(new object[] { NA, -50.0, NA, NA }, ((object[,])UDFs.PlusMinusNegative(baseValues, actual, true)).Cast<object>());
            // With the flag false the deviations become percentages of the base: 50 / 200 × 100 =
            // 25.
            Assert.Equal(new object[] { 25.0, NA, NA, NA }, ((object[,])UDFs.PlusMinusPositive(baseValues, actual, false)).Cast<object>());
            Assert.Equal(new object[] { NA, -25.0, NA, NA }, ((object[,])UDFs.PlusMinusNegative(baseValues, actual, false)).Cast<object>());
        }

        [Fact]
        public void RelativeDeviationIsOfTheBaseSizeNoneOnABaseOfZeroAndZeroIsPositive()
        {
            var baseValues = new object[,] { { -100.0 }, { 0.0 }, { 10.0 } };
            var actual = new object[,] { { -50.0 }, { 5.0 }, { 10.0 } };

            // From −100 to −50 is +50% of the base's size; a zero base has no relative deviation,
            // and equal values give 0.0 in the positive series only.
            Assert.Equal(new object[] { 50.0, NA, 0.0 }, ((object[,])UDFs.PlusMinusPositive(baseValues, actual, false)).Cast<object>());
            // Absolutely, the zero-base row still gives its deviation of 5.
            Assert.Equal(new object[] { 50.0, 5.0, 0.0 }, ((object[,])UDFs.PlusMinusPositive(baseValues, actual, true)).Cast<object>());
            Assert.Equal(new object[] { NA, NA, NA }, ((object[,])UDFs.PlusMinusNegative(baseValues, actual, false)).Cast<object>());
        }

        [Fact]
        public void DotChartHoldsOutliersAtTheLimitsAndStandsTheDotsAtTheCategories()
        {
            var baseValues = new object[,] { { 10.0 }, { 10.0 }, { 10.0 }, { 10.0 } };
            var actual = new object[,] { { 15.0 }, { 3.0 }, { 12.0 }, { 9.0 } };

            // Deviations are 5, −7, 2, −1; the limits −3 and 4 clip 5 to 4 and −7 to −3, while 2
            // and −1 pass unchanged. The last argument picks the positive or the negative side.
            Assert.Equal(new object[] { 4.0, NA, 2.0, NA }, ((object[,])UDFs.PlusMinusOutliers(baseValues, actual, true, -3, 4, true)).Cast<object>());
            Assert.Equal(new object[] { NA, -3.0, NA, -1.0 }, ((object[,])UDFs.PlusMinusOutliers(baseValues, actual, true, -3, 4, false)).Cast<object>());
            // A limit of 0 is no limit.
            Assert.Equal(new object[] { 5.0, NA, 2.0, NA }, ((object[,])UDFs.PlusMinusOutliers(baseValues, actual, true, 0, 0, true)).Cast<object>());
            Assert.Equal(new object[] { NA, -7.0, NA, -1.0 }, ((object[,])UDFs.PlusMinusOutliers(baseValues, actual, true, 0, 0, false)).Cast<object>());

            // Dots stand at 1 to 4 from the bottom, or from the top down at half-unit centres 3.5
            // to 0.5 when the flag is true.
            Assert.Equal(new object[] { 1.0, 2.0, 3.0, 4.0 }, ((object[,])UDFs.PlusMinusDotYValues(actual, false)).Cast<object>());
            Assert.Equal(new object[] { 3.5, 2.5, 1.5, 0.5 }, ((object[,])UDFs.PlusMinusDotYValues(actual, true)).Cast<object>());
        }

        [Fact]
        public void IntegratedVarianceStacksActualAndDeviation()
        {
            var baseValues = new object[,] { { 100.0 }, { 100.0 }, { null } };
            var actual = new object[,] { { 120.0 }, { 80.0 }, { 50.0 } };

            // The stacked bottom is the smaller of base and actual, min(100, 120) = 100 and
            // min(100, 80) = 80; with no base it is the actual 50.
            Assert.Equal(new object[] { 100.0, 80.0, 50.0 }, ((object[,])UDFs.VarianceACTSeries(baseValues, actual)).Cast<object>());
            Assert.Equal(new object[] { 20.0, NA, NA }, ((object[,])UDFs.VarianceACTPositive(baseValues, actual)).Cast<object>());
            // The negative part is given as a positive height, 20, stacked on the actual.
            Assert.Equal(new object[] { NA, 20.0, NA }, ((object[,])UDFs.VarianceACTNegative(baseValues, actual)).Cast<object>());
        }

        [Fact]
        public void AreaBandsAreZeroWhereEmptyAndBlanksAreZeroOnlyWhenShown()
        {
            var baseValues = new object[,] { { 200.0 }, { 200.0 }, { null } };
            var actual = new object[,] { { 250.0 }, { 150.0 }, { 3.0 } };

            // Area bands use 0.0 instead of NA so the filled area stays closed.
            Assert.Equal(new object[] { 50.0, 0.0, 0.0 }, ((object[,])UDFs.AreaPositive(baseValues, actual)).Cast<object>());
            Assert.Equal(new object[] { 0.0, -50.0, 0.0 }, ((object[,])UDFs.AreaNegative(baseValues, actual)).Cast<object>());
            // Relatively, 50 / 200 gives 25 and −50 / 200 gives −25.
            Assert.Equal(new object[] { 25.0, 0.0, 0.0 }, ((object[,])UDFs.AreaPlusMinus(baseValues, actual, false, true)).Cast<object>());
            Assert.Equal(new object[] { 0.0, -25.0, 0.0 }, ((object[,])UDFs.AreaPlusMinus(baseValues, actual, false, false)).Cast<object>());

            // A null base becomes 0.0 only when the flag is true, otherwise NA.
            Assert.Equal(new object[] { 200.0, 200.0, 0.0 }, ((object[,])UDFs.AreaBlanks(baseValues, true)).Cast<object>());
            Assert.Equal(new object[] { 200.0, 200.0, NA }, ((object[,])UDFs.AreaBlanks(baseValues, false)).Cast<object>());
        }
    }
}
