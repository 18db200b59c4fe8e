using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using RalteTra.Constants.ChartConstant;
using RalteTra.DataParsing.ColumnTypes;
using RalteTra.DataParsing.VisualizationData.ProgramDataHandlers;
using RalteTra.Helpers;
using Chart = RalteTra.VisualizationLogic.Chart;
using Scenario = RalteTra.VisualizationLogic.Scenario;

namespace RalteTra.DataParsing.VisualizationData.ChartDataHandlers
{
    /// <summary>
    /// The parsed description of the cells a chart is made from: where the categories, headers
    /// and title are, which columns hold which scenario (previous year, actual, forecast,
    /// target), and how the chart arranges them into base/comparison columns, segments or series.
    /// The layout is saved in the custom property "VI&lt;id&gt;_Data"; the cells themselves are
    /// reached through the chart's worksheet names.
    /// </summary>
    public class VisualizationData
    {
        public int columnsPerChart;
        public bool dateCategories;

        public VisualizationDataOrganizer.CategoriesLocation Orientation { get; set; }
        public bool HasHeaders { get; set; }
        public bool HasTitle { get; set; }
        public bool TitleOutsideSeriesColumn { get; set; }
        public bool HasCategories { get; set; }
        public bool HasCategoriesClass1 { get; set; }
        public bool HasCategoriesClass2 { get; set; }
        public bool HasDataInPercents { get; set; }
        public bool HasBase { get; set; }

        /// <summary>
        /// The number of data points (categories).
        /// </summary>
        public int Count { get; set; }

        public Range title;
        public CategoriesColumn categories;
        public CategoriesColumn categoryClass1;
        public CategoriesColumn categoryClass2;

        public SeriesColumn previousYear;
        public SeriesColumn actual;
        public SeriesColumn forecast;
        public SeriesColumn target;

        /// <summary>
        /// Every value column of the data, in sheet order.
        /// </summary>
        public List<SeriesColumn> columns = new List<SeriesColumn>();
        public List<SeriesColumn> segments = new List<SeriesColumn>();
        public List<SeriesColumn> series = new List<SeriesColumn>();

        public SeriesColumn BaseColumn { get; set; }
        public SeriesColumn ComparisonColumn1 { get; set; }
        public SeriesColumn ComparisonColumn2 { get; set; }
        public SeriesColumn ComparisonColumn3 { get; set; }

        public VisualizationData(int columnsPerChart, VisualizationDataOrganizer.CategoriesLocation orientation, bool dateCategories)
        {
            this.columnsPerChart = columnsPerChart;
            Orientation = orientation;
            this.dateCategories = dateCategories;
        }

        /// <summary>
        /// Restores the data of a saved chart from its "VI&lt;id&gt;_Data" property. The entry
        /// "Id" (added by the loader) gives the chart's names, from which the ranges are resolved.
        /// </summary>
        public VisualizationData(Dictionary<string, string> properties)
        {
            columnsPerChart = GetInt(properties, "ColumnsPerChart");
            string orientation;
            if (properties.TryGetValue("Orientation", out orientation))
            {
                Orientation = (VisualizationDataOrganizer.CategoriesLocation)Enum.Parse(typeof(VisualizationDataOrganizer.CategoriesLocation), orientation);
            }
            dateCategories = GetBool(properties, "DateCategories");
            HasHeaders = GetBool(properties, "HasHeaders");
            HasTitle = GetBool(properties, "HasTitle");
            TitleOutsideSeriesColumn = GetBool(properties, "TitleOutsideSeriesColumn");
            HasCategories = GetBool(properties, "HasCategories");
            HasCategoriesClass1 = GetBool(properties, "HasCategoriesClass1");
            HasCategoriesClass2 = GetBool(properties, "HasCategoriesClass2");
            HasDataInPercents = GetBool(properties, "HasDataInPercents");
            HasBase = GetBool(properties, "HasBase");
            Count = GetInt(properties, "Count");

            var prefix = "VI" + GetInt(properties, "Id") + "_";
            if (HasCategories)
            {
                categories = new CategoriesColumn(string.Empty, GetNamedRange(prefix + "CategoriesColumn"));
            }
            if (HasCategoriesClass1)
            {
                categoryClass1 = new CategoriesColumn(string.Empty, GetNamedRange(prefix + "CategoriesClass1"));
            }
            if (HasCategoriesClass2)
            {
                categoryClass2 = new CategoriesColumn(string.Empty, GetNamedRange(prefix + "CategoriesClass2"));
            }
            segments = LoadColumns(properties, "Segments", prefix, "Segment");
            series = LoadColumns(properties, "Series", prefix, "Series");
            BaseColumn = LoadColumn(properties, "BaseColumn", prefix);
            ComparisonColumn1 = LoadColumn(properties, "ComparisonColumn1", prefix);
            ComparisonColumn2 = LoadColumn(properties, "ComparisonColumn2", prefix);
            ComparisonColumn3 = LoadColumn(properties, "ComparisonColumn3", prefix);
            foreach (var column in segments.Concat(series).Concat(new[] { BaseColumn, ComparisonColumn1, ComparisonColumn2, ComparisonColumn3 }))
            {
                if (column != null)
                {
                    columns.Add(column);
                    SetScenarioColumn(column);
                }
            }
        }

