using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using RalteTra.Logging;
using RalteTra.Standards;
using RalteTra.VisualizationLogic;
using Chart = RalteTra.VisualizationLogic.Chart;
using Series = Microsoft.Office.Interop.Excel.Series;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Finds the add-in's charts behind the Excel charts of the active sheet, loads and releases
    /// them, clears a chart's stored data, and formats data labels and gridlines.
    /// </summary>
    public static class ChartHelpers
    {
        /// <summary>
        /// The add-in chart of the chart that is selected in Excel, or null.
        /// </summary>
        public static Chart GetActiveChart()
        {
            // The active chart is not released here: its wrapper is the one the loaded chart
            // holds in its chart field.
            try
            {
                var activeChart = AddinModule.CurrentInstance.ExcelApp.ActiveChart;
                if (activeChart == null)
                {
                    return null;
                }
                var id = GetChartId(activeChart);
                var visualizations = AddinModule.CurrentInstance.visualizations;
                Chart chart;
                return visualizations != null && visualizations.TryGetValue(id, out chart) ? chart : null;
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.FormatExceptionMessage(e));
                return null;
            }
        }

        /// <summary>
        /// The loaded chart with the highest id, which is the one inserted last.
        /// </summary>
        public static Chart GetLastInsertedChart()
        {
            var visualizations = AddinModule.CurrentInstance.visualizations;
            if (visualizations == null || visualizations.Count == 0)
            {
                return null;
            }
            return visualizations[visualizations.Keys.Max()];
        }

        /// <summary>
        /// The id of an add-in chart, read from its chart object's name "VI&lt;id&gt;"
        /// (see ChartInserter.AddChart); -1 for any other chart.
        /// </summary>
        public static int GetChartId(Microsoft.Office.Interop.Excel.Chart chart)
        {
            ChartObject chartObject = null;
            try
            {
                chartObject = chart.Parent as ChartObject;
                return GetChartId(chartObject?.Name);
            }
            catch
            {
                return -1;
            }
            finally
            {
                Helpers.ReleaseComObject(chartObject);
            }
        }

        internal static int GetChartId(string chartObjectName)
        {
            if (chartObjectName == null || !chartObjectName.StartsWith("VI"))
            {
                return -1;
            }
            int id;
            return int.TryParse(chartObjectName.Substring(2), out id) ? id : -1;
        }

        /// <summary>
        /// Builds the add-in charts of the active sheet from their "VI&lt;id&gt;" and
        /// "VI&lt;id&gt;_Data" custom properties. Charts without properties are skipped.
        /// </summary>
        /// <param name="releaseLoadedCharts">Release the charts loaded so far first.</param>
        /// <param name="hookEvents">Attach the Excel chart events of each loaded chart.</param>
        public static Dictionary<int, Chart> LoadCharts(bool releaseLoadedCharts, bool hookEvents)
        {
            if (releaseLoadedCharts)
            {
                ReleaseCurrentlyLoadedCharts();
            }
            var charts = new Dictionary<int, Chart>();
            var worksheet = WorksheetHelpers.GetActiveWorksheet();
            if (worksheet == null)
            {
                return charts;
            }
            ChartObjects chartObjects = null;
            try
            {
                chartObjects = (ChartObjects)worksheet.ChartObjects();
                for (var i = 1; i <= chartObjects.Count; i++)
                {
                    var chartObject = (ChartObject)chartObjects.Item(i);
                    var id = GetChartId(chartObject.Name);
                    var properties = ParseProperties(CustomPropertiesHelpers.GetCustomPropertyValue("VI" + id));
                    if (id == -1 || properties == null)
                    {
                        Helpers.ReleaseComObject(chartObject);
                        continue;
                    }
                    var dataProperties = ParseProperties(CustomPropertiesHelpers.GetCustomPropertyValue("VI" + id + "_Data")) ?? new Dictionary<string, string>();
                    dataProperties["Id"] = id.ToString();
                    try
                    {
                        var chart = Controller.Controller.LoadChart(properties, dataProperties, chartObject.Chart, id);
                        if (chart != null)
                        {
                            if (hookEvents)
                            {
                                chart.HookEvents();
                            }
                            charts[id] = chart;
                        }
                    }
                    catch (Exception e)
                    {
                        LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Loading chart " + id + " " + Helpers.FormatExceptionMessage(e));
                    }
                    Helpers.ReleaseComObject(chartObject);
                }
            }
            finally
            {
                Helpers.ReleaseComObject(chartObjects);
                Helpers.ReleaseComObject(worksheet);
            }
            return charts;
        }

        /// <summary>
        /// Splits a stored "Key:Value Key:Value" text into its pairs (the value is what follows
        /// the first colon, spaces included, up to the next " Key:"); null for no text.
        /// </summary>
        internal static Dictionary<string, string> ParseProperties(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            var properties = new Dictionary<string, string>();
            foreach (var pair in Regex.Split(text, @" +(?=\w+:)"))
            {
                var colon = pair.IndexOf(':');
                if (colon > 0)
                {
                    properties[pair.Substring(0, colon)] = pair.Substring(colon + 1);
                }
            }
            return properties;
        }

        public static void ReleaseCurrentlyLoadedCharts()
        {
            var visualizations = AddinModule.CurrentInstance.visualizations;
            if (visualizations == null)
            {
                return;
            }
            foreach (var chart in visualizations.Values)
            {
                chart.ReleaseObjects();
            }
            visualizations.Clear();
        }

        /// <summary>
        /// Removes what the workbook keeps for chart <paramref name="chartId"/>: its names on the
        /// active sheet, its custom properties, and its entry among the loaded charts.
        /// </summary>
        public static void ClearChartData(int chartId)
        {
            var prefix = "VI" + chartId + "_";
            var worksheet = WorksheetHelpers.GetActiveWorksheet();
            if (worksheet != null)
            {
                Names names = null;
                try
                {
                    names = worksheet.Names;
                    var toDelete = new List<string>();
                    for (var i = 1; i <= names.Count; i++)
                    {
                        Name name = names.Item(i);
                        // Sheet names come as "Sheet1!VI3_Max"; the part after "!" is compared.
                        var localName = name.Name.Substring(name.Name.IndexOf('!') + 1);
                        if (localName.StartsWith(prefix))
                        {
                            toDelete.Add(localName);
                        }
                        Helpers.ReleaseComObject(name);
                    }
                    foreach (var name in toDelete)
                    {
                        WorksheetHelpers.DeleteNameFromActiveWorksheet(name);
                    }
                }
                finally
                {
                    Helpers.ReleaseComObject(names);
                    Helpers.ReleaseComObject(worksheet);
                }
            }
            CustomPropertiesHelpers.DeleteCustomProperty("VI" + chartId);
            CustomPropertiesHelpers.DeleteCustomProperty(prefix + "Data");
            CustomPropertiesHelpers.DeleteCustomProperty(prefix + "Difference1");
            CustomPropertiesHelpers.DeleteCustomProperty(prefix + "Difference2");
            AddinModule.CurrentInstance.visualizations?.Remove(chartId);
        }

        /// <summary>
        /// Writes the highlighted categories of a chart as the array constant
        /// {"a";"b"} in the name &lt;chartName&gt;Highlights; no categories give {"-1"}.
        /// </summary>
        /// <param name="joinedList">The categories joined with the quoted row separator ("&lt;sep&gt;").</param>
        public static void SetHighlights(string chartName, string joinedList)
        {
            var list = string.IsNullOrEmpty(joinedList) ? "-1" : joinedList;
            WorksheetHelpers.AddNameToActiveWorksheet(chartName + "Highlights", "{\"" + list + "\"}", true);
        }

        /// <summary>
        /// The first series named <paramref name="name"/>, or null.
        /// </summary>
        public static Series GetSeries(SeriesCollection seriesCollection, string name)
        {
            for (var i = 1; i <= seriesCollection.Count; i++)
            {
                Series series = seriesCollection.Item(i);
                if (series.Name == name)
                {
                    return series;
                }
                Helpers.ReleaseComObject(series);
            }
            return null;
        }

        public static void ApplyFontToDataLabels(Dictionary<string, Series> series, string seriesName, Style style, bool italic, bool bold)
        {
            Series found;
            if (series.TryGetValue(seriesName, out found))
            {
                ApplyFontToDataLabels(found, style, italic, bold);
            }
        }

        /// <summary>
        /// Gives the series' data labels the style's label font, in italic and bold as asked.
        /// </summary>
        public static void ApplyFontToDataLabels(Series series, Style style, bool italic, bool bold)
        {
            if (series == null || !series.HasDataLabels)
            {
                return;
            }
            var dataLabels = (DataLabels)series.DataLabels();
            var font = dataLabels.Format.TextFrame2.TextRange.Font;
            font.Name = style.labelsFontSettings?.Font?.Name ?? "Calibri";
            font.Size = style.labelsFontSettings?.Size ?? 11;
            font.Italic = italic ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            font.Bold = bold ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            Helpers.ReleaseComObject(font);
            Helpers.ReleaseComObject(dataLabels);
        }

        public static void SetDataLabelsColor(Dictionary<string, Series> series, string seriesName, Color fill, Standards.Scenario.Pattern pattern, Color font)
        {
            Series found;
            if (series.TryGetValue(seriesName, out found))
            {
                SetDataLabelsColor(found, fill, pattern, font);
            }
        }

        /// <summary>
        /// Colours the series' data labels: the label box is filled with <paramref name="fill"/>
        /// when the pattern is a solid colour (and left empty otherwise), the text with
        /// <paramref name="font"/>.
        /// </summary>
        public static void SetDataLabelsColor(Series series, Color fill, Standards.Scenario.Pattern pattern, Color font)
        {
            if (series == null || !series.HasDataLabels)
            {
                return;
            }
            var dataLabels = (DataLabels)series.DataLabels();
            var format = dataLabels.Format;
            if (pattern == Standards.Scenario.Pattern.SolidColor)
            {
                format.Fill.Visible = MsoTriState.msoTrue;
                format.Fill.Solid();
                format.Fill.ForeColor.RGB = ColorTranslator.ToOle(fill);
            }
            else
            {
                format.Fill.Visible = MsoTriState.msoFalse;
            }
            format.TextFrame2.TextRange.Font.Fill.ForeColor.RGB = ColorTranslator.ToOle(font);
            Helpers.ReleaseComObject(format);
            Helpers.ReleaseComObject(dataLabels);
        }

        public static void ShowMajorGridlines(Microsoft.Office.Interop.Excel.Chart chart)
        {
            SetMajorGridlines(chart, true);
        }

        public static void HideMajorGridlines(Microsoft.Office.Interop.Excel.Chart chart)
        {
            SetMajorGridlines(chart, false);
        }

        private static void SetMajorGridlines(Microsoft.Office.Interop.Excel.Chart chart, bool visible)
        {
            var axis = (Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
            axis.HasMajorGridlines = visible;
            Helpers.ReleaseComObject(axis);
        }

        /// <summary>
        /// The format of a difference label: the number format with an explicit sign, e.g.
        /// "#,##0" gives "+#,##0;-#,##0;0". A format that has sections already is kept.
        /// </summary>
        public static string GetUdfLabelFormat(string numberFormat)
        {
            if (string.IsNullOrEmpty(numberFormat) || numberFormat.Contains(";"))
            {
                return numberFormat;
            }
            return "+" + numberFormat + ";-" + numberFormat + ";" + numberFormat;
        }

        public static bool IsVarianceAreaPlusMinusChart(Chart chart)
        {
            return chart is VarianceAreaChart && chart.ChartOptions == ChartOptions.PlusMinus;
        }

        public static bool IsTimeAndStructureMultipleChart(Chart chart)
        {
            return chart is TimeAndStructureChart &&
                   (chart.ChartOptions == ChartOptions.Multiple || chart.ChartOptions == ChartOptions.MultiplesWithArrows);
        }

        public static bool IsStructureChart(Chart chart)
        {
            return chart.ChartTask == ChartTask.Structure;
        }

        public static bool IsVarianceAreaChart(Chart chart)
        {
            return chart.ChartTask == ChartTask.VarianceArea;
        }

        public static bool IsVarianceACTChart(Chart chart)
        {
            return chart.ChartTask == ChartTask.VarianceACT;
        }

        public static Worksheet GetActiveExcelWorksheet()
        {
            return WorksheetHelpers.GetActiveWorksheet();
        }
    }
}
