using System.Collections.Generic;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Standards;
using RalteTra.VisualizationLogic.DifferenceHighlight;

namespace RalteTra.VisualizationLogic.SeriesConstructors {
	/// <summary>
	/// Builds the worksheet names and chart series of the difference highlights of one chart.
	/// Highlight n has the parameter names VI&lt;id&gt;_Difference&lt;n&gt;{Type,Category,Index,DataColumn}&lt;1|2&gt;
	/// (From and To), the values Y1/Y2 (the chart's SetDifferenceHighlightValues), the 8 points
	/// X and Y of the series "Difference&lt;n&gt;", the label height LabelY and the label texts of the
	/// series "Difference&lt;n&gt;AbsoluteLabel" and "Difference&lt;n&gt;RelativeLabel". The names refer to
	/// one another, so a change of a parameter name or of the data flows through to the chart.
	/// </summary>
	public class DifferenceHighlightConstructor {
		private readonly string chartName;
		private Microsoft.Office.Interop.Excel.Chart chart;
		private readonly Chart visualization;

		public DifferenceHighlightConstructor(string chartName, Microsoft.Office.Interop.Excel.Chart chart, Chart visualization) {
			this.chartName = chartName;
			this.chart = chart;
			this.visualization = visualization;
		}

		/// <summary>
		/// The Excel chart is released by the visualization that owns it; only the reference is dropped.
		/// </summary>
		public void ReleaseObjects() {
			chart = null;
		}

		/// <summary>
		/// Creates every name of highlight <paramref name="number"/>, the label texts included.
		/// </summary>
		public void SetDifferenceHighlightNames(ShowDifferenceLabel showLabel, int number) {
			var offset = visualization.ShouldOffsetDifferenceHighlight && visualization.IsSecondDifferenceHighlight(number);
			AddOrSetDifferenceHighlightParameters(number);
			SetDifferenceXValues(number, offset);
			WorksheetHelpers.AddUdfNameOnActiveWorksheet(chartName + $"Difference{number}Y", "DifferenceY",
				new List<string> { Reference(number, "Y1"), Reference(number, "Y2") }, "");
			SetDifferenceHighlightLabelValues(number, offset);
			visualization.SetDifferenceHighlightLabel(number);
		}

		/// <summary>
		/// Writes the From (1) and To (2) points of the highlight into its parameter names and
		/// lets the chart compute the two values they compare.
		/// </summary>
		public void AddOrSetDifferenceHighlightParameters(int number) {
			var differenceHighlight = visualization.GetDifferenceHighlight(number);
			SetPointNames(number, 1, differenceHighlight.from);
			SetPointNames(number, 2, differenceHighlight.to);
			visualization.SetDifferenceHighlightValues(number);
		}

		/// <summary>
		/// The X values run from the From bar to the arrow column right of the last category and
		/// back to the To bar; an offset highlight stands one connector width further right.
		/// </summary>
		public void SetDifferenceXValues(int number, bool offset) {
			WorksheetHelpers.AddUdfNameOnActiveWorksheet(chartName + $"Difference{number}X", "DifferenceX", new List<string> {
				visualization.chartPrefix + "CategoriesColumn",
				Reference(number, "Category1"), Reference(number, "Index1"),
				Reference(number, "Category2"), Reference(number, "Index2"),
				visualization.GetDifferenceConnectorColumnWidth().ToString(CultureInfo.InvariantCulture),
				offset ? "1" : "0"
			}, "");
		}

		/// <summary>
		/// The labels stand halfway between the two compared values.
		/// </summary>
		public void SetDifferenceHighlightLabelValues(int number, bool secondShouldntInverse) {
			WorksheetHelpers.AddUdfNameOnActiveWorksheet(chartName + $"Difference{number}LabelY", "DifferenceLabelY",
				new List<string> { Reference(number, "Y1"), Reference(number, "Y2") }, "");
		}

		public void AddDifferenceHighlightSeries(int number) {
			var series = NewSeries($"Difference{number}");
			try {
				series.ChartType = XlChartType.xlXYScatterLinesNoMarkers;
				series.XValues = "=" + Reference(number, "X");
				series.Values = "=" + Reference(number, "Y");
			} finally {
				Helpers.Helpers.ReleaseComObject(series);
			}
		}