        /// <summary>
        /// Arranges the columns for the variance charts: the base is the previous year, or the
        /// target when there is no previous year; the comparisons are the actual, the forecast
        /// and (next to a previous-year base) the target. Then saves the data.
        /// </summary>
        public virtual void SetData(int id)
        {
            BaseColumn = previousYear ?? target;
            HasBase = BaseColumn != null;
            var comparisons = new List<SeriesColumn> { actual, forecast };
            if (BaseColumn != target)
            {
                comparisons.Add(target);
            }
            comparisons = comparisons.Where(c => c != null).ToList();
            ComparisonColumn1 = comparisons.ElementAtOrDefault(0);
            ComparisonColumn2 = comparisons.ElementAtOrDefault(1);
            ComparisonColumn3 = comparisons.ElementAtOrDefault(2);
            SaveData(id);
        }

        /// <summary>
        /// Remembers a column as the column of its scenario, unless that scenario has one already.
        /// </summary>
        internal void SetScenarioColumn(SeriesColumn column)
        {
            switch (column.scenario)
            {
                case Scenario.PreviousYear:
                    previousYear = previousYear ?? column;
                    break;
                case Scenario.Actual:
                    actual = actual ?? column;
                    break;
                case Scenario.Forecast:
                    forecast = forecast ?? column;
                    break;
                case Scenario.Target:
                    target = target ?? column;
                    break;
            }
        }

        /// <summary>
        /// Names the data on the active sheet with the chart prefix <paramref name="chartName"/>
        /// (e.g. "VI3_"): categories (or the constant {1;2;..;n} when there are none), category
        /// classes, segments, base and comparison columns and series, each with its header.
        /// </summary>
        public void AddNames(string chartName)
        {
            if (HasCategories)
            {
                WorksheetHelpers.AddRangeNameToActiveWorksheet(chartName + "CategoriesColumn", categories.range);
            }
            else
            {
                var numbers = "{" + string.Join(Helpers.Helpers.GetExcelRowSeparator(), Enumerable.Range(1, Math.Max(Count, 1))) + "}";
                WorksheetHelpers.AddNameToActiveWorksheet(chartName + "CategoriesColumn", numbers, true);
            }
            if (HasCategoriesClass1)
            {
                WorksheetHelpers.AddRangeNameToActiveWorksheet(chartName + "CategoriesClass1", categoryClass1.range);
            }
            if (HasCategoriesClass2)
            {
                WorksheetHelpers.AddRangeNameToActiveWorksheet(chartName + "CategoriesClass2", categoryClass2.range);
            }
            for (var i = 0; i < segments.Count; i++)
            {
                segments[i].AddNames(chartName + "Segment" + (i + 1));
            }
            BaseColumn?.AddNames(chartName + "BaseColumn");
            ComparisonColumn1?.AddNames(chartName + "ComparisonColumn1");
            ComparisonColumn2?.AddNames(chartName + "ComparisonColumn2");
            ComparisonColumn3?.AddNames(chartName + "ComparisonColumn3");
            // Series go last, so a column that is also a series keeps its "SeriesN" suffix.
            for (var i = 0; i < series.Count; i++)
            {
                series[i].AddNames(chartName + "Series" + (i + 1));
            }
        }

        /// <summary>
        /// Saves the layout in the custom property "VI&lt;id&gt;_Data" as "Key:Value" pairs;
        /// column lists are stored as their scenarios, e.g. "Segments:PreviousYear,Actual".
        /// </summary>
        public void SaveData(int chartId)
        {
            var sb = new StringBuilder();
            sb.Append("ColumnsPerChart:" + columnsPerChart);
            sb.Append(" Orientation:" + Orientation);
            sb.Append(" DateCategories:" + dateCategories);
            sb.Append(" HasHeaders:" + HasHeaders);
            sb.Append(" HasTitle:" + HasTitle);
            sb.Append(" TitleOutsideSeriesColumn:" + TitleOutsideSeriesColumn);
            sb.Append(" HasCategories:" + HasCategories);
            sb.Append(" HasCategoriesClass1:" + HasCategoriesClass1);
            sb.Append(" HasCategoriesClass2:" + HasCategoriesClass2);
            sb.Append(" HasDataInPercents:" + HasDataInPercents);
            sb.Append(" HasBase:" + HasBase);
            sb.Append(" Count:" + Count);
            sb.Append(" Segments:" + string.Join(",", segments.Select(s => s.scenario)));
            sb.Append(" Series:" + string.Join(",", series.Select(s => s.scenario)));
            sb.Append(" BaseColumn:" + BaseColumn?.scenario);
            sb.Append(" ComparisonColumn1:" + ComparisonColumn1?.scenario);
            sb.Append(" ComparisonColumn2:" + ComparisonColumn2?.scenario);
            sb.Append(" ComparisonColumn3:" + ComparisonColumn3?.scenario);
            CustomPropertiesHelpers.AddCustomProperty("VI" + chartId + "_Data", sb.ToString());
        }

