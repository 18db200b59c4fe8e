/*
 * Tests the sort metrics that rank a range of cell values: maximum, minimum, average, first and
 * last. Each metric ignores empty and text cells. With no numbers at all, Max and Min return their
 * starting extremes and the others return zero.
 */
using RalteTra.Helpers.Sorters;
using Xunit;

namespace RalteTra.Tests
{
    public class SorterTests
    {
        /// <summary>
        /// Builds a one-column array with 1-based bounds, the shape Excel interop returns for range
        /// values. Row i+1 holds values[i].
        /// </summary>
        private static object[,] Column(params object[] values)
        {
            var cells = (object[,])System.Array.CreateInstance(typeof(object), new[] { values.Length, 1 }, new[] { 1, 1 });
            for (var i = 0; i < values.Length; i++)
            {
                cells[i + 1, 1] = values[i];
            }
            return cells;
        }

        [Fact]
        public void EachSortMetricSkipsEmptyAndTextCells()
        {
            // Rows 1 to 8 hold null, "n/a", 2, 9, "x", -4, 5, null. The range ends are inclusive.
            var values = Column(null, "n/a", 2.0, 9.0, "x", -4.0, 5.0, null);

            Assert.Equal(9.0, SorterFactory.CreateSorter("Max").GetValue(values, 1, 8));
            Assert.Equal(-4.0, SorterFactory.CreateSorter("Min").GetValue(values, 1, 8));
            // The numbers are 2, 9, -4 and 5, so the average is 12 / 4 = 3. Skipped cells do not
            // count toward the divisor.
            Assert.Equal(3.0, SorterFactory.CreateSorter("Average").GetValue(values, 1, 8));
            Assert.Equal(2.0, SorterFactory.CreateSorter("First").GetValue(values, 1, 8));
            // Starting at row 4 skips the 2 in row 3, so the first number is 9.
            Assert.Equal(9.0, SorterFactory.CreateSorter("First").GetValue(values, 4, 8));
            // Row 8 is empty, so Last walks back to the 5 in row 7.
            Assert.Equal(5.0, SorterFactory.CreateSorter("Last").GetValue(values, 1, 8));
            // An unknown metric ranks by the maximum.
            Assert.Equal(9.0, SorterFactory.CreateSorter("Median").GetValue(values, 1, 8));
        }

        [Fact]
        public void WithoutNumbersMaxAndMinKeepTheirStartAndTheOthersGiveZero()
        {
            var values = Column(null, "text");

            // With no numbers, Max never replaces its starting value of double.MinValue, and Min
            // keeps double.MaxValue.
            Assert.Equal(double.MinValue, SorterFactory.CreateSorter("Max").GetValue(values, 1, 2));
            Assert.Equal(double.MaxValue, SorterFactory.CreateSorter("Min").GetValue(values, 1, 2));
            // Average returns 0 when there are no numbers rather than dividing by a zero count.
            Assert.Equal(0, SorterFactory.CreateSorter("Average").GetValue(values, 1, 2));
            Assert.Equal(0, SorterFactory.CreateSorter("First").GetValue(values, 1, 2));
            Assert.Equal(0, SorterFactory.CreateSorter("Last").GetValue(values, 1, 2));
        }
    }
}
