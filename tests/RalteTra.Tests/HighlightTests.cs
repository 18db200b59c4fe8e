using System.Collections.Generic;
using System.Linq;
using System.Text;
using RalteTra.Constants.ChartConstant;
using RalteTra.DataParsing.UDFDataHandling;
using RalteTra.Helpers.DifferenceHighlight;
using RalteTra.Helpers.Sorters;
using RalteTra.VisualizationLogic;
using RalteTra.VisualizationLogic.DifferenceHighlight;
using Xunit;

namespace RalteTra.Tests
{
    public class HighlightTests
    {
        private static object[,] Cells(params object[] values)
        {
            var cells = (object[,])System.Array.CreateInstance(typeof(object), new[] { values.Length, 1 }, new[] { 1, 1 });
            for (var i = 0; i < values.Length; i++)
            {
                cells[i + 1, 1] = values[i];
            }
            return cells;
        }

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
            return DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, categories, category, index, new DataHandler(categories)).GetDifferenceHighlightValueIndex();
        }

        [Fact]
        public void AverageFirstAndLastSkipEmptyAndTextCells()
        {
            var values = Cells(null, "n/a", 2.0, 4.0, "x", 9.0, null);

            Assert.Equal(5.0, new AverageSorter().GetValue(values, 1, 7));
            Assert.Equal(2.0, new FirstSorter().GetValue(values, 1, 7));
            Assert.Equal(9.0, new LastSorter().GetValue(values, 1, 7));
            Assert.Equal(4.0, new LastSorter().GetValue(values, 1, 5));
        }

        [Fact]
        public void SortersGiveZeroWithoutNumbers()
        {
            var values = Cells(null, "text");

            Assert.Equal(0, new AverageSorter().GetValue(values, 1, 2));
            Assert.Equal(0, new FirstSorter().GetValue(values, 1, 2));
            Assert.Equal(0, new LastSorter().GetValue(values, 1, 2));
        }

        [Fact]
        public void FactoryNamesTheSortersAndFallsBackToMax()
        {
            Assert.IsType<AverageSorter>(SorterFactory.CreateSorter("Average"));
            Assert.IsType<FirstSorter>(SorterFactory.CreateSorter("First"));
            Assert.IsType<LastSorter>(SorterFactory.CreateSorter("Last"));
            Assert.IsType<MaxSorter>(SorterFactory.CreateSorter("Median"));
            Assert.IsType<MaxSorter>(SorterFactory.CreateSorter(null));
        }

        [Fact]
        public void CategoryIsMatchedTrimmedAndCaseInsensitive()
        {
            var categories = Column("Jan", "Feb", "Mar");

            Assert.IsType<CategoryDifferenceHighlight>(DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, categories, "feb", 1, new DataHandler(categories)));
            Assert.Equal(1, Index(categories, " feb ", 1));
            Assert.Equal(0, Index(categories, "Dec", 1));
        }

        [Fact]
        public void RepeatingCategoryTakesTheNthMatch()
        {
            var categories = Column("Q1", "Q2", "Q1", "Q2", "Q1");

            Assert.IsType<RepeatingCategoryDifferenceHighlight>(DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, categories, "Q1", 3, new DataHandler(categories)));
            Assert.Equal(3, Index(categories, "q2", 2));
            Assert.Equal(4, Index(categories, "Q1", 3));
            Assert.Equal(0, Index(categories, "Q1", 4));
        }

        [Fact]
        public void WithoutCategoriesTheIndexIsThePosition()
        {
            var single = Column("1");

            Assert.IsType<IndexDifferenceHighlight>(DifferenceHighlightHelper.GetDifferenceHighlightHelper(single, Column(5.0, 6.0, 7.0), "x", 3, new DataHandler(single)));
            Assert.Equal(2, Index(single, "x", 3));
        }

        [Fact]
        public void CategoriesAcrossAreTransposedToTheValues()
        {
            var categories = new object[,] { { "A", "B", "C" } };
            var values = Column(1.0, 2.0, 3.0);

            Assert.Equal(2, DifferenceHighlightHelper.GetDifferenceHighlightHelper(categories, values, "c", 1, new DataHandler(values)).GetDifferenceHighlightValueIndex());
        }

        [Fact]
        public void DifferenceSeriesRunsFromTheFromBarToTheArrowAndBack()
        {
            var x = UDFs.DifferenceXValues(Column("Jan", "Feb", "Mar", "Apr"), "Feb", 1, "Apr", 1, 0.5, false);
            Assert.Equal(new object[] { 2.25, 4.5, 4.5, 4.5, 4.5, 4.5, 4.5, 4.25 }, x.Cast<object>().ToArray());

            var offset = UDFs.DifferenceXValues(Column("Jan", "Feb"), "Jan", 1, "Feb", 1, 0.5, true);
            Assert.Equal(3.0, offset[1, 0]);
        }

        [Fact]
        public void DifferenceArrowGoesDownOrUpFromTheFromValue()
        {
            Assert.Equal(new object[] { 10.0, 10.0, 10.0, 10.0, 10.0, 15.0, 15.0, 15.0 }, UDFs.DifferenceYValues(10, 15).Cast<object>().ToArray());
            Assert.Equal(new object[] { 10.0, 10.0, 10.0, 4.0, 10.0, 10.0, 4.0, 4.0 }, UDFs.DifferenceYValues(10, 4).Cast<object>().ToArray());
            Assert.Same(DataHandler.NA, UDFs.DifferenceYValues(null, 4)[0, 0]);
        }

        [Fact]
        public void SavedDifferencePointReadsBackAsWritten()
        {
            var point = new DifferenceComboEntry(null, DifferenceType.Category, "Q1 2024: \"East\"", 2)
            {
                dataColumn = DataColumn.Segment2,
                differenceScenario = Scenario.Forecast
            };
            var text = new StringBuilder();
            DifferenceHighlight.AppendPoint(text, point, 2);
            var properties = text.ToString().Trim().Split(' ').Select(p => p.Split(new[] { ':' }, 2)).ToDictionary(p => p[0], p => p[1]);

            var read = DifferenceHighlight.ParsePoint(properties, 2);

            Assert.True(read.IsSamePoint(point));
            Assert.Equal(point.category, read.category);
            Assert.Equal(DataColumn.Segment2, read.dataColumn);
            Assert.Equal(Scenario.Forecast, read.differenceScenario);
        }
    }
}
