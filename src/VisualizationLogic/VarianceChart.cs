using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.Helpers;
using RalteTra.Helpers.Sorters;
using RalteTra.Standards;
using Color = System.Drawing.Color;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The base of the variance charts, and the PlusMinus chart itself: the deviation of the
	/// comparison (actual) from the base (previous year or plan) per category, absolute or in
	/// percent of the base, as columns or bars coloured by their sign. Its subclasses change the
	/// series (integrated variance, dots, areas, waterfall); the names, labels, KPI colours and the
	/// absolute/relative switch are shared.
	/// </summary>
	public class VarianceChart : Chart {
		public VarianceChart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection)
			: base(chartTask, chartShape, chartOrientation, chartOptions, absolute, data, style, fullSelection) { }

		public VarianceChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties,
			Microsoft.Office.Interop.Excel.Chart chart, int id) : base(properties, dataProperties, chart, id) { }

		/// <summary>
		/// A sheet-qualified reference to one of this chart's names, e.g. "'Sheet1'!VI3_Positive".
		/// </summary>
		protected string Ref(string suffix) {
			return chartPrefix + suffix;
		}

		protected static string Bool(bool value) {
			return value ? "TRUE" : "FALSE";
		}

		protected bool IsBar => IsVerticalChart();

		protected XlChartType ClusteredType => IsBar ? XlChartType.xlBarClustered : XlChartType.xlColumnClustered;

		protected XlChartType StackedType => IsBar ? XlChartType.xlBarStacked : XlChartType.xlColumnStacked;

		protected XlDataLabelPosition OutsideEnd => XlDataLabelPosition.xlLabelPositionOutsideEnd;

		public override bool ParseData() {
			data.SetData(id);
			if (!HasRequiredData()) {
				return false;
			}
			data.AddNames(name);
			return true;
		}

		/// <summary>
		/// A deviation needs a base and a comparison.
		/// </summary>
		protected virtual bool HasRequiredData() {
			return data.HasBase && data.BaseColumn != null && data.ComparisonColumn1 != null;
		}

		protected override void LoadChartData(Dictionary<string, string> dataProperties) {
			data = new VisualizationData(dataProperties);
		}

		public override void Plot() {
			InitializeChart();
			AddDataNames();
			AddMaxAndMinNames();
			AddDataSeries();
			FinalizeChart();
		}

		/// <summary>
		/// The names whose worksheet functions compute the plotted values.
		/// </summary>
		protected virtual void AddDataNames() {
			AddUdfName("Positive", "PlusMinusPositive", Ref("BaseColumn"), Ref("ComparisonColumn1"), Bool(Absolute));
			AddUdfName("Negative", "PlusMinusNegative", Ref("BaseColumn"), Ref("ComparisonColumn1"), Bool(Absolute));
		}

		/// <summary>
		/// VI&lt;id&gt;_Max and VI&lt;id&gt;_Min, which bound the value axis through the hidden
		/// Max and Min series.
		/// </summary>
		protected virtual void AddMaxAndMinNames() {
			AddUdfName("Max", "MaxFromScenarios", Ref("Positive"));
			AddUdfName("Min", "MinFromScenarios", Ref("Negative"));
		}

		protected virtual void AddDataSeries() {
			ReleaseSeries(AddSeries("Positive", ClusteredType, "Positive"));
			ReleaseSeries(AddSeries("Negative", ClusteredType, "Negative"));
		}

		/// <summary>
		/// Hidden Max and Min series as scatter points, for the stacked charts: a bar or column
		/// series would add its value onto a stack. Vertical charts take the bound as X, others as Y.
		/// </summary>
		protected void AddScatterMinAndMax() {
			foreach (var minOrMax in new[] { "Max", "Min" }) {
				SetVisibleMinOrMax(minOrMax);
				Series series = ((dynamic)chart.SeriesCollection()).NewSeries();
				series.Name = minOrMax;
				series.ChartType = XlChartType.xlXYScatter;
				series.AxisGroup = XlAxisGroup.xlPrimary;
				series.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
				PointScatterBound(series, minOrMax, chartPrefix);
				ReleaseSeries(series);
			}
		}

		/// <summary>
		/// Points the hidden scatter bounds at this chart's visible bounds, or at the report's
		/// (RE&lt;id&gt;_VisibleMax/Min) while the chart is in a report.
		/// </summary>
		protected void PointScatterMinAndMax(bool useReportPrefix) {
			var prefix = GetPrefix(useReportPrefix);
			var series = GetSeries();
			try {
				foreach (var minOrMax in new[] { "Max", "Min" }.Where(series.ContainsKey)) {
					PointScatterBound(series[minOrMax], minOrMax, prefix);
				}
			} finally {
				ReleaseAll(series);
			}
		}

		private void PointScatterBound(Series series, string minOrMax, string prefix) {
			if (IsVerticalChart()) {
				series.XValues = "=" + prefix + "Visible" + minOrMax;
				series.Values = "={0}";
			} else {
				series.Values = "=" + prefix + "Visible" + minOrMax;
				series.XValues = "={1}";
			}
		}

		protected void AddUdfName(string suffix, string function, params string[] args) {
			SeriesFormatting.AddUdfName(this, suffix, function, args);
		}

		protected Series AddSeries(string seriesName, XlChartType chartType, string valuesSuffix) {
			return SeriesFormatting.AddSeries(chart, seriesName, chartType, "=" + Ref(valuesSuffix), "=" + Ref("CategoriesColumn"));
		}

		protected static void ReleaseSeries(Series series) {
			Helpers.Helpers.ReleaseComObject(series);
		}

		protected double?[] GetNumbers(string suffix) {
			return SeriesFormatting.GetNumbers(this, suffix);
		}

		/// <summary>
		/// Flips between absolute and relative deviations: the names are written again with the
		/// new setting, then labels and bounds follow.
		/// </summary>
		public virtual void ToggleRelativeAbsolute() {
			var state = new ExcelHandlers.ExcelState();
			try {
				state.DisableCalulationsAndScreenUpdating();
				AddinModule.CurrentInstance.triggerChartEvents = false;
				Absolute = !Absolute;
				AddDataNames();
				AddMaxAndMinNames();
				SetFormat();
			} finally {
				AddinModule.CurrentInstance.triggerChartEvents = true;
				state.RestoreCalculationsAndScreenUpdating();
			}
		}

		/// <summary>
		/// The number format of the labels: the absolute or the relative one.
		/// </summary>
		public string GetFormat() {
			return Absolute ? AbsoluteFormat : RelativeFormat;
		}

		public override void SetAxisAndCategories() {
			SetCategoryAndValueAxes();
		}

		public override void ApplyStyleToAxis() {
			StyleCategoryAxis();
		}

		/// <summary>
		/// The deviations stand on the axis as measured from the base, so the axis is drawn as
		/// the base scenario's axis.
		/// </summary>
		protected override Scenario? AxisScenario => data.BaseColumn?.scenario ?? Scenario.PreviousYear;

		/// <summary>
		/// The deviations are blocks, as wide as the style's variance shape says.
		/// </summary>
		protected virtual bool HasDeviationBlocks => true;

		// These charts show one deviation series; a point legend has nothing to name.
		public override void ShowFirstPointLegend() { }
		public override void HideFirstPointLegend() { }
		public override void ShowLastPointLegend() { }
		public override void HideLastPointLegend() { }

		public override void AddHighlight(string category) {
			AddHighlightedCategory(category);
		}

		public override void DeleteHighlight() {
			ClearHighlights();
		}

		public override void DeleteHighlight(string category) {
			base.DeleteHighlight(category);
			if (SupportsHighlights) {
				ApplyChartStyle();
			}
		}

		/// <summary>
		/// The data columns a report can sort by, with the name shown for each.
		/// </summary>
		public override IDictionary<string, string> GetLocalizedColumns() {
			return new Dictionary<string, string> {
				{ "ComparisonColumn1", Localizations.CommonControls.Actual },
				{ "BaseColumn", Localizations.CommonControls.Target }
			};
		}

		public override double GetSortValue(string column, Sorter sorter) {
			return SeriesFormatting.SortValue(this, column, sorter);
		}

		/// <summary>
		/// Labels sit at the ends of the columns, so the axis leaves room for them.
		/// </summary>
		public override bool ShouldUseLabelOffset() {
			return true;
		}

		protected override void SetChartFormat() {
			var series = GetSeries();
			try {
				Series positive;
				if (series.TryGetValue("Positive", out positive)) {
					SeriesFormatting.SetLabels(positive, SeriesFormatting.SignedFormat(GetFormat()), OutsideEnd);
				}
				Series negative;
				if (series.TryGetValue("Negative", out negative)) {
					SeriesFormatting.SetLabels(negative, SeriesFormatting.SignedFormat(GetFormat()), OutsideEnd);
				}
				ChangeLabelDensity();
			} finally {
				ReleaseAll(series);
			}
		}

		protected override void ApplyChartStyle() {
			var series = GetSeries();
			try {
				Series positive;
				if (series.TryGetValue("Positive", out positive)) {
					SeriesFormatting.SetFill(positive, GetPositiveColor(0));
				}
				Series negative;
				if (series.TryGetValue("Negative", out negative)) {
					SeriesFormatting.SetFill(negative, GetNegativeColor(0));
				}
				ApplyLabelFonts(series, "Positive", "Negative");
			} finally {
				ReleaseAll(series);
			}
			if (HasDeviationBlocks) {
				ChartGroup group = (ChartGroup)chart.ChartGroups(1);
				group.GapWidth = SeriesFormatting.DeviationGapWidth(Style.deviationShape);
				Helpers.Helpers.ReleaseComObject(group);
			}
			StyleCategoryAxisLine();
		}

		/// <summary>
		/// The style's label font on the labels of the given series; relative labels may be
		/// italic.
		/// </summary>
		protected void ApplyLabelFonts(Dictionary<string, Series> series, params string[] seriesNames) {
			SeriesFormatting.ApplyLabelFonts(series, Style, !Absolute, seriesNames);
		}

		protected static void ReleaseAll(Dictionary<string, Series> series) {
			SeriesFormatting.ReleaseAll(series);
		}

		/// <summary>
		/// Shows the deviation labels at the chosen density, counted over both signs.
		/// </summary>
		protected override void ChangeLabelDensity() {
			var positiveValues = GetNumbers("Positive");
			var negativeValues = GetNumbers("Negative");
			var deviations = positiveValues.Select((v, i) => v ?? At(negativeValues, i)).ToArray();
			var show = SeriesFormatting.LabelPoints(deviations, LabelDensityBaseSeries);
			ShowLabelsAt(new[] { "Positive", "Negative" }, show);
		}

		protected static double? At(double?[] values, int index) {
			return index < values.Length ? values[index] : null;
		}

		protected void ShowLabelsAt(string[] seriesNames, bool[] show) {
			SeriesFormatting.ShowLabelsAt(this, seriesNames, show);
		}

		/// <summary>
		/// Writes the names the chart calculates with worksheet functions, as Plot writes them.
		/// </summary>
		public override void AddMissingNamesForSharePoint(Worksheet worksheet) {
			AddDataNames();
			AddMaxAndMinNames();
		}

		/// <summary>
		/// The two ends of difference highlight &lt;number&gt;: the plotted deviation at each of its
		/// categories.
		/// </summary>
		public override void SetDifferenceHighlightValues(int number) {
			for (var k = 1; k <= 2; k++) {
				AddUdfName($"Difference{number}Y{k}", "PlusMinusDifferenceY", Ref("CategoriesColumn"), Ref("BaseColumn"), Ref("ComparisonColumn1"),
					Ref($"Difference{number}Category{k}"), Ref($"Difference{number}Index{k}"), Bool(Absolute));
			}
		}

		/// <summary>
		/// The share of a category slot the columns fill: with the chart group's gap width g
		/// (percent of a column) a column takes 100 / (100 + g) of its slot.
		/// </summary>
		public override double GetDifferenceConnectorColumnWidth() {
			return SeriesFormatting.ColumnWidthShare(chart);
		}

		public override string GetValuesColumn() {
			return Ref("ComparisonColumn1");
		}

		/// <summary>
		/// These charts keep Excel's category axis, so there is no scatter axis to add.
		/// </summary>
		public override void AddScatterAxis() { }

		/// <summary>
		/// A difference highlight compares two categories of the one deviation series, not two
		/// scenarios.
		/// </summary>
		public override bool SupportsDifferenceHighlightOnScenarios() {
			return false;
		}
	}
}
