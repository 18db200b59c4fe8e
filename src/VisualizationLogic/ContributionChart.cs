using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.ColumnTypes;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.Helpers;
using RalteTra.Standards;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The contribution (waterfall) chart. Each category is a step from the running total before
	/// it to the one after it (a <see cref="ContributionCumulative"/> slice): the deviations
	/// comparison - base (ContributionDeviation), the values of one column (None, Actual), or a
	/// bridge whose first and last values are totals drawn from 0 (ContributionBridge). The slices
	/// are stacks of an invisible offset and the visible step; a step across 0 is two visible
	/// parts. Breaks (VI&lt;id&gt;_PositiveBreak, VI&lt;id&gt;_NegativeBreak) cut the axis between
	/// 0 and the break, for running totals far from 0.
	/// </summary>
	public class ContributionChart : VarianceChart {
		public ContributionChart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection)
			: base(chartTask, chartShape, chartOrientation, chartOptions, absolute, data, style, fullSelection) { }

		public ContributionChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties,
			Microsoft.Office.Interop.Excel.Chart chart, int id) : base(properties, dataProperties, chart, id) { }

		/// <summary>
		/// The name of the positive break (0 = none).
		/// </summary>
		public string PositiveBreak => name + "PositiveBreak";

		/// <summary>
		/// The name of the negative break (0 = none).
		/// </summary>
		public string NegativeBreak => name + "NegativeBreak";

		private bool IsDeviation => ChartOptions == ChartOptions.ContributionDeviation;

		private bool IsBridge => ChartOptions == ChartOptions.ContributionBridge;

		private string ValuesName => IsDeviation ? "ComparisonColumn1" : "Segment1";

		/// <summary>
		/// The scenario of the plotted values.
		/// </summary>
		private Scenario ValuesScenario => (IsDeviation ? data.ComparisonColumn1 : data.segments.FirstOrDefault())?.scenario ?? Scenario.Actual;

		/// <summary>
		/// The steps stand on running totals, not on the axis: a plain axis.
		/// </summary>
		protected override Scenario? AxisScenario => null;

		/// <summary>
		/// The function arguments shared by all the waterfall names: values, base ("" when there
		/// is none), bridge, absolute and the two breaks.
		/// </summary>
		private string[] Args => new[] {
			Ref(ValuesName), IsDeviation ? Ref("BaseColumn") : "\"\"", Bool(IsBridge), Bool(Absolute), Ref("PositiveBreak"), Ref("NegativeBreak")
		};

		/// <summary>
		/// A deviation waterfall needs a base and a comparison; the others one column of values,
		/// Segment1: the first segment, or else the first comparison or the base column.
		/// </summary>
		public override bool ParseData() {
			data.SetData(id);
			if (IsDeviation) {
				if (!HasRequiredData()) {
					return false;
				}
			} else {
				var values = data.segments.FirstOrDefault() ?? data.ComparisonColumn1 ?? data.BaseColumn;
				if (values == null) {
					return false;
				}
				data.segments = new List<SeriesColumn> { values };
				data.SaveData(id);
			}
			data.AddNames(name);
			WorksheetHelpers.AddNameToActiveWorksheet(PositiveBreak, "0", true);
			WorksheetHelpers.AddNameToActiveWorksheet(NegativeBreak, "0", true);
			return true;
		}

		protected override void AddDataNames() {
			AddUdfName("Offset", "ContributionOffset", Args);
			AddUdfName("Positive", "ContributionPositive", Args);
			AddUdfName("ReversedPositive", "ContributionReversedPositive", Args);
			AddUdfName("Negative", "ContributionNegative", Args);
			AddUdfName("ReversedNegative", "ContributionReversedNegative", Args);
			AddUdfName("Fix", "ContributionFix", Args);
		}

		protected override void AddMaxAndMinNames() {
			AddUdfName("Max", "ContributionCumulative", Args.Concat(new[] { Bool(true) }).ToArray());
			AddUdfName("Min", "ContributionCumulative", Args.Concat(new[] { Bool(false) }).ToArray());
		}

		private IEnumerable<string> CalculatedNames => new[] { "Offset", "Positive", "ReversedPositive", "Negative", "ReversedNegative", "Fix" };

		/// <summary>
		/// The offset goes first, so it is the part of each stack next to 0.
		/// </summary>
		protected override void AddDataSeries() {
			foreach (var seriesName in CalculatedNames) {
				ReleaseSeries(AddSeries(seriesName, StackedType, seriesName));
			}
		}

		protected override void AddMinAndMax() {
			AddScatterMinAndMax();
		}

		public override void AddToGroup(int reportIdentifier, string reportPrefix) {
			base.AddToGroup(reportIdentifier, reportPrefix);
			PointScatterMinAndMax(true);
		}

		public override void RemoveFromGroup() {
			base.RemoveFromGroup();
			PointScatterMinAndMax(false);
		}

		/// <summary>
		/// Sets the positive break; running totals above it are drawn moved down by it. From a
		/// report the labels are left to the report, which formats all its charts after.
		/// </summary>
		public void AddPositiveBreak(double value, bool fromReport) {
			WorksheetHelpers.AddNameToActiveWorksheet(PositiveBreak, System.Math.Abs(value).ToString(CultureInfo.InvariantCulture));
			if (!fromReport) {
				SetFormat();
			}
		}

		/// <summary>
		/// Sets the negative break; running totals below it are drawn moved up by it.
		/// </summary>
		public void AddNegativeBreak(double value, bool fromReport) {
			WorksheetHelpers.AddNameToActiveWorksheet(NegativeBreak, (-System.Math.Abs(value)).ToString(CultureInfo.InvariantCulture));
			if (!fromReport) {
				SetFormat();
			}
		}

		/// <summary>
		/// The range of the running totals (before any break), which the break settings propose a
		/// break from.
		/// </summary>
		internal ContributionCumulative GetContributionCumulative() {
			return UDFs.ContributionMath.Range(GetSteps(), IsBridge);
		}

		private double[] GetSteps() {
			var baseValues = IsDeviation ? GetNumbers("BaseColumn") : new double?[0];
			return UDFs.ContributionMath.Steps(GetNumbers(ValuesName), baseValues, IsBridge, Absolute);
		}

		private bool HasBreak {
			get {
				var positive = GetNumbers("PositiveBreak").FirstOrDefault();
				var negative = GetNumbers("NegativeBreak").FirstOrDefault();
				return (positive ?? 0) != 0 || (negative ?? 0) != 0;
			}
		}

		/// <summary>
		/// Steps are labelled with their size and direction; the totals with their value, except
		/// with a break, where their columns are shortened. A step across 0 is labelled on its
		/// upper part.
		/// </summary>
		protected override void SetChartFormat() {
			var format = GetFormat();
			var series = GetSeries();
			try {
				Series s;
				if (series.TryGetValue("Positive", out s)) {
					SeriesFormatting.SetLabels(s, IsDeviation || IsBridge ? SeriesFormatting.FixedSignFormat(format, true) : SeriesFormatting.UnsignedFormat(format), XlDataLabelPosition.xlLabelPositionCenter);
				}
				if (series.TryGetValue("Negative", out s)) {
					SeriesFormatting.SetLabels(s, SeriesFormatting.FixedSignFormat(format, false), XlDataLabelPosition.xlLabelPositionCenter);
				}
				if (series.TryGetValue("Fix", out s)) {
					SeriesFormatting.SetLabels(s, format, XlDataLabelPosition.xlLabelPositionInsideEnd);
				}
				foreach (var hidden in new[] { "Offset", "ReversedPositive", "ReversedNegative" }.Where(series.ContainsKey)) {
					series[hidden].HasDataLabels = false;
				}
				ChartGroup group = (ChartGroup)chart.ChartGroups(1);
				group.GapWidth = 50;
				Helpers.Helpers.ReleaseComObject(group);
			} finally {
				ReleaseAll(series);
			}
			ChangeLabelDensity();
		}

		/// <summary>
		/// Rising steps take the positive colour, falling ones the negative colour (swapped by the
		/// KPI meaning); the parts of a structure and the totals take the fill of the values'
		/// scenario.
		/// </summary>
		protected override void ApplyChartStyle() {
			var series = GetSeries();
			try {
				Series s;
				if (series.TryGetValue("Offset", out s)) {
					SeriesFormatting.Hide(s);
				}
				foreach (var seriesName in new[] { "Positive", "ReversedPositive" }.Where(series.ContainsKey)) {
					if (IsDeviation || IsBridge) {
						SeriesFormatting.SetFill(series[seriesName], GetPositiveColor(0));
					} else {
						SeriesFormatting.FormatScenarioFill(series[seriesName], Style, ValuesScenario);
					}
				}
				foreach (var seriesName in new[] { "Negative", "ReversedNegative" }.Where(series.ContainsKey)) {
					SeriesFormatting.SetFill(series[seriesName], GetNegativeColor(0));
				}
				if (series.TryGetValue("Fix", out s)) {
					SeriesFormatting.FormatScenarioFill(s, Style, ValuesScenario);
				}
				ApplyLabelFonts(series, "Positive", "Negative", "Fix");
			} finally {
				ReleaseAll(series);
			}
			StyleCategoryAxisLine();
		}

		/// <summary>
		/// The base density picks the total labels (none with a break), the comparison density
		/// the step labels, counted over the steps between the totals.
		/// </summary>
		protected override void ChangeLabelDensity() {
			var hasBreak = HasBreak;
			var totals = SeriesFormatting.LabelPoints(GetNumbers("Fix"), LabelDensityBaseSeries).Select(show => show && !hasBreak).ToArray();
			var steps = GetSteps();
			var between = steps.Select((step, i) => UDFs.ContributionMath.IsTotal(i, steps.Length, IsBridge) ? null : (double?)step).ToArray();
			ShowLabelsAt(new[] { "Fix" }, totals);
			ShowLabelsAt(new[] { "Positive", "Negative" }, SeriesFormatting.LabelPoints(between, LabelDensityComparisonSeries));
		}

		public override IDictionary<string, string> GetLocalizedColumns() {
			if (IsDeviation) {
				return base.GetLocalizedColumns();
			}
			return new Dictionary<string, string> { { "Segment1", Localizations.CommonControls.Contribution } };
		}

		public override string GetValuesColumn() {
			return Ref(ValuesName);
		}

		/// <summary>
		/// The two ends of difference highlight &lt;number&gt;: the running total after the step of
		/// each of its categories, as drawn (after the breaks).
		/// </summary>
		public override void SetDifferenceHighlightValues(int number) {
			for (var k = 1; k <= 2; k++) {
				var args = new[] { Ref("CategoriesColumn") }.Concat(Args)
					.Concat(new[] { Ref($"Difference{number}Category{k}"), Ref($"Difference{number}Index{k}") }).ToArray();
				AddUdfName($"Difference{number}Y{k}", "ContributionDifferenceY", args);
			}
		}
	}
}
