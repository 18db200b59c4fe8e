using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.Localizations;
using RalteTra.Logging;
using RalteTra.Reporting;
using RalteTra.Reporting.Layouting;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Creates, finds, loads and releases the reports of the active sheet. A report is stored in
    /// the custom property "RE&lt;id&gt;" ("ReportType:… Charts:3;5 …"), its charts carry its id
    /// (Chart.ReportId), and its charts are put in an Excel group named "RE&lt;id&gt;" when it is
    /// selected.
    /// </summary>
    public static class ReportHelpers
    {
        private const string ReportsCountProperty = "ReportsCount";

        /// <summary>
        /// Makes a report of the selected charts that are in no report yet.
        /// </summary>
        /// <param name="silent">Don't tell the user when fewer than two such charts are selected.</param>
        public static Report GroupObjects(ReportType reportType, bool silent)
        {
            return GroupObjects(reportType, silent, null);
        }

        /// <summary>
        /// Makes a small-multiples report of the selected charts, or of the given charts; the
        /// caller lays it out.
        /// </summary>
        public static SmallMultiples CreateSmallMultiples(bool silent, IEnumerable<int> chartIds)
        {
            return GroupObjects(ReportType.SmallMultiples, silent, chartIds) as SmallMultiples;
        }

        private static Report GroupObjects(ReportType reportType, bool silent, IEnumerable<int> chartIds)
        {
            var ids = (chartIds ?? GetSelectedChartIds()).Where(IsStandaloneChart).Distinct().ToList();
            if (ids.Count < 2)
            {
                if (!silent)
                {
                    new Forms.MessageBox(Notifications.SelectChartsToGroup).ShowDialog();
                }
                return null;
            }
            var reportId = GetNewReportId();
            Report report;
            if (reportType == ReportType.ScaleGroup)
            {
                report = new ScaleGroup(reportId, ids);
            }
            else
            {
                report = new SmallMultiples(reportId, ids, 0);
            }
            // Registered first: joining a chart asks its report whether to show gridlines.
            AddinModule.CurrentInstance.reports[reportId] = report;
            report.Create();
            LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Create " + reportType, report);
            return report;
        }

        private static bool IsStandaloneChart(int chartId)
        {
            VisualizationLogic.Chart chart;
            return AddinModule.CurrentInstance.visualizations.TryGetValue(chartId, out chart) && chart.IsStandaloneChart;
        }

        /// <summary>
        /// The ids of the add-in charts among the selected shapes, in selection order.
        /// </summary>
        private static List<int> GetSelectedChartIds()
        {
            var shapes = SelectedShapes.Get();
            var ids = shapes.Select(shape => ChartHelpers.GetChartId(shape.Name)).ToList();
            SelectedShapes.Release(shapes);
            return ids;
        }

        private static int GetNewReportId()
        {
            int count;
            int.TryParse(CustomPropertiesHelpers.GetCustomPropertyValue(ReportsCountProperty), NumberStyles.Integer, CultureInfo.InvariantCulture, out count);
            CustomPropertiesHelpers.AddCustomProperty(ReportsCountProperty, (count + 1).ToString(CultureInfo.InvariantCulture));
            return count;
        }

        /// <summary>
        /// The report whose element is selected: its group, or one of its charts.
        /// </summary>
        public static Report GetReportFromChildElement()
        {
            var report = GetActiveReportFromSelection();
            if (report != null)
            {
                return report;
            }
            var chart = ChartHelpers.GetActiveChart();
            return chart != null && chart.IsInReport ? GetReportFromId(chart.ReportId) : null;
        }

        public static bool IsReportSelected()
        {
            return GetReportId() != -1;
        }

        /// <summary>
        /// The id of the report whose group is selected; -1 when no report is selected.
        /// </summary>
        public static int GetReportId()
        {
            GroupObject group = null;
            try
            {
                group = AddinModule.CurrentInstance.ExcelApp.Selection as GroupObject;
                var id = GetReportId(group?.Name);
                return GetReportFromId(id) != null ? id : -1;
            }
            catch
            {
                return -1;
            }
            finally
            {
                Helpers.ReleaseComObject(group);
            }
        }

        /// <summary>
        /// The id in a report group's name "RE&lt;id&gt;"; -1 for any other name.
        /// </summary>
        internal static int GetReportId(string groupName)
        {
            int id;
            if (groupName == null || !groupName.StartsWith("RE") || !int.TryParse(groupName.Substring(2), NumberStyles.None, CultureInfo.InvariantCulture, out id))
            {
                return -1;
            }
            return id;
        }

        public static Report GetActiveReportFromSelection()
        {
            return GetReportFromId(GetReportId());
        }

        public static Report GetReportFromId(int reportId)
        {
            Report report;
            AddinModule.CurrentInstance.reports.TryGetValue(reportId, out report);
            return report;
        }

        /// <summary>
        /// The group shape "RE&lt;id&gt;" on the active sheet, or null.
        /// </summary>
        internal static Shape GetReportShape(int reportId)
        {
            var worksheet = WorksheetHelpers.GetActiveWorksheet();
            Shapes shapes = null;
            try
            {
                shapes = worksheet.Shapes;
                return shapes.Item("RE" + reportId);
            }
            catch
            {
                return null;
            }
            finally
            {
                Helpers.ReleaseComObject(shapes);
                Helpers.ReleaseComObject(worksheet);
            }
        }

        /// <summary>
        /// Builds the reports of the loaded charts from their custom properties; a report whose
        /// property is missing is skipped.
        /// </summary>
        public static Dictionary<int, Report> LoadReports(bool releaseLoadedReports)
        {
            if (releaseLoadedReports)
            {
                ReleaseCurrentlyLoadedReports();
            }
            var reports = new Dictionary<int, Report>();
            foreach (var reportId in AddinModule.CurrentInstance.visualizations.Values.Where(chart => chart.IsInReport).Select(chart => chart.ReportId).Distinct())
            {
                try
                {
                    var report = LoadReport(reportId, ChartHelpers.ParseProperties(CustomPropertiesHelpers.GetCustomPropertyValue("RE" + reportId)));
                    if (report != null)
                    {
                        reports[reportId] = report;
                    }
                }
                catch (Exception e)
                {
                    LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Loading report " + reportId + " " + Helpers.FormatExceptionMessage(e));
                }
            }
            return reports;
        }

        internal static Report LoadReport(int reportId, Dictionary<string, string> properties)
        {
            string value;
            if (properties == null || !properties.TryGetValue("Charts", out value))
            {
                return null;
            }
            var chartIds = value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(id => int.Parse(id, CultureInfo.InvariantCulture));
            properties.TryGetValue("ReportType", out value);
            if (value == ReportType.SmallMultiples.ToString())
            {
                int columns;
                properties.TryGetValue("Columns", out value);
                int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out columns);
                return new SmallMultiples(reportId, chartIds, columns) { group = GetReportShape(reportId) };
            }
            return new ScaleGroup(reportId, chartIds);
        }

        /// <summary>
        /// Nothing in the add-in stores ratios, so a sheet has none.
        /// </summary>
        public static List<Ratio> LoadRatios()
        {
            return new List<Ratio>();
        }

        public static void ReleaseCurrentlyLoadedReports()
        {
            var reports = AddinModule.CurrentInstance.reports;
            foreach (var smallMultiples in reports.Values.OfType<SmallMultiples>())
            {
                Helpers.ReleaseComObject(smallMultiples.group);
                smallMultiples.group = null;
            }
            reports.Clear();
        }
    }
}
