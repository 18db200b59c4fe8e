using System.Collections.Generic;
using System.Linq;
using RalteTra.Helpers;
using RalteTra.Standards;
using RalteTra.VisualizationLogic;
using RalteTra.VisualizationLogic.DifferenceHighlight;
using LabelDensityControl = RalteTra.Forms.VisualizationSettings.CommonControls.LabelDensity;

namespace RalteTra.Reporting
{
    /// <summary>
    /// Charts of the active sheet kept on one common scale. The report is stored like a chart:
    /// the custom property "RE&lt;id&gt;" holds its type and charts, and the sheet names
    /// RE&lt;id&gt;_VisibleMax and RE&lt;id&gt;_VisibleMin hold the common scale that the
    /// charts' Max and Min series point at (Chart.AddToGroup). A setting made on the report is
    /// made on each of its charts.
    /// </summary>
    public abstract class Report
    {
        public int id { get; }

        /// <summary>
        /// The prefix of the report's names, e.g. "RE2_".
        /// </summary>
        protected readonly string name;

        protected readonly List<int> chartIds;

        public int NumberOfVisualizations => chartIds.Count;

        public abstract ReportType ReportType { get; }

        protected Report(int id, IEnumerable<int> chartIds)
        {
            this.id = id;
            name = "RE" + id + "_";
            this.chartIds = chartIds.ToList();
        }

        public abstract bool ShouldDisplaySettingsForm();

        public virtual bool ShowGridlinesOnVerticalCharts()
        {
            return false;
        }

        /// <summary>
        /// The loaded chart at <paramref name="index"/> in the report's order, or null when it is
        /// not loaded.
        /// </summary>
        public Chart GetVisualization(int index)
        {
            Chart chart;
            AddinModule.CurrentInstance.visualizations.TryGetValue(chartIds[index], out chart);
            return chart;
        }

        protected IEnumerable<Chart> Visualizations
        {
            get
            {
                return Enumerable.Range(0, chartIds.Count).Select(GetVisualization).Where(chart => chart != null).ToList();
            }
        }

        /// <summary>
        /// Writes the common scale, points every chart at it and stores the report.
        /// </summary>
        public void Create()
        {
            RedoCalculations();
            foreach (var chart in Visualizations)
            {
                chart.AddToGroup(id, name);
            }
            SaveCustomProperties();
        }

        /// <summary>
        /// Writes RE&lt;id&gt;_VisibleMax and RE&lt;id&gt;_VisibleMin: the largest maximum and the
        /// smallest minimum of the report's charts.
        /// </summary>
        public void RedoCalculations()
        {
            WorksheetHelpers.AddNameToActiveWorksheet(name + "VisibleMax", GetScaleFormula("MAX", "Max", chartIds));
            WorksheetHelpers.AddNameToActiveWorksheet(name + "VisibleMin", GetScaleFormula("MIN", "Min", chartIds));
        }

        /// <summary>
        /// The formula of one bound of the common scale. Example: ("MAX", "Max", {3, 5}) gives
        /// "MAX(VI3_Max,VI5_Max)".
        /// </summary>
        public static string GetScaleFormula(string function, string bound, IEnumerable<int> chartIds)
        {
            return function + "(" + string.Join(",", chartIds.Select(chartId => "VI" + chartId + "_" + bound)) + ")";
        }

        /// <summary>
        /// The stored text, e.g. "ReportType:ScaleGroup Charts:3;5".
        /// </summary>
        public override string ToString()
        {
            return "ReportType:" + ReportType + " Charts:" + string.Join(";", chartIds);
        }

        /// <summary>
        /// Puts the charts in one Excel group named "RE&lt;id&gt;" and gives the group back.
        /// </summary>
        protected Microsoft.Office.Interop.Excel.Shape GroupCharts(IEnumerable<int> ids)
        {
            var worksheet = WorksheetHelpers.GetActiveWorksheet();
            try
            {
                object[] shapeNames = ids.Select(chartId => (object)("VI" + chartId)).ToArray();
                var group = worksheet.Shapes.Range[shapeNames].Group();
                group.Name = "RE" + id;
                return group;
            }
            finally
            {
                Helpers.Helpers.ReleaseComObject(worksheet);
            }
        }

        public void SaveCustomProperties()
        {
            CustomPropertiesHelpers.AddCustomProperty("RE" + id, ToString());
        }

        /// <summary>
        /// Gives the charts back their own scale and forgets the report.
        /// </summary>
        public virtual void Ungroup()
        {
            foreach (var chart in Visualizations)
            {
                chart.RemoveFromGroup();
            }
            DeleteReportData();
        }

        protected void DeleteReportData()
        {
            WorksheetHelpers.DeleteNameFromActiveWorksheet(name + "VisibleMax");
            WorksheetHelpers.DeleteNameFromActiveWorksheet(name + "VisibleMin");
            CustomPropertiesHelpers.DeleteCustomProperty("RE" + id);
            AddinModule.CurrentInstance.reports.Remove(id);
        }

        /// <summary>
        /// Called when a chart of the report is deleted. A report needs two charts; with fewer
        /// left it is ungrouped.
        /// </summary>
        public virtual void RemoveChartFromReport(int chartId)
        {
            chartIds.Remove(chartId);
            if (chartIds.Count < 2)
            {
                Ungroup();
                return;
            }
            RedoCalculations();
            SaveCustomProperties();
        }

        public void SetFormat(string format, bool absolute)
        {
            foreach (var chart in Visualizations)
            {
                if (absolute)
                {
                    chart.AbsoluteFormat = format;
                }
                else
                {
                    chart.RelativeFormat = format;
                }
                chart.SetFormat();
            }
        }