		/// <summary>
		/// Two marker-less series whose one data label each shows the label text, given as the
		/// series' category.
		/// </summary>
		public void AddDifferenceLabelsSeries(int number, Style style) {
			foreach (var label in new[] { "AbsoluteLabel", "RelativeLabel" }) {
				var series = NewSeries($"Difference{number}{label}");
				try {
					series.ChartType = XlChartType.xlXYScatter;
					series.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
					series.XValues = "=" + Reference(number, label);
					series.Values = "=" + Reference(number, "LabelY");
					FormatDifferenceDataLabels(label == "RelativeLabel", series, 0, style);
				} finally {
					Helpers.Helpers.ReleaseComObject(series);
				}
			}
		}

		/// <summary>
		/// Shows the label text right of the middle point of the highlight's arrow, moved up or
		/// down by <paramref name="offset"/> points so absolute and relative labels don't overlap.
		/// </summary>
		public void FormatDifferenceDataLabels(bool relative, Series series, int offset, Style style) {
			SeriesCollection seriesCollection = null;
			Series arrow = null;
			Points points = null;
			Point arrowPoint = null;
			DataLabels dataLabels = null;
			DataLabel dataLabel = null;
			try {
				series.ApplyDataLabels(XlDataLabelsType.xlDataLabelsShowLabel);
				dataLabels = series.DataLabels() as DataLabels;
				dataLabels.ShowValue = false;
				dataLabels.ShowCategoryName = true;
				dataLabels.Position = XlDataLabelPosition.xlLabelPositionRight;
				ChartHelpers.ApplyFontToDataLabels(series, style, relative, false);
				seriesCollection = chart.SeriesCollection() as SeriesCollection;
				arrow = ChartHelpers.GetSeries(seriesCollection, series.Name.Replace("AbsoluteLabel", "").Replace("RelativeLabel", ""));
				if (arrow == null) {
					return;
				}
				points = arrow.Points() as Points;
				arrowPoint = points.Item(5);
				dataLabel = dataLabels.Item(1);
				dataLabel.Left = arrowPoint.Left + 4;
				dataLabel.Top = dataLabel.Top + offset;
			} finally {
				Helpers.Helpers.ReleaseComObject(dataLabel);
				Helpers.Helpers.ReleaseComObject(arrowPoint);
				Helpers.Helpers.ReleaseComObject(points);
				Helpers.Helpers.ReleaseComObject(arrow);
				Helpers.Helpers.ReleaseComObject(dataLabels);
				Helpers.Helpers.ReleaseComObject(seriesCollection);
			}
		}

		/// <summary>
		/// A Category point names its category text; a Relative point looks its category up by
		/// counting back from the last one, so it follows the data when categories are added.
		/// </summary>
		private void SetPointNames(int number, int point, DifferenceComboEntry entry) {
			var categories = visualization.chartPrefix + "CategoriesColumn";
			WorksheetHelpers.AddNameToActiveWorksheet(chartName + $"Difference{number}Type{point}", Quote(entry.differenceType.ToString()));
			if (entry.differenceType == DifferenceType.Relative) {
				WorksheetHelpers.AddNameToActiveWorksheet(chartName + $"Difference{number}Category{point}",
					$"INDEX({categories},ROWS({categories})*COLUMNS({categories})-{entry.index})");
				WorksheetHelpers.AddNameToActiveWorksheet(chartName + $"Difference{number}Index{point}", "1");
			} else {
				WorksheetHelpers.AddNameToActiveWorksheet(chartName + $"Difference{number}Category{point}", Quote(entry.category ?? string.Empty));
				WorksheetHelpers.AddNameToActiveWorksheet(chartName + $"Difference{number}Index{point}", entry.index.ToString(CultureInfo.InvariantCulture));
			}
			WorksheetHelpers.AddNameToActiveWorksheet(chartName + $"Difference{number}DataColumn{point}",
				entry.dataColumn != null ? visualization.chartPrefix + entry.dataColumn : visualization.GetDifferenceHighlightValuesColumn());
		}

		private Series NewSeries(string name) {
			var series = ((dynamic) chart.SeriesCollection()).NewSeries();
			series.Name = name;
			series.AxisGroup = XlAxisGroup.xlPrimary;
			return series;
		}

		private string Reference(int number, string suffix) {
			return visualization.chartPrefix + $"Difference{number}{suffix}";
		}

		private static string Quote(string text) {
			return "\"" + text.Replace("\"", "\"\"") + "\"";
		}
	}
}