        /// <summary>
        /// A column a difference highlight can compare, with the name of its header and its data
        /// column.
        /// </summary>
        public class HighlightColumn
        {
            public string headerName;
            public SeriesColumn column;
            public DataColumn dataColumn;

            public HighlightColumn(string headerName, SeriesColumn column, DataColumn dataColumn)
            {
                this.headerName = headerName;
                this.column = column;
                this.dataColumn = dataColumn;
            }
        }

        /// <summary>
        /// The columns a difference highlight can compare, with the name of their header and
        /// their data column.
        /// </summary>
        public IEnumerable<HighlightColumn> GetSeriesColumns(Chart chart)
        {
            for (var i = 0; i < segments.Count && i < 4; i++)
            {
                yield return new HighlightColumn($"Segment{i + 1}Header", segments[i], DataColumn.Segment1 + i);
            }
            // Variance area plus-minus charts name their base "Base" and their comparisons "Value<n>".
            var plusMinusArea = ChartHelpers.IsVarianceAreaPlusMinusChart(chart);
            if (BaseColumn != null)
            {
                yield return new HighlightColumn(plusMinusArea ? "BaseHeader" : "BaseColumnHeader", BaseColumn, DataColumn.BaseColumn);
            }
            var comparisons = new[] { ComparisonColumn1, ComparisonColumn2, ComparisonColumn3 };
            for (var i = 0; i < comparisons.Length; i++)
            {
                if (comparisons[i] != null)
                {
                    yield return new HighlightColumn(plusMinusArea && HasBase ? $"Value{i + 1}Header" : $"ComparisonColumn{i + 1}Header", comparisons[i], DataColumn.ComparisonColumn1 + i);
                }
            }
        }

        public void ReleaseObjects()
        {
            Helpers.Helpers.ReleaseComObject(title);
            categories?.ReleaseObjects();
            categoryClass1?.ReleaseObjects();
            categoryClass2?.ReleaseObjects();
            foreach (var column in columns)
            {
                column.ReleaseObjects();
            }
        }

        private static List<SeriesColumn> LoadColumns(Dictionary<string, string> properties, string key, string prefix, string suffix)
        {
            var result = new List<SeriesColumn>();
            string value;
            if (!properties.TryGetValue(key, out value) || string.IsNullOrEmpty(value))
            {
                return result;
            }
            var scenarios = value.Split(',');
            for (var i = 0; i < scenarios.Length; i++)
            {
                result.Add(LoadColumn(prefix + suffix + (i + 1), scenarios[i]));
            }
            return result;
        }

        private static SeriesColumn LoadColumn(Dictionary<string, string> properties, string key, string prefix)
        {
            string value;
            if (!properties.TryGetValue(key, out value) || string.IsNullOrEmpty(value))
            {
                return null;
            }
            return LoadColumn(prefix + key, value);
        }

        private static SeriesColumn LoadColumn(string name, string scenario)
        {
            return new SeriesColumn(GetNamedRange(name + "Header"), GetNamedRange(name), null)
            {
                header = name.Substring(name.IndexOf('_') + 1),
                scenario = (Scenario)Enum.Parse(typeof(Scenario), scenario)
            };
        }

        /// <summary>
        /// The cells a name on the active sheet refers to, or null when it is missing or holds a
        /// constant.
        /// </summary>
        private static Range GetNamedRange(string name)
        {
            try
            {
                return WorksheetHelpers.GetNameFromActiveWorksheet(name)?.RefersToRange;
            }
            catch
            {
                return null;
            }
        }

        private static bool GetBool(Dictionary<string, string> properties, string key)
        {
            string value;
            return properties.TryGetValue(key, out value) && value == "True";
        }

        private static int GetInt(Dictionary<string, string> properties, string key)
        {
            string value;
            int number;
            return properties.TryGetValue(key, out value) && int.TryParse(value, out number) ? number : 0;
        }
    }
}