        public void SetKpiMeaning(KpiMeaning kpiMeaning)
        {
            foreach (var chart in Visualizations)
            {
                chart.SetKpiMeaning(kpiMeaning);
            }
        }

        public void SetLabelDensity(LabelDensity labelDensity, LabelDensityControl.ApplyToSeries applyToSeries)
        {
            foreach (var chart in Visualizations)
            {
                if (applyToSeries == LabelDensityControl.ApplyToSeries.Base)
                {
                    chart.LabelDensityBaseSeries = labelDensity;
                }
                else
                {
                    chart.LabelDensityComparisonSeries = labelDensity;
                }
            }
        }

        public void ApplyStyle(Style style)
        {
            foreach (var chart in Visualizations)
            {
                chart.Style = style;
            }
        }

        /// <summary>
        /// Sets every part-to-whole chart to the opposite of <paramref name="currentValue"/>, the
        /// value of the chart the user changed it on.
        /// </summary>
        public void ToggleSuppressSmallLabels(bool currentValue)
        {
            foreach (var chart in Visualizations.OfType<PartToWholeChart>())
            {
                chart.SupressLabels = !currentValue;
                chart.SetFormat();
            }
        }

        public void AddFirstPointLegend()
        {
            foreach (var chart in Visualizations)
            {
                chart.AddFirstPointLegend();
            }
        }

        public void AddLastPointLegend()
        {
            foreach (var chart in Visualizations)
            {
                chart.AddLastPointLegend();
            }
        }

        public void ToggleRelativeAbsolute(bool toRelative)
        {
            foreach (var chart in Visualizations.OfType<VarianceChart>())
            {
                // Only the charts not yet showing the wanted labels are toggled.
                if (chart.Absolute == toRelative)
                {
                    chart.ToggleRelativeAbsolute();
                }
            }
        }

        public void SetMinLimit(double minLimit)
        {
            foreach (var chart in Visualizations.OfType<PlusMinusDotChart>())
            {
                chart.AddMinLimit(minLimit);
            }
        }

        public void SetMinLimit(string r1c1)
        {
            foreach (var chart in Visualizations.OfType<PlusMinusDotChart>())
            {
                chart.AddMinLimitR1C1(r1c1);
            }
        }

        /// <summary>
        /// The limit is the number the user entered ("5" or "=5") or a cell ("=R2C3").
        /// </summary>
        public void SetMaxLimit(string maxLimit)
        {
            var isNumber = Helpers.Helpers.GetNumberFromUserInput(maxLimit.Replace("=", string.Empty)) != null;
            foreach (var chart in Visualizations.OfType<PlusMinusDotChart>())
            {
                if (isNumber)
                {
                    chart.AddMaxLimit(maxLimit);
                }
                else
                {
                    chart.AddMaxLimitR1C1(maxLimit);
                }
            }
        }

        public void AddPositiveBreak(double value)
        {
            foreach (var chart in Visualizations.OfType<ContributionChart>())
            {
                chart.AddPositiveBreak(value, true);
                chart.SetFormat();
            }
        }

        public void AddNegativeBreak(double value)
        {
            foreach (var chart in Visualizations.OfType<ContributionChart>())
            {
                chart.AddNegativeBreak(value, true);
                chart.SetFormat();
            }
        }

        /// <summary>
        /// The range of the running totals over all contribution charts of the report.
        /// </summary>
        internal ContributionCumulative GetCumulativeValue()
        {
            var cumulatives = Visualizations.OfType<ContributionChart>().Select(chart => chart.GetContributionCumulative()).ToList();
            return new ContributionCumulative
            {
                Min = cumulatives.Min(cumulative => cumulative.Min),
                Max = cumulatives.Max(cumulative => cumulative.Max),
                IsBaseValueMax = cumulatives.All(cumulative => cumulative.IsBaseValueMax)
            };
        }

        public void AddDifferenceHighlight()
        {
            foreach (var chart in Visualizations)
            {
                var number = chart.GetDifferenceNumber();
                chart.CreateDifferenceHighlight(number, chart.GetDifferencePosition());
                chart.AddDifferenceHighlight(number);
            }
        }

        public void DeleteDifferenceHighlightAtPosition(int position)
        {
            foreach (var chart in Visualizations)
            {
                chart.DeleteDifferenceHighlightAtPosition(position);
            }
        }

        public void SetShowDifferenceLabel(ShowDifferenceLabel showDifferenceLabel, int position)
        {
            foreach (var chart in Visualizations)
            {
                var differenceHighlight = chart.GetDifferenceHighlightFromPosition(position);
                if (differenceHighlight != null)
                {
                    differenceHighlight.ShowLabel = showDifferenceLabel;
                }
            }
        }

        public void SetDifferenceHighlightKpiMeaning(KpiMeaning kpiMeaning, int position)
        {
            foreach (var chart in Visualizations)
            {
                var differenceHighlight = chart.GetDifferenceHighlightFromPosition(position);
                if (differenceHighlight != null)
                {
                    chart.SetDifferenceHighlightKpiMeaning(kpiMeaning, differenceHighlight.index);
                }
            }
        }

        /// <summary>
        /// Gives the highlight at <paramref name="position"/> in every chart the scenarios of
        /// <paramref name="changedHighlight"/>, changed in one of them, and recalculates it.
        /// </summary>
        public void SetDifferenceHighlightParameters(DifferenceHighlight changedHighlight, int position)
        {
            foreach (var chart in Visualizations)
            {
                var differenceHighlight = chart.GetDifferenceHighlightFromPosition(position);
                if (differenceHighlight != null)
                {
                    differenceHighlight.TakeScenarios(changedHighlight);
                    chart.SetDifferenceHighlightParameters(differenceHighlight.index);
                }
            }
        }
    }
}
