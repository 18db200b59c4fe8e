using RalteTra.DataParsing.UDFDataHandling;
using Xunit;

namespace RalteTra.Tests
{
    public class UdfTests
    {
        [Fact]
        public void LabelOffsetMakesRoomForTheOuterLabel()
        {
            // A column label is 1.5 font sizes high: 15 points of a 200 point plot over a span of 100.
            Assert.Equal(15.0 * 100 / 185, UDFs.LabelOffsetValue(0, 100, 200, 10, "#,##0", true, false, 0), 6);
            Assert.Equal(0, UDFs.LabelOffsetValue(0, 100, 200, 10, "#,##0", false, false, 0));
            Assert.Equal(0, UDFs.LabelOffsetValue(0, 100, 10, 10, "#,##0", true, false, 0));
        }

        [Fact]
        public void LabelOffsetOfABarChartFollowsTheLabelWidth()
        {
            var narrow = UDFs.LabelOffsetValue(-5, 9, 300, 10, "0", false, true, 0);
            var wide = UDFs.LabelOffsetValue(-50000, 9, 300, 10, "#,##0", false, true, 0);

            Assert.True(narrow > 0);
            Assert.True(wide > narrow);
        }

        [Fact]
        public void DifferenceLabelTexts()
        {
            Assert.Equal("+20", UDFs.DifferenceText(100, 120, true, "0", false));
            Assert.Equal("-20", UDFs.DifferenceText(100, 120, true, "0", true));
            Assert.Equal("+20.0%", UDFs.DifferenceText(100, 120, false, "0.0", false));
            Assert.Equal("-50.0%", UDFs.DifferenceText(-100, -150, false, "0.0", false));
            Assert.Equal(string.Empty, UDFs.DifferenceText(0, 10, false, "0.0", false));
            Assert.Equal(string.Empty, UDFs.DifferenceText(null, 10, true, "0", false));
        }

        [Fact]
        public void HighlightsKeepOnlyTheHighlightedCategories()
        {
            var result = UDFs.HighlightedValues(new object[,] { { "Jan" }, { "Feb" }, { 45292.0 } }, new object[,] { { 1.0 }, { 2.0 }, { 3.0 } },
                new object[,] { { "Feb" }, { "45292" } });

            Assert.Equal(DataHandler.NA, result[0, 0]);
            Assert.Equal(2.0, result[1, 0]);
            Assert.Equal(3.0, result[2, 0]);
        }

        [Fact]
        public void ArrowsRunFromBaseToComparisonWithAGapAfterEach()
        {
            var result = UDFs.ArrowPoints(new object[,] { { 1.0, 2.0 } }, new object[,] { { 3.0, null } });

            Assert.Equal(6, result.GetLength(0));
            Assert.Equal(1.0, result[0, 0]);
            Assert.Equal(3.0, result[1, 0]);
            Assert.Equal(DataHandler.NA, result[2, 0]);
            Assert.Equal(DataHandler.NA, result[3, 0]);
        }

        [Fact]
        public void DifferenceYFindsTheCategoryOrThePosition()
        {
            var values = new object[,] { { 1.0 }, { 2.0 }, { 3.0 } };

            Assert.Equal(2.0, UDFs.DifferenceYValue(new object[,] { { "Jan" }, { "Feb" }, { "Mar" } }, values, "feb", 1));
            Assert.Equal(3.0, UDFs.DifferenceYValue(new object[,] { { 1.0 } }, values, "", 3));
            Assert.Equal(DataHandler.NA, UDFs.DifferenceYValue(new object[,] { { 1.0 } }, values, "", 5));
        }

        [Fact]
        public void DataHandlerReadsRowsAndColumns()
        {
            var row = new object[,] { { 1.0, 2.0, 3.0 } };
            var dh = new DataHandler(row);

            Assert.Equal(3, dh.Count);
            Assert.Equal(2.0, dh.GetValueAt(row, 1));
            Assert.Equal(1, dh.CreateResult(new object[] { 1, 2, 3 }).GetLength(0));
            Assert.False(DataHandler.IsColumnPresent(new object[,] { { "#NA" } }));
            Assert.True(DataHandler.IsColumnPresent(new object[,] { { "Jan" } }));
        }

        [Fact]
        public void ArraysFromComAreReadFromZero()
        {
            // Excel gives the values of a range as an array that starts at 1.
            var values = (object[,])System.Array.CreateInstance(typeof(object), new[] { 2, 1 }, new[] { 1, 1 });
            values[1, 1] = "Jan";
            values[2, 1] = 5.0;

            var array = DataHandler.ToArray(values);

            Assert.Equal("Jan", array[0, 0]);
            Assert.Equal(5.0, array[1, 0]);
        }
    }
}
