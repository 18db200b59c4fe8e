/*
 * Tests how VisualizationDataOrganizer reads a selected range into chart data. It covers where
 * categories, headers and a title are found, which column gets which scenario, and percent
 * detection. It also covers which data class each chart task yields and which selections are
 * refused. Each test writes an array from A1 of a new workbook, organizes that range and checks
 * the resulting ranges by address.
 */
using System;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.DataParsing.VisualizationData.ProgramDataHandlers;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;
using Xunit;

namespace RalteTra.Tests
{
    public class DataParsingTests
    {
        /// <summary>
        /// The range is sized to the array's own height and width, so it covers exactly the written
        /// cells.
        /// </summary>
        private static Range Cells(object[,] values)
        {
            var app = new ApplicationClass();
            var workbook = (WorkbookClass)app.Workbooks.Add();
            Worksheet sheet = workbook.ActiveSheet;
            Range range = sheet.Range["A1"].Resize[values.GetLength(0), values.GetLength(1)];
            range.Value2 = values;
            return range;
        }

        private static VisualizationData Parse(object[,] values, ChartTask task = ChartTask.PlusMinus)
        {
            return new VisualizationDataOrganizer(Cells(values), null).Organize(task);
        }

        [Fact]
        public void HeadersAndTextCategoriesDownAColumn()
        {
            // A blank corner, text headers across the top and text down the first column give a
            // column layout. "PY" and "ACT" put the value columns on previous year and actual.
            var data = Parse(new object[,] { { null, "PY", "ACT" }, { "Jan", 1.0, 2.0 }, { "Feb", 3.0, 4.0 }, { "Mar", 5.0, 6.0 } });

            Assert.Equal(VisualizationDataOrganizer.CategoriesLocation.InColumns, data.Orientation);
            Assert.True(data.HasHeaders);
            Assert.True(data.HasCategories);
            Assert.False(data.dateCategories);
            Assert.False(data.HasTitle);
            Assert.Equal(3, data.Count);
            Assert.Equal(2, data.columns.Count);
            // Series ranges leave out the header, so three data rows give B2:B4 while the header
            // stays in C1.
            Assert.Equal("$B$2:$B$4", data.previousYear.columnRange.get_Address());
            Assert.Equal("$C$1", data.actual.headerRange.get_Address());
            Assert.Equal("$A$2:$A$4", data.categories.range.get_Address());
        }

        [Fact]
        public void DateCategoriesWithoutHeaders()
        {
            // A top row of dates is read as data, not headers, so no column has a header range and
            // the categories are flagged as dates.
            var data = Parse(new object[,] { { new DateTime(2024, 1, 1), 1.0 }, { new DateTime(2024, 2, 1), 2.0 }, { new DateTime(2024, 3, 1), 3.0 } });

            Assert.False(data.HasHeaders);
            Assert.True(data.HasCategories);
            Assert.True(data.dateCategories);
            Assert.Equal(3, data.Count);
            Assert.Null(data.columns[0].headerRange);
        }

        [Fact]
        public void CategoriesAlongARow()
        {
            // With categories along row 1 and the single series in row 2, the series range runs
            // across a row, B2:E2.
            var data = Parse(new object[,] { { null, "Jan", "Feb", "Mar", "Apr" }, { "ACT", 1.0, 2.0, 3.0, 4.0 } });

            Assert.Equal(VisualizationDataOrganizer.CategoriesLocation.InRows, data.Orientation);
            Assert.True(data.HasHeaders);
            Assert.Equal(4, data.Count);
            Assert.Equal("$B$2:$E$2", data.columns[0].columnRange.get_Address());
            Assert.Equal("$B$1:$E$1", data.categories.range.get_Address());
        }

        [Fact]
        public void TitleRowAboveTheHeadersTakesARow()
        {
            // "Sales" alone in the first row, above the header row, is taken as the title, and the
            // two rows below still count as the categories.
            var data = Parse(new object[,] { { "Sales", null }, { null, "ACT" }, { "Jan", 1.0 }, { "Feb", 2.0 } });

            Assert.True(data.HasTitle);
            Assert.False(data.TitleOutsideSeriesColumn);
            Assert.Equal("$A$1", data.title.get_Address());
            Assert.True(data.HasHeaders);
            Assert.Equal(2, data.Count);
        }

        [Fact]
        public void TitleInTheCornerOverTheCategories()
        {
            // Here the title shares its row with the header, standing over the category column,
            // which TitleOutsideSeriesColumn reports.
            var data = Parse(new object[,] { { "Sales", "ACT" }, { "Jan", 1.0 }, { "Feb", 2.0 } });

            Assert.True(data.HasTitle);
            Assert.True(data.TitleOutsideSeriesColumn);
            Assert.Equal("$A$1", data.title.get_Address());
            Assert.Equal(2, data.Count);
        }

