using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.ColumnTypes;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.VisualizationLogic;
using Style = RalteTra.Standards.Style;

namespace RalteTra.DataParsing.VisualizationData.ProgramDataHandlers
{
    using VisualizationData = ChartDataHandlers.VisualizationData;

    /// <summary>
    /// Reads a selected block of cells and works out its layout: whether the categories run down
    /// a column or along a row (the longer side holds the data points), an optional title row or
    /// title corner cell, a header row of scenario names, up to three leading columns of
    /// category labels (texts or dates), and the value columns.
    /// </summary>
    public class VisualizationDataOrganizer
    {
        public enum CategoriesLocation
        {
            /// <summary>Categories run down a column; each series is a column.</summary>
            InColumns,
            /// <summary>Categories run along a row; each series is a row.</summary>
            InRows
        }

        /// <summary>
        /// The scenario order given to two or more value columns whose headers name no scenario;
        /// a lone value column stays the actual.
        /// </summary>
        private static readonly Scenario[] ScenariosByPosition = { Scenario.PreviousYear, Scenario.Actual, Scenario.Forecast, Scenario.Target };

        private readonly Range area;
        private readonly Style style;
        private readonly object[,] values;
        private readonly CategoriesLocation orientation;
        private readonly int pointsCount;
        private readonly int linesCount;

        public VisualizationDataOrganizer(Range area, Style style)
        {
            this.area = area;
            this.style = style;
            values = area.Value as object[,];
            if (values == null)
            {
                return;
            }
            var rows = values.GetLength(0);
            var columns = values.GetLength(1);
            orientation = rows >= columns ? CategoriesLocation.InColumns : CategoriesLocation.InRows;
            pointsCount = Math.Max(rows, columns);
            linesCount = Math.Min(rows, columns);
        }

        /// <summary>
        /// The parsed data for a chart of <paramref name="task"/>, or null when the cells can't
        /// make a chart (a single cell, or no column with numbers).
        /// </summary>
        public VisualizationData Organize(ChartTask task)
        {
            if (values == null)
            {
                return null;
            }
            var titleRow = IsTitleRow(0);
            var headerRow = titleRow ? 1 : 0;
            var hasHeaders = IsHeaderRow(headerRow);
            var firstDataRow = headerRow + (hasHeaders ? 1 : 0);
            if (firstDataRow >= pointsCount)
            {
                return null;
            }
            var categoryColumns = 0;
            while (categoryColumns < Math.Min(3, linesCount - 1) && IsCategoriesColumn(categoryColumns, firstDataRow))
            {
                categoryColumns++;
            }
            var valueColumns = Enumerable.Range(categoryColumns, linesCount - categoryColumns)
                .Where(c => Enumerable.Range(firstDataRow, pointsCount - firstDataRow).Any(r => IsNumber(Get(r, c))))
                .ToList();
            if (valueColumns.Count == 0)
            {
                return null;
            }

            var dateCategories = categoryColumns > 0 &&
                                 Enumerable.Range(firstDataRow, pointsCount - firstDataRow)
                                     .Select(r => Get(r, categoryColumns - 1))
                                     .Where(v => !IsEmpty(v))
                                     .All(v => v is DateTime);
            var data = task == ChartTask.Structure
                ? new VisualizationDataTimeAndStructure(valueColumns.Count, orientation, dateCategories)
                : new VisualizationData(valueColumns.Count, orientation, dateCategories);
            data.HasHeaders = hasHeaders;
            data.Count = pointsCount - firstDataRow;
            if (titleRow)
            {
                var titleColumn = Enumerable.Range(0, linesCount).First(c => !IsEmpty(Get(0, c)));
                data.HasTitle = true;
                data.title = Cell(0, titleColumn);
            }
            else if (hasHeaders && categoryColumns > 0 && Get(0, 0) is string corner && corner.Trim().Length > 0)
            {
                // A text in the corner above the categories is the title; it takes no row.
                data.HasTitle = true;
                data.TitleOutsideSeriesColumn = true;
                data.title = Cell(0, 0);
            }
            if (categoryColumns > 0)
            {
                data.HasCategories = true;
                data.categories = new CategoriesColumn(HeaderText(headerRow, hasHeaders, categoryColumns - 1), Line(categoryColumns - 1, firstDataRow));
            }
            if (categoryColumns > 1)
            {
                data.HasCategoriesClass1 = true;
                data.categoryClass1 = new CategoriesColumn(HeaderText(headerRow, hasHeaders, categoryColumns - 2), Line(categoryColumns - 2, firstDataRow));
            }
            if (categoryColumns > 2)
            {
                data.HasCategoriesClass2 = true;
                data.categoryClass2 = new CategoriesColumn(HeaderText(headerRow, hasHeaders, 0), Line(0, firstDataRow));
            }
            foreach (var c in valueColumns)
            {
                data.columns.Add(new SeriesColumn(hasHeaders ? Cell(headerRow, c) : null, Line(c, firstDataRow), style));
            }
            if (data.columns.Count > 1 && !data.columns.Any(c => c.scenarioFromHeader))
            {
                for (var i = 0; i < data.columns.Count; i++)
                {
                    data.columns[i].scenario = ScenariosByPosition[Math.Min(i, ScenariosByPosition.Length - 1)];
                }
            }
            foreach (var column in data.columns)
            {
                data.SetScenarioColumn(column);
            }
            if (task == ChartTask.PartToWhole)
            {
                // The parts of a part-to-whole chart are its value columns, up to the 8 its worksheet functions take.
                data.series.AddRange(data.columns.Take(8));
            }
            data.HasDataInPercents = IsPercentFormat(Cell(firstDataRow, valueColumns[0]));
            return data;
        }

