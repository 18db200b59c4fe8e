using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.Helpers;
using RalteTra.Helpers.Sorters;
using Style = RalteTra.Standards.Style;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The butterfly chart: two sets of bars back to back on one category axis, the base column
	/// to the left (plotted as its negative, VI&lt;id&gt;_Left) and the comparison to the right.
	/// The value axis runs from -max(base) to max(comparison); the labels show sizes without sign.
	/// </summary>
	public class ButterflyChart : Chart {
		public ButterflyChart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection)
			: base(chartTask, chartShape, chartOrientation, chartOptions, absolute, data, style, fullSelection) { }

		public ButterflyChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties,
			Microsoft.Office.Interop.Excel.Chart chart, int id) : base(properties, dataProperties, chart, id) { }

		/// <summary>
		/// Both sides are needed: a base and a comparison column.
		/// </summary>
		public override bool ParseData() {
			data.SetData(id);
			if (!data.HasBase || data.BaseColumn == null || data.ComparisonColumn1 == null) {
				return false;
			}
			data.AddNames(name);
			return true;
		}

		protected override void LoadChartData(Dictionary<string, string> dataProperties) {
			data = new VisualizationData(dataProperties);
		}

		public override void Plot() {
			InitializeChart();
			AddCalculatedNames();
			AddSide("Left", "Left");
			AddSide("Right", "ComparisonColumn1");
			FinalizeChart();
		}

		/// <summary>
		/// One side as clustered bars.
		/// </summary>
		private void AddSide(string seriesName, string valuesSuffix) {
			var series = SeriesFormatting.AddSeries(chart, seriesName, XlChartType.xlBarClustered, "=" + chartPrefix + valuesSuffix, "=" + chartPrefix + "CategoriesColumn");
			Helpers.Helpers.ReleaseComObject(series);
		}

		public override void SetAxisAndCategories() {
			SetCategoryAndValueAxes();
		}

		public override void ApplyStyleToAxis() {
			StyleCategoryAxis();
		}

		// Each side is one series in its scenario's colour; a point legend has nothing to add.
		public override void ShowFirstPointLegend() { }
		public override void HideFirstPointLegend() { }
		public override void ShowLastPointLegend() { }
		public override void HideLastPointLegend() { }

		protected override bool SupportsHighlights => true;

		public override void AddHighlight(string category) {
			AddHighlightedCategory(category);
		}

		public override void DeleteHighlight() {
			ClearHighlights();
		}

		public override void DeleteHighlight(string category) {
			base.DeleteHighlight(category);
			ApplyChartStyle();
		}

		public override IDictionary<string, string> GetLocalizedColumns() {
			return new Dictionary<string, string> {
				{ "BaseColumn", data.BaseColumn?.headerRange?.Value2?.ToString() ?? Localizations.CommonControls.Target },
				{ "ComparisonColumn1", data.ComparisonColumn1?.headerRange?.Value2?.ToString() ?? Localizations.CommonControls.Actual }
			};
		}

		public override double GetSortValue(string column, Sorter sorter) {
			return SeriesFormatting.SortValue(this, column, sorter);
		}

		/// <summary>
		/// Labels stand outside both ends, so the axis leaves room on both sides.
		/// </summary>
		public override bool ShouldUseLabelOffset() {
			return true;
		}

		/// <summary>
		/// Both sides show their sizes: the left side's negative values without a minus sign.
		/// </summary>
		protected override void SetChartFormat() {
			var format = AbsoluteFormat;
			var unsigned = SeriesFormatting.UnsignedFormat(format);
			var series = GetSeries();
			try {
				Series side;
				if (series.TryGetValue("Left", out side)) {
					SeriesFormatting.SetLabels(side, unsigned, XlDataLabelPosition.xlLabelPositionOutsideEnd);
				}
				if (series.TryGetValue("Right", out side)) {
					SeriesFormatting.SetLabels(side, format, XlDataLabelPosition.xlLabelPositionOutsideEnd);
				}
				ChartGroup group = (ChartGroup)chart.ChartGroups(1);
				group.GapWidth = 50;
				Helpers.Helpers.ReleaseComObject(group);
			} finally {
				SeriesFormatting.ReleaseAll(series);
			}
			ChangeLabelDensity();
		}

		/// <summary>
		/// The one density setting applies to both sides.
		/// </summary>
		protected override void ChangeLabelDensity() {
			SeriesFormatting.ShowLabelsAt(this, new[] { "Left" }, SeriesFormatting.LabelPoints(SeriesFormatting.GetNumbers(this, "BaseColumn"), LabelDensityBaseSeries));
			SeriesFormatting.ShowLabelsAt(this, new[] { "Right" }, SeriesFormatting.LabelPoints(SeriesFormatting.GetNumbers(this, "ComparisonColumn1"), LabelDensityBaseSeries));
		}

		/// <summary>
		/// Each side in the fill of its column's scenario, highlighted categories in the
		/// highlight colour.
		/// </summary>
		protected override void ApplyChartStyle() {
			var series = GetSeries();
			try {
				Series side;
				if (series.TryGetValue("Left", out side)) {
					SeriesFormatting.FormatScenarioFill(side, Style, data.BaseColumn?.scenario ?? Scenario.PreviousYear);
					SeriesFormatting.ColorHighlightedPoints(this, side, Style.highlight);
				}
				if (series.TryGetValue("Right", out side)) {
					SeriesFormatting.FormatScenarioFill(side, Style, data.ComparisonColumn1?.scenario ?? Scenario.Actual);
					SeriesFormatting.ColorHighlightedPoints(this, side, Style.highlight);
				}
				SeriesFormatting.ApplyLabelFonts(series, Style, false, "Left", "Right");
			} finally {
				SeriesFormatting.ReleaseAll(series);
			}
			StyleCategoryAxisLine();
		}

		/// <summary>
		/// The left side (the base, negated) and the bounds, as Plot writes them.
		/// </summary>
		private void AddCalculatedNames() {
			WorksheetHelpers.AddNameToActiveWorksheet(name + "Left", "-" + chartPrefix + "BaseColumn");
			SeriesFormatting.AddUdfName(this, "Max", "MaxFromScenarios", chartPrefix + "ComparisonColumn1");
			SeriesFormatting.AddUdfName(this, "Min", "MinInv", chartPrefix + "BaseColumn");
		}

		public override void AddMissingNamesForSharePoint(Worksheet worksheet) {
			AddCalculatedNames();
		}

		/// <summary>
		/// Butterfly charts are vertical, and difference highlights are only added to horizontal
		/// charts; were one set, its ends would be the right side's values at its categories.
		/// </summary>
		public override void SetDifferenceHighlightValues(int number) {
			for (var k = 1; k <= 2; k++) {
				SeriesFormatting.AddUdfName(this, $"Difference{number}Y{k}", "TimeAndStructureDifferenceY", chartPrefix + "CategoriesColumn",
					chartPrefix + "ComparisonColumn1", chartPrefix + $"Difference{number}Category{k}", chartPrefix + $"Difference{number}Index{k}");
			}
		}

		public override double GetDifferenceConnectorColumnWidth() {
			return SeriesFormatting.ColumnWidthShare(chart);
		}

		public override string GetValuesColumn() {
			return chartPrefix + "ComparisonColumn1";
		}

		/// <summary>
		/// These charts keep Excel's category axis, so there is no scatter axis to add.
		/// </summary>
		public override void AddScatterAxis() { }

		public override bool SupportsDifferenceHighlightOnScenarios() {
			return false;
		}
	}
}
