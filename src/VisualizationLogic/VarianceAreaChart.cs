using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.Helpers;
using RalteTra.Standards;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The variance area chart. With ShowBlanks or DontShowBlanks it draws the base and the
	/// comparison as lines with the area between them filled in the positive colour where the
	/// comparison is above and the negative colour where it is below; a blank cell is drawn as 0
	/// (ShowBlanks) or bridged (DontShowBlanks). With PlusMinus it draws the deviations as areas
	/// from 0, from the names VI&lt;id&gt;_Base and VI&lt;id&gt;_Value1 that the data editor edits.
	/// </summary>
	public class VarianceAreaChart : VarianceChart {
		public VarianceAreaChart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection)
			: base(chartTask, chartShape, chartOrientation, chartOptions, absolute, data, style, fullSelection) { }

		public VarianceAreaChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties,
			Microsoft.Office.Interop.Excel.Chart chart, int id) : base(properties, dataProperties, chart, id) { }

		private bool IsPlusMinus => ChartOptions == ChartOptions.PlusMinus;

		private bool ShowBlanks => ChartOptions == ChartOptions.ShowBlanks;

		private string BaseName => IsPlusMinus ? "Base" : "BaseColumn";

		private string ComparisonName => IsPlusMinus ? "Value1" : "ComparisonColumn1";

		/// <summary>
		/// Only the PlusMinus areas stand on the axis as deviations from the base.
		/// </summary>
		protected override Scenario? AxisScenario => IsPlusMinus ? base.AxisScenario : null;

		public override bool ParseData() {
			if (!base.ParseData()) {
				return false;
			}
			if (IsPlusMinus) {
				WorksheetHelpers.AddRangeNameToActiveWorksheet(name + "Base", data.BaseColumn.columnRange);
				WorksheetHelpers.AddRangeNameToActiveWorksheet(name + "Value1", data.ComparisonColumn1.columnRange);
			}
			return true;
		}

		protected override void AddDataNames() {
			if (IsPlusMinus) {
				AddUdfName("Positive", "AreaPlusMinus", Ref(BaseName), Ref(ComparisonName), Bool(Absolute), Bool(true));
				AddUdfName("Negative", "AreaPlusMinus", Ref(BaseName), Ref(ComparisonName), Bool(Absolute), Bool(false));
				return;
			}
			AddUdfName("AreaBase", "AreaBlanks", Ref(BaseName), Bool(ShowBlanks));
			AddUdfName("AreaComparison", "AreaBlanks", Ref(ComparisonName), Bool(ShowBlanks));
			AddUdfName("Positive", "AreaPositive", Ref(BaseName), Ref(ComparisonName));
			AddUdfName("Negative", "AreaNegative", Ref(BaseName), Ref(ComparisonName));
		}

		protected override void AddMaxAndMinNames() {
			if (IsPlusMinus) {
				base.AddMaxAndMinNames();
				return;
			}
			AddUdfName("Max", "MaxFromScenarios", Ref(BaseName), Ref(ComparisonName));
			AddUdfName("Min", "MinFromScenarios", Ref(BaseName), Ref(ComparisonName));
		}

		/// <summary>
		/// PlusMinus: two areas from 0. Otherwise a stack of the base (not seen), the band above
		/// it and the band below it, under the two lines.
		/// </summary>
		protected override void AddDataSeries() {
			if (IsPlusMinus) {
				ReleaseSeries(AddSeries("Positive", XlChartType.xlArea, "Positive"));
				ReleaseSeries(AddSeries("Negative", XlChartType.xlArea, "Negative"));
				return;
			}
			ReleaseSeries(AddSeries("Lower", XlChartType.xlAreaStacked, "AreaBase"));
			ReleaseSeries(AddSeries("Positive", XlChartType.xlAreaStacked, "Positive"));
			ReleaseSeries(AddSeries("Negative", XlChartType.xlAreaStacked, "Negative"));
			ReleaseSeries(AddSeries("Base", XlChartType.xlLine, "AreaBase"));
			ReleaseSeries(AddSeries("Comparison", XlChartType.xlLine, "AreaComparison"));
			chart.DisplayBlanksAs = ShowBlanks ? XlDisplayBlanksAs.xlZero : XlDisplayBlanksAs.xlInterpolated;
		}

		protected override void SetChartFormat() {
			var series = GetSeries();
			try {
				if (IsPlusMinus) {
					foreach (var seriesName in new[] { "Positive", "Negative" }.Where(series.ContainsKey)) {
						SeriesFormatting.SetLabels(series[seriesName], SeriesFormatting.SignedFormat(GetFormat()));
					}
				} else {
					foreach (var seriesName in new[] { "Base", "Comparison" }.Where(series.ContainsKey)) {
						SeriesFormatting.SetLabels(series[seriesName], AbsoluteFormat, XlDataLabelPosition.xlLabelPositionAbove);
					}
				}
			} finally {
				ReleaseAll(series);
			}
			ChangeLabelDensity();
		}

		protected override void ApplyChartStyle() {
			var series = GetSeries();
			try {
				Series s;
				if (series.TryGetValue("Lower", out s)) {
					SeriesFormatting.Hide(s);
				}
				if (series.TryGetValue("Positive", out s)) {
					SeriesFormatting.SetFill(s, GetPositiveColor(0));
				}
				if (series.TryGetValue("Negative", out s)) {
					SeriesFormatting.SetFill(s, GetNegativeColor(0));
				}
				if (series.TryGetValue("Base", out s)) {
					SeriesFormatting.FormatScenarioLine(s, Style, data.BaseColumn?.scenario ?? Scenario.Target);
				}
				if (series.TryGetValue("Comparison", out s)) {
					SeriesFormatting.FormatScenarioLine(s, Style, data.ComparisonColumn1?.scenario ?? Scenario.Actual);
				}
				ApplyLabelFonts(series, "Positive", "Negative", "Base", "Comparison");
			} finally {
				ReleaseAll(series);
			}
			StyleCategoryAxisLine();
		}

		/// <summary>
		/// PlusMinus: the deviation labels at the base density. Otherwise the base line's labels
		/// at the base density and the comparison line's at the comparison density.
		/// </summary>
		protected override void ChangeLabelDensity() {
			if (IsPlusMinus) {
				var positive = GetNumbers("Positive");
				var negative = GetNumbers("Negative");
				var deviations = positive.Select((v, i) => v > 0 ? v : At(negative, i) < 0 ? At(negative, i) : null).ToArray();
				var show = SeriesFormatting.LabelPoints(deviations, LabelDensityBaseSeries);
				ShowLabelsAt(new[] { "Positive" }, show.Select((shown, i) => shown && deviations[i] > 0).ToArray());
				ShowLabelsAt(new[] { "Negative" }, show.Select((shown, i) => shown && deviations[i] < 0).ToArray());
				return;
			}
			ShowLabelsAt(new[] { "Base" }, SeriesFormatting.LabelPoints(GetNumbers(BaseName), LabelDensityBaseSeries));
			ShowLabelsAt(new[] { "Comparison" }, SeriesFormatting.LabelPoints(GetNumbers(ComparisonName), LabelDensityComparisonSeries));
		}

		public override string GetValuesColumn() {
			return Ref(ComparisonName);
		}

		/// <summary>
		/// The two ends of difference highlight &lt;number&gt;: the comparison (or, with
		/// PlusMinus, the deviation) at each of its categories.
		/// </summary>
		public override void SetDifferenceHighlightValues(int number) {
			for (var k = 1; k <= 2; k++) {
				AddUdfName($"Difference{number}Y{k}", "VarianceAreaDifferenceY", Ref("CategoriesColumn"), Ref(BaseName), Ref(ComparisonName),
					Ref($"Difference{number}Category{k}"), Ref($"Difference{number}Index{k}"), Bool(IsPlusMinus), Bool(Absolute));
			}
		}
	}
}