        /// <summary>
        /// A title row holds a single text: over the categories, or over a header row (which
        /// puts it inside the series column).
        /// </summary>
        private bool IsTitleRow(int row)
        {
            if (pointsCount < 3)
            {
                return false;
            }
            var filled = Enumerable.Range(0, linesCount).Select(c => Get(row, c)).Where(v => !IsEmpty(v)).ToList();
            if (filled.Count != 1 || !IsText(filled[0]))
            {
                return false;
            }
            return linesCount > 1 && IsText(Get(row, 0)) || IsHeaderRow(row + 1);
        }

        /// <summary>
        /// A header row has texts (and no numbers) over the value columns; the corner cell over
        /// the categories may hold anything.
        /// </summary>
        private bool IsHeaderRow(int row)
        {
            if (row >= pointsCount)
            {
                return false;
            }
            var cells = Enumerable.Range(linesCount > 1 ? 1 : 0, linesCount > 1 ? linesCount - 1 : 1).Select(c => Get(row, c)).ToList();
            return cells.Any(IsText) && cells.All(v => IsEmpty(v) || IsText(v));
        }

        private bool IsCategoriesColumn(int column, int firstDataRow)
        {
            var cells = Enumerable.Range(firstDataRow, pointsCount - firstDataRow).Select(r => Get(r, column)).ToList();
            return cells.Any(v => IsText(v) || v is DateTime);
        }

        private string HeaderText(int headerRow, bool hasHeaders, int column)
        {
            return hasHeaders ? Get(headerRow, column)?.ToString() ?? string.Empty : string.Empty;
        }

        private static bool IsPercentFormat(Range cell)
        {
            try
            {
                return cell.NumberFormat?.ToString().Contains("%") ?? false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The value at data point <paramref name="point"/> of line <paramref name="line"/>, both
        /// 0-based, whatever the orientation.
        /// </summary>
        private object Get(int point, int line)
        {
            var lowerRow = values.GetLowerBound(0);
            var lowerColumn = values.GetLowerBound(1);
            return orientation == CategoriesLocation.InColumns
                ? values[lowerRow + point, lowerColumn + line]
                : values[lowerRow + line, lowerColumn + point];
        }

        private Range Cell(int point, int line)
        {
            return orientation == CategoriesLocation.InColumns
                ? area.Cells[point + 1, line + 1]
                : area.Cells[line + 1, point + 1];
        }

        /// <summary>
        /// The cells of line <paramref name="line"/> from data point <paramref name="firstPoint"/> to the end.
        /// </summary>
        private Range Line(int line, int firstPoint)
        {
            var first = Cell(firstPoint, line);
            var count = pointsCount - firstPoint;
            return orientation == CategoriesLocation.InColumns ? first.Resize[count, 1] : first.Resize[1, count];
        }

        private static bool IsEmpty(object value)
        {
            return value == null || value is string s && s.Trim().Length == 0;
        }

        private static bool IsText(object value)
        {
            return value is string s && s.Trim().Length > 0;
        }

        private static bool IsNumber(object value)
        {
            return value is double || value is int || value is decimal || value is float;
        }
    }
}
