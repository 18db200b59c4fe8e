/*
 * Tests difference highlights. They cover turning a chosen category and occurrence into a value
 * index, the x and y points of the difference series, and the end value each chart type draws for
 * the highlighted point. They also cover saving a highlight point and reading it back.
 * DifferenceHighlightHelper picks a matching class from the categories and values, and the tests
 * check both the class picked and the index it returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RalteTra.Constants.ChartConstant;
using RalteTra.DataParsing.UDFDataHandling;
using RalteTra.Helpers.DifferenceHighlight;
using RalteTra.VisualizationLogic;
using RalteTra.VisualizationLogic.DifferenceHighlight;
using Xunit;

namespace RalteTra.Tests
{
    public class HighlightTests
    {
        /// <summary>
        /// Builds an n by 1 array, the shape of a single worksheet column.
        /// </summary>
        private static object[,] Column(params object[] values)
        {
            var column = new object[values.Length, 1];
            for (var i = 0; i < values.Length; i++)
            {
                column[i, 0] = values[i];
            }
            return column;
        }

        private static int Index(object[,] categories, string category, int index)
        {
            // The categories serve as both categories and values, so the index is looked up in a
            // list of the same length.
            return DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, categories, category, index, new DataHandler(categories)).GetDifferenceHighlightValueIndex();
        }

        [Fact]
        public void CategoryIsMatchedTrimmedAndCaseInsensitive()
        {
            var categories = Column("Jan", "Feb", "Mar");

            Assert.IsType<CategoryDifferenceHighlight>(DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, categories, "feb", 1, new DataHandler(categories)));
            // Indexes are 0-based, and " feb " is found at 1 despite the spaces and lower case.
            Assert.Equal(1, Index(categories, " feb ", 1));
            // A category that is not present returns 0.
            Assert.Equal(0, Index(categories, "Dec", 1));
        }

        [Fact]
        public void RepeatingCategoryTakesTheNthMatch()
        {
            var categories = Column("Q1", "Q2", "Q1", "Q2", "Q1");

            // Repeated names switch to the repeating matcher, where the number picks the nth
            // occurrence, counting from 1.
            Assert.IsType<RepeatingCategoryDifferenceHighlight>(DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, categories, "Q1", 3, new DataHandler(categories)));
            // The second "Q2" is at index 3 and the third "Q1" at 4; asking for a fourth "Q1"
            // gives 0.
            Assert.Equal(3, Index(categories, "q2", 2));
            Assert.Equal(4, Index(categories, "Q1", 3));
            Assert.Equal(0, Index(categories, "Q1", 4));
        }

        [Fact]
        public void WithoutCategoriesTheIndexIsThePosition()
        {
            var single = Column("1");

            // A single category cell against three values gives the index matcher, where the
            // number is a 1-based position, so 3 becomes index 2.
            Assert.IsType<IndexDifferenceHighlight>(DifferenceHighlightHelper.GetDifferenceHighlightHelper(single, Column(5.0, 6.0, 7.0), "x", 3, new DataHandler(single)));
            Assert.Equal(2, Index(single, "x", 3));
        }

        [Fact]
        public void CategoriesAcrossAreTransposedToTheValues()
        {
            var categories = new object[,] { { "A", "B", "C" } };
            var values = Column(1.0, 2.0, 3.0);

            // Categories across a row still match values down a column: "c" is third, so index 2.
            Assert.Equal(2, DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, values, "c", 1, new DataHandler(values)).GetDifferenceHighlightValueIndex());
        }

        [Fact]
        public void DifferenceSeriesRunsFromTheFromBarToTheArrowAndBack()
        {
            var x = UDFs.DifferenceX(Column("Jan", "Feb", "Mar", "Apr"), "Feb", 1, "Apr", 1, 0.5, false);
            // From Feb at position 2 to Apr at 4 with 0.5: the path starts at 2 + 0.5 / 2 = 2.25,
            // runs along 4 + 0.5 = 4.5 and ends at 4.25.
            Assert.Equal(new object[] { 2.25, 4.5, 4.5, 4.5, 4.5, 4.5, 4.5, 4.25 }, x.Cast<object>());

            var offset = UDFs.DifferenceX(Column("Jan", "Feb"), "Jan", 1, "Feb", 1, 0.5, true);
            // With the last flag set, the outer x for Jan to Feb is 3.0.
            Assert.Equal(3.0, offset[1, 0]);
        }

        [Fact]
        public void DifferenceArrowGoesDownOrUpFromTheFromValueWithTheLabelHalfway()
        {
            // A rise holds the from value 10 for five points, then the to value 15. A fall from 10
            // to 4 puts 4 at the fourth point and the last two.
            Assert.Equal(new object[] { 10.0, 10.0, 10.0, 10.0, 10.0, 15.0, 15.0, 15.0 }, UDFs.DifferenceY(10.0, 15.0).Cast<object>());
            Assert.Equal(new object[] { 10.0, 10.0, 10.0, 4.0, 10.0, 10.0, 4.0, 4.0 }, UDFs.DifferenceY(10.0, 4.0).Cast<object>());
            // A missing from value makes the first point NA.
            Assert.Same(DataHandler.NA, UDFs.DifferenceY(null, 4.0)[0, 0]);
            // The label sits halfway: (10 + 4) / 2 = 7.
            Assert.Equal(7.0, UDFs.DifferenceLabelY(10.0, 4.0));
        }

        [Fact]
        public void EachChartsDifferenceHighlightEndsAtTheValueItDraws()
        {
            var categories = Column("Jan", "Feb", "Mar");
            var baseValues = Column(200.0, 200.0, 200.0);
            var actual = Column(240.0, 150.0, null);

            // Plus-minus ends at actual minus base, 150 - 200 = -50, and a blank actual gives NA.
            Assert.Equal(-50.0, UDFs.PlusMinusDifferenceY(categories, baseValues, actual, "Feb", 1, true));
            Assert.Same(DataHandler.NA, UDFs.PlusMinusDifferenceY(categories, baseValues, actual, "Mar", 1, true));
            // The integrated variance column ends at the larger of base and actual.
            Assert.Equal(240.0, UDFs.VarianceActHDifferenceY(categories, baseValues, actual, "Jan", 1));
            Assert.Equal(200.0, UDFs.VarianceActHDifferenceY(categories, baseValues, actual, "Feb", 1));
            // The two flags switch the area result from the actual 150 to the relative deviation
            // (150 - 200) / 200 × 100 = -25.
            Assert.Equal(150.0, UDFs.VarianceAreaDifferenceY(categories, baseValues, actual, "Feb", 1, false, true));
            Assert.Equal(-25.0, UDFs.VarianceAreaDifferenceY(categories, baseValues, actual, "Feb", 1, true, false));
            // The waterfall's running total after the step.
            Assert.Equal(7.0, UDFs.ContributionDifferenceY(categories, Column(10.0, -3.0, 5.0), "", false, true, 0, 0, "Feb", 1));
            // Part-to-whole ends at the category's stack top, 3 + 6 = 9 for Mar.
            Assert.Equal(9.0, UDFs.PartToWholeDifferenceY(categories, "Mar", 1, Column(1.0, 2.0, 3.0), Column(4.0, 5.0, 6.0)));
            // Time-and-structure returns the actual value itself, with the same case-insensitive
            // category match.
            Assert.Equal(150.0, UDFs.TimeAndStructureDifferenceY(categories, actual, "feb", 1));
            // Without categories the index is the position; there is no point past the last.
            Assert.Same(DataHandler.NA, UDFs.TimeAndStructureDifferenceY(new object[,] { { 1.0 } }, actual, "", 5));
        }

        [Fact]
        public void SavedDifferencePointReadsBackAsWritten()
        {
            // The category holds spaces, a colon and quotes, all of which must survive the
            // space-separated key:value text.
            var point = new DifferenceComboEntry(null, DifferenceType.Category, "Q1 2024: \"East\"", 2)
            {
                dataColumn = DataColumn.Segment2,
                differenceScenario = Scenario.Forecast
            };
            var text = new StringBuilder();
            DifferenceHighlight.AppendPoint(text, point, 2);
            // The text is read back the way it is stored: pairs split at spaces, and key from
            // value at the first colon only. The same index 2 is used for writing and reading.
            var properties = text.ToString().Trim().Split(' ').Select(p => p.Split(new[] { ':' }, 2)).ToDictionary(p => p[0], p => p[1]);

            var read = DifferenceHighlight.ParsePoint(properties, 2);

            Assert.True(read.IsSamePoint(point));
            Assert.Equal(point.category, read.category);
            Assert.Equal(DataColumn.Segment2, read.dataColumn);
            Assert.Equal(Scenario.Forecast, read.differenceScenario);
        }
    }
}
