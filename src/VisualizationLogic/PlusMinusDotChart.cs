using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.Helpers;
using RalteTra.Standards;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The PlusMinus chart with dots (pins): the deviation of each category, usually in percent
	/// of the base, as a thin column or bar with a dot at its end, coloured by its sign and the KPI
	/// meaning. Outliers are held at the limits VI&lt;id&gt;_MinLimit and VI&lt;id&gt;_MaxLimit
	/// (0 = no limit), which the user sets as a number or as a cell.
	/// </summary>
	public class PlusMinusDotChart : VarianceChart {
		public PlusMinusDotChart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection)
			: base(chartTask, chartShape, chartOrientation, chartOptions, absolute, data, style, fullSelection) { }

		public PlusMinusDotChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties,
			Microsoft.Office.Interop.Excel.Chart chart, int id) : base(properties, dataProperties, chart, id) { }

		/// <summary>
		/// The name of the lower limit (always 0 or negative).
		/// </summary>
		public string MinLimit => name + "MinLimit";

		/// <summary>
		/// The name of the upper limit (always 0 or positive).
		/// </summary>
		public string MaxLimit => name + "MaxLimit";

		public override bool ParseData() {
			if (!base.ParseData()) {
				return false;
			}
			WorksheetHelpers.AddNameToActiveWorksheet(MinLimit, "0", true);
			WorksheetHelpers.AddNameToActiveWorksheet(MaxLimit, "0", true);
			return true;
		}

		protected override void AddDataNames() {
			AddUdfName("Positive", "PlusMinusOutliers", Ref("BaseColumn"), Ref("ComparisonColumn1"), Bool(Absolute), Ref("MinLimit"), Ref("MaxLimit"), Bool(true));
			AddUdfName("Negative", "PlusMinusOutliers", Ref("BaseColumn"), Ref("ComparisonColumn1"), Bool(Absolute), Ref("MinLimit"), Ref("MaxLimit"), Bool(false));
			AddUdfName("DotPositions", "PlusMinusDotYValues", Ref("ComparisonColumn1"), Bool(IsVerticalChart()));
		}

		protected override void AddDataSeries() {
			base.AddDataSeries();
			ReleaseSeries(AddDots("PositiveDots", "Positive"));
			ReleaseSeries(AddDots("NegativeDots", "Negative"));
		}

		/// <summary>
		/// A scatter series with a dot at the end of each pin: the deviation is Y on a horizontal
		/// chart and X on a vertical one, the category position the other coordinate.
		/// </summary>
		private Series AddDots(string seriesName, string valuesSuffix) {
			var vertical = IsVerticalChart();
			var values = "=" + Ref(vertical ? "DotPositions" : valuesSuffix);
			var xValues = "=" + Ref(vertical ? valuesSuffix : "DotPositions");
			return SeriesFormatting.AddSeries(chart, seriesName, XlChartType.xlXYScatter, values, xValues);
		}

		/// <summary>
		/// Pins, not blocks: the variance shape does not apply.
		/// </summary>
		protected override bool HasDeviationBlocks => false;

		protected override void SetChartFormat() {
			base.SetChartFormat();
			ChartGroup group = (ChartGroup)chart.ChartGroups(1);
			// Thin pins: the gap between them is four times their width.
			group.GapWidth = 400;
			Helpers.Helpers.ReleaseComObject(group);
		}

		protected override void ApplyChartStyle() {
			base.ApplyChartStyle();
			var series = GetSeries();
			try {
				Series dots;
				if (series.TryGetValue("PositiveDots", out dots)) {
					FormatDots(dots, GetPositiveColor(0));
				}
				if (series.TryGetValue("NegativeDots", out dots)) {
					FormatDots(dots, GetNegativeColor(0));
				}
			} finally {
				ReleaseAll(series);
			}
		}

		/// <summary>
		/// The dots are markers of the comparison's scenario, in the variance colour of their
		/// sign when the style uses variance colours for markers.
		/// </summary>
		private void FormatDots(Series dots, System.Drawing.Color varianceColor) {
			SeriesFormatting.FormatScenarioMarkers(dots, Style, data.ComparisonColumn1?.scenario ?? Scenario.Actual, Style.markerSize,
				Style.useVarianceColorsForMarkers ? varianceColor : (System.Drawing.Color?)null);
		}

		/// <summary>
		/// Sets the lower limit to a number; deviations below it are drawn at it.
		/// </summary>
		public void AddMinLimit(double minLimit) {
			WorksheetHelpers.AddNameToActiveWorksheet(MinLimit, (-Math.Abs(minLimit)).ToString(CultureInfo.InvariantCulture));
			WorksheetHelpers.DeleteNameFromActiveWorksheet(MinLimit + "Range");
			SetFormat();
		}

		/// <summary>
		/// Sets the lower limit to a cell ("=R2C3"): the limit is minus the cell's size, and the
		/// cell is kept in VI&lt;id&gt;_MinLimitRange so the settings can offer it again.
		/// </summary>
		public void AddMinLimitR1C1(string r1c1) {
			var reference = ToSheetReference(r1c1);
			if (reference == null) {
				return;
			}
			WorksheetHelpers.AddNameToActiveWorksheet(MinLimit + "Range", reference);
			WorksheetHelpers.AddNameToActiveWorksheet(MinLimit, "-ABS(" + Ref("MinLimitRange") + ")");
			SetFormat();
		}

		/// <summary>
		/// Sets the upper limit to the number the user entered ("5" or "=5").
		/// </summary>
		public void AddMaxLimit(object maxLimit) {
			var number = Helpers.Helpers.GetNumberFromUserInput(maxLimit?.ToString().Replace("=", string.Empty));
			if (number == null) {
				return;
			}
			WorksheetHelpers.AddNameToActiveWorksheet(MaxLimit, Math.Abs(number.Value).ToString(CultureInfo.InvariantCulture));
			SetFormat();
		}

		/// <summary>
		/// Sets the upper limit to the size of a cell ("=R2C3").
		/// </summary>
		public void AddMaxLimitR1C1(string r1c1) {
			var reference = ToSheetReference(r1c1);
			if (reference == null) {
				return;
			}
			WorksheetHelpers.AddNameToActiveWorksheet(MaxLimit, "ABS(" + reference + ")");
			SetFormat();
		}

		/// <summary>
		/// "=R2C3" as "'Sheet1'!$C$2" on the active sheet; null for anything else.
		/// </summary>
		private static string ToSheetReference(string r1c1) {
			var match = Regex.Match(r1c1 ?? string.Empty, @"^=?R(\d+)C(\d+)$", RegexOptions.IgnoreCase);
			if (!match.Success) {
				return null;
			}
			var column = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
			var letters = string.Empty;
			while (column > 0) {
				letters = (char)('A' + (column - 1) % 26) + letters;
				column = (column - 1) / 26;
			}
			return "'" + WorksheetHelpers.GetActiveWorksheetName() + "'!$" + letters + "$" + match.Groups[1].Value;
		}

		/// <summary>
		/// The deviations before the limits, as Excel returns a column: object[1..n, 1..1].
		/// </summary>
		public object GetVarianceValues() {
			var deviations = UDFs.VarianceMath.Deviations(GetNumbers("BaseColumn"), GetNumbers("ComparisonColumn1"), Absolute);
			var result = Array.CreateInstance(typeof(object), new[] { deviations.Length, 1 }, new[] { 1, 1 });
			for (var i = 0; i < deviations.Length; i++) {
				result.SetValue(deviations[i], i + 1, 1);
			}
			return result;
		}
	}
}
