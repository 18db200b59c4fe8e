/*
 * Tests the formatting helpers that turn worksheet arrays and label settings into chart-ready
 * values. They cover number and text conversion of series cells, choosing which points get labels,
 * the sign sections of number formats, and reading label formats back from the chart's stored
 * property string. They also check category highlighting under a non-English culture. Each test
 * calls static helpers directly, so no chart objects are built.
 */
using System;
using System.Globalization;
using System.Linq;
using RalteTra.Helpers;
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

            // Only the double survives; the error code, the text and the empty cell each become
            // null rather than a number.
            Assert.Equal(new double?[] { 1.5, null, null, null }, SeriesFormatting.ToNumbers(values));
        }

        [Fact]
        public void MinMaxDensityLabelsTheSmallestAndLargestPresentValues()
        {
            var show = SeriesFormatting.LabelPoints(new double?[] { 3, null, -1, 7, 2 }, LabelDensity.MinMax);

            // Nulls are skipped: the minimum -1 sits at index 2 and the maximum 7 at index 3, so
            // only those two points are flagged.
            Assert.Equal(new[] { false, false, true, true, false }, show);
        }

        [Fact]
        public void SignRulesOfLabelFormats()
        {
            // A one-section format gains explicit positive, negative and zero sections.
            // UnsignedFormat drops the signs, and FixedSignFormat with false puts a minus on both
            // non-zero sections. A format that already has sections is returned unchanged.
            Assert.Equal("+0;-0;0", SeriesFormatting.SignedFormat("0"));
            Assert.Equal("0;0", SeriesFormatting.UnsignedFormat("0"));
            Assert.Equal("-0;-0;0", SeriesFormatting.FixedSignFormat("0", false));
            Assert.Equal("0;[Red]-0", SeriesFormatting.UnsignedFormat("0;[Red]-0"));
        }

        [Fact]
        public void EveryLabelFormatComesBackWholeFromTheStoredChartProperties()
        {
            // For every symbol from 0 to 9, each format must come out of the space-separated
            // key:value string whole, and the symbol must be recoverable from it.
            for (var symbol = 0; symbol < 10; symbol++)
            {
                var absolute = FormatHelpers.BuildFormat(2, 1, symbol, true);
                var relative = FormatHelpers.BuildFormat(0, 1, symbol % 3, false);
                // Stored as Chart.ToString writes them, among the other space-separated settings.
                var properties = ChartHelpers.ParseProperties("ReportId:-1 Style:My%20Style AbsoluteFormat:" + absolute + " RelativeFormat:" + relative + " Version:1.1.0");

                Assert.Equal(absolute, properties["AbsoluteFormat"]);
                Assert.Equal(relative, properties["RelativeFormat"]);
                Assert.Equal(symbol, properties["AbsoluteFormat"].GetSymbolFromFormat());
                Assert.Equal("1.1.0", properties["Version"]);
            }
        }

        [Fact]
        public void HighlightedCategoriesAreColouredByTheTextsTheWorksheetFunctionsMatch()
        {
            // CurrentCulture is thread-wide state that the code under test reads, so it is saved
            // here and restored in finally even when an assertion fails.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var categories = new object[,] { { 2.5 }, { new DateTime(2024, 1, 1) }, { "Feb" } };
                var texts = SeriesFormatting.ToTexts(categories);

                var highlighted = (object[,])UDFs.Highlights(categories, new object[,] { { 1.0 }, { 2.0 }, { 3.0 } }, new object[,] { { texts[0] }, { texts[1] }, { texts[2] } });

                // Under de-DE the decimal separator is a comma, yet the text is still "2.5". The
                // texts handed back to Highlights therefore match every category, and all three
                // values come through.
                Assert.Equal("2.5", texts[0]);
                Assert.Equal(new object[] { 1.0, 2.0, 3.0 }, highlighted.Cast<object>());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