        [Fact]
        public void SeriesWithoutCategoriesGetScenariosByPosition()
        {
            // Headers a, b and c name no scenario, so the three columns get previous year, actual
            // and forecast in column order.
            var data = Parse(new object[,] { { "a", "b", "c" }, { 1.0, 2.0, 3.0 }, { 4.0, 5.0, 6.0 }, { 7.0, 8.0, 9.0 } });

            Assert.False(data.HasCategories);
            Assert.True(data.HasHeaders);
            Assert.Equal(Scenario.PreviousYear, data.columns[0].scenario);
            Assert.Equal(Scenario.Actual, data.columns[1].scenario);
            Assert.Equal(Scenario.Forecast, data.columns[2].scenario);
        }

        [Fact]
        public void PercentFormattedValues()
        {
            // After the values are written, B1:B2 gets a percent number format, and
            // HasDataInPercents reports that format.
            var range = Cells(new object[,] { { "Jan", 0.1 }, { "Feb", 0.2 } });
            ((Range)range.Cells[1, 2]).Resize[2, 1].NumberFormat = "0.0%";

            var data = new VisualizationDataOrganizer(range, null).Organize(ChartTask.PlusMinus);

            Assert.True(data.HasDataInPercents);
        }

        [Fact]
        public void TimeAndStructureDataForStructureCharts()
        {
            // The Structure task yields the time-and-structure subclass of the data.
            Assert.IsType<VisualizationDataTimeAndStructure>(Parse(new object[,] { { "Jan", 1.0 }, { "Feb", 2.0 } }, ChartTask.Structure));
        }

        [Fact]
        public void HeadersNameTheScenariosWhateverTheirOrder()
        {
            var range = Cells(new object[,] { { null, "AC", "PY", "BU" }, { "Jan", 1.0, 2.0, 3.0 }, { "Feb", 4.0, 5.0, 6.0 }, { "Mar", 7.0, 8.0, 9.0 } });

            // With the default style and the Variance task, AC, PY and BU map to actual, previous
            // year and target by name, whatever their column order.
            var data = new VisualizationDataOrganizer(range, StyleHelpers.GetDefaultStyleByName("Default")).Organize(ChartTask.Variance);

            Assert.Equal("$B$2:$B$4", data.actual.columnRange.get_Address());
            Assert.Equal("$C$2:$C$4", data.previousYear.columnRange.get_Address());
            Assert.Equal("$D$2:$D$4", data.target.columnRange.get_Address());
            Assert.Null(data.forecast);
            // Nothing maps to forecast, and the series list stays empty.
            Assert.Empty(data.series);
        }

        [Fact]
        public void ALoneValueColumnWithoutAScenarioIsTheActual()
        {
            // "Sales" names no scenario, and as the only value column it becomes the actual, the
            // same object as data.actual.
            var data = Parse(new object[,] { { null, "Sales" }, { "Jan", 1.0 }, { "Feb", 2.0 } }, ChartTask.Structure);

            Assert.Equal(Scenario.Actual, data.columns[0].scenario);
            Assert.Same(data.columns[0], data.actual);
            Assert.Null(data.previousYear);
        }

        [Fact]
        public void PartToWholeStacksTheValueColumnsUpToEight()
        {
            // An 11 by 10 grid: a header row of "Part 1" to "Part 9" over ten item rows, each
            // value being row times column.
            var values = new object[11, 10];
            for (var row = 0; row < 11; row++)
            {
                values[row, 0] = "Item " + row;
                for (var column = 1; column < 10; column++)
                {
                    values[row, column] = row == 0 ? "Part " + column : (object)(double)(row * column);
                }
            }

            var data = Parse(values, ChartTask.PartToWhole);

            // All nine value columns are read, but series holds only the first eight in column
            // order; the first spans the ten data rows, B2:B11.
            Assert.Equal(9, data.columns.Count);
            Assert.Equal(data.columns.GetRange(0, 8), data.series);
            Assert.Equal("$B$2:$B$11", data.series[0].columnRange.get_Address());
        }

        [Fact]
        public void SelectionThatCannotMakeAChart()
        {
            // A single cell and a block of text with no numbers each make Organize return null.
            Assert.Null(new VisualizationDataOrganizer((Range)Cells(new object[,] { { 1.0 } }).Cells[1, 1], null).Organize(ChartTask.PlusMinus));
            Assert.Null(Parse(new object[,] { { "a", "b" }, { "c", "d" } }));
        }
    }
}
