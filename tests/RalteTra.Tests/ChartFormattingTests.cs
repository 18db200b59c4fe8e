using RalteTra.VisualizationLogic;
using Xunit;

namespace RalteTra.Tests
{
    public class ChartFormattingTests
    {
        [Fact]
        public void NameValuesKeepOnlyNumbersAndDropExcelErrorCodes()
        {
            // Excel hands #N/A inside an evaluated array as the Int32 error code -2146826246.
            var values = new object[,] { { 1.5 }, { -2146826246 }, { "x" }, { null } };

            Assert.Equal(new double?[] { 1.5, null, null, null }, SeriesFormatting.ToNumbers(values));
        }

        [Fact]
        public void MinMaxDensityLabelsTheSmallestAndLargestPresentValues()
        {
            var show = SeriesFormatting.LabelPoints(new double?[] { 3, null, -1, 7, 2 }, LabelDensity.MinMax);

            Assert.Equal(new[] { false, false, true, true, false }, show);
        }

        [Fact]
        public void SignRulesOfLabelFormats()
        {
            Assert.Equal("+0;-0;0", SeriesFormatting.SignedFormat("0"));
            Assert.Equal("0;0", SeriesFormatting.UnsignedFormat("0"));
            Assert.Equal("-0;-0;0", SeriesFormatting.FixedSignFormat("0", false));
            Assert.Equal("0;[Red]-0", SeriesFormatting.UnsignedFormat("0;[Red]-0"));
        }
    }
}
