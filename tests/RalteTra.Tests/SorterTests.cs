using RalteTra.Helpers.Sorters;
using Xunit;

namespace RalteTra.Tests
{
    public class SorterTests
    {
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
        public void MaxAndMinSkipEmptyAndTextCells()
        {
            var values = Column(3.0, null, "n/a", -2.0, 7.5);

            Assert.Equal(7.5, new MaxSorter().GetValue(values, 1, 5));
            Assert.Equal(-2.0, new MinSorter().GetValue(values, 1, 5));
        }

        [Fact]
        public void MaxKeepsItsStartWhenNoCellIsNumeric()
        {
            Assert.Equal(double.MinValue, new MaxSorter().GetValue(Column(null, "x"), 1, 2));
        }
    }
}
