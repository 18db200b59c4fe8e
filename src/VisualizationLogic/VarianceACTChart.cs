using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.Helpers;
using RalteTra.Standards;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The integrated variance chart (VarianceACT) with bars: each category is one stack, the
	/// actual up to the smaller of actual and base, then the gain above the base (positive colour)
	/// or the shortfall up to the base (negative colour). Deviation labels sit on the gain or
	/// shortfall; actual labels where the stack shows the actual.
	/// </summary>
	public class VarianceACTChart : VarianceChart {
		public VarianceACTChart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection)
			: base(chartTask, chartShape, chartOrientation, chartOptions, absolute, data, style, fullSelection) { }

		public VarianceACTChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties,
			Microsoft.Office.Interop.Excel.Chart chart, int id) : base(properties, dataProperties, chart, id) { }

		protected override void AddDataNames() {
			AddUdfName("Actual", "VarianceACTSeries", Ref("BaseColumn"), Ref("ComparisonColumn1"));
			AddUdfName("Positive", "VarianceACTPositive", Ref("BaseColumn"), Ref("ComparisonColumn1"));
			AddUdfName("Negative", "VarianceACTNegative", Ref("BaseColumn"), Ref("ComparisonColumn1"));
		}

		protected override void AddMaxAndMinNames() {
			AddUdfName("Max", "MaxFromScenarios", Ref("BaseColumn"), Ref("ComparisonColumn1"));
			AddUdfName("Min", "MinFromScenarios", Ref("BaseColumn"), Ref("ComparisonColumn1"));
		}

		protected override void AddDataSeries() {
			ReleaseSeries(AddSeries("Actual", StackedType, "Actual"));
			ReleaseSeries(AddSeries("Positive", StackedType, "Positive"));
			ReleaseSeries(AddSeries("Negative", StackedType, "Negative"));
		}

		protected override void AddMinAndMax() {
			AddScatterMinAndMax();
		}

		public override void AddToGroup(int reportIdentifier, string reportPrefix) {
			base.AddToGroup(reportIdentifier, reportPrefix);
			PointBounds(true);
		}

		public override void RemoveFromGroup() {
			base.RemoveFromGroup();
			PointBounds(false);
		}

		/// <summary>
		/// Points the hidden bounds at this chart's visible bounds or at the report's.
		/// </summary>
		protected virtual void PointBounds(bool useReportPrefix) {
			PointScatterMinAndMax(useReportPrefix);
		}

		protected override bool SupportsHighlights => true;

		/// <summary>
		/// The stacks stand on the axis from 0, not from the base: a plain axis.
		/// </summary>
		protected override Scenario? AxisScenario => null;

		protected override void SetChartFormat() {
			var series = GetSeries();
			try {
				Series positive;
				if (series.TryGetValue("Positive", out positive)) {
					SeriesFormatting.SetLabels(positive, SeriesFormatting.FixedSignFormat(AbsoluteFormat, true), XlDataLabelPosition.xlLabelPositionCenter);
				}
				Series negative;
				if (series.TryGetValue("Negative", out negative)) {
					SeriesFormatting.SetLabels(negative, SeriesFormatting.FixedSignFormat(AbsoluteFormat, false), XlDataLabelPosition.xlLabelPositionCenter);
				}
				Series actual;
				if (series.TryGetValue("Actual", out actual)) {
					SeriesFormatting.SetLabels(actual, AbsoluteFormat, XlDataLabelPosition.xlLabelPositionInsideEnd);
				}
			} finally {
				ReleaseAll(series);
			}
			ChangeLabelDensity();
		}

		protected override void ApplyChartStyle() {
			var series = GetSeries();
			try {
				Series actual;
				if (series.TryGetValue("Actual", out actual)) {
					SeriesFormatting.FormatScenarioFill(actual, Style, data.ComparisonColumn1?.scenario ?? Scenario.Actual);
					SeriesFormatting.ColorHighlightedPoints(this, actual, Style.highlight);
				}
				Series positive;
				if (series.TryGetValue("Positive", out positive)) {
					SeriesFormatting.SetFill(positive, GetPositiveColor(0));
				}
				Series negative;
				if (series.TryGetValue("Negative", out negative)) {
					SeriesFormatting.SetFill(negative, GetNegativeColor(0));
				}
				ApplyLabelFonts(series, "Actual", "Positive", "Negative");
			} finally {
				ReleaseAll(series);
			}
			StyleCategoryAxisLine();
		}

		/// <summary>
		/// The base density picks the actual labels, the comparison density the deviation
		/// labels. The lower part shows the actual only where the actual is not above the base,
		/// so only there does it carry an actual label.
		/// </summary>
		protected override void ChangeLabelDensity() {
			var actualValues = GetNumbers("ComparisonColumn1");
			var positive = GetNumbers("Positive");
			var actualShown = SeriesFormatting.LabelPoints(actualValues, LabelDensityBaseSeries)
				.Select((show, i) => show && (i >= positive.Length || positive[i] == null)).ToArray();
			ShowLabelsAt(new[] { "Actual" }, actualShown);
			var negative = GetNumbers("Negative");
			var deviations = positive.Select((v, i) => v ?? At(negative, i)).ToArray();
			ShowLabelsAt(new[] { "Positive", "Negative" }, SeriesFormatting.LabelPoints(deviations, LabelDensityComparisonSeries));
		}

		/// <summary>
		/// The two ends of difference highlight &lt;number&gt;: the top of the stack (the larger of
		/// base and actual) at each of its categories.
		/// </summary>
		public override void SetDifferenceHighlightValues(int number) {
			for (var k = 1; k <= 2; k++) {
				AddUdfName($"Difference{number}Y{k}", "VarianceActHDifferenceY", Ref("CategoriesColumn"), Ref("BaseColumn"), Ref("ComparisonColumn1"),
					Ref($"Difference{number}Category{k}"), Ref($"Difference{number}Index{k}"));
			}
		}
	}
}
