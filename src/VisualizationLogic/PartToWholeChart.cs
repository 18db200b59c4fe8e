using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.ColumnTypes;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.Helpers;
using RalteTra.Helpers.Sorters;
using RalteTra.VisualizationLogic.SeriesConstructors;
using Style = RalteTra.Standards.Style;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The part-to-whole chart: up to 8 parts (VI&lt;id&gt;_Series1..8) stacked per category, as
	/// columns or bars, with the total above each column and, on columns, a legend that names
	/// each part beside its first or last stack. Labels of parts too small for them can be
	/// suppressed; which ones depends on the chart's size, so the format is set again on resize.
	/// </summary>
	public class PartToWholeChart : Chart {
		/// <summary>
		/// Room beside the plot for the point legend, in points.
		/// </summary>
		private const double LegendWidth = 60;

		public PartToWholeSeriesConstructor constructor;

		public PartToWholeChart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection)
			: base(chartTask, chartShape, chartOrientation, chartOptions, absolute, data, style, fullSelection) { }

		public PartToWholeChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties,
			Microsoft.Office.Interop.Excel.Chart chart, int id) : base(properties, dataProperties, chart, id) { }

		private bool supressLabels;

		/// <summary>
		/// Hides the labels of parts too small to hold them; kept in VI&lt;id&gt;_SupressLabels.
		/// </summary>
		public bool SupressLabels {
			get { return supressLabels; }
			set {
				supressLabels = value;
				WorksheetHelpers.AddNameToActiveWorksheet(name + "SupressLabels", value ? "1" : "0", true);
			}
		}

		public override bool ParseData() {
			data.SetData(id);
			if (data.series == null || data.series.Count == 0) {
				return false;
			}
			data.AddNames(name);
			SupressLabels = false;
			return true;
		}

		protected override void LoadChartData(Dictionary<string, string> dataProperties) {
			data = new VisualizationData(dataProperties);
			constructor = new PartToWholeSeriesConstructor(this);
			supressLabels = (SeriesFormatting.GetNumbers(this, "SupressLabels").FirstOrDefault() ?? 0) != 0;
		}

		public override void Plot() {
			InitializeChart();
			constructor = new PartToWholeSeriesConstructor(this);
			SetPartToWholeMinMaxNames(data.series);
			constructor.SetSumUdfNames(data.series, AbsoluteFormat);
			foreach (var column in data.series) {
				constructor.AddSeries(column.header);
			}
			if (!IsVerticalChart()) {
				Helpers.Helpers.ReleaseComObject(SeriesFormatting.AddSeries(chart, "Sum", XlChartType.xlLine, "=" + chartPrefix + "Sum", "=" + chartPrefix + "CategoriesColumn"));
			}
			FinalizeChart();
			if (!IsVerticalChart() && data.series.Any(c => c.headerRange != null)) {
				IsLegendVisible = true;
				AddLastPointLegend();
			}
		}

		/// <summary>
		/// The part names as function arguments, e.g. 'Sheet1'!VI3_Series1.
		/// </summary>
		internal string[] GetSeriesArguments(List<SeriesColumn> series) {
			return series.Select(c => chartPrefix + c.header).ToArray();
		}

		/// <summary>
		/// VI&lt;id&gt;_Max and VI&lt;id&gt;_Min: the highest stack above 0 and the lowest below,
		/// over the given parts.
		/// </summary>
		public void SetPartToWholeMinMaxNames(List<SeriesColumn> series) {
			SeriesFormatting.AddUdfName(this, "Max", "PartToWholeMax", GetSeriesArguments(series));
			SeriesFormatting.AddUdfName(this, "Min", "PartToWholeMin", GetSeriesArguments(series));
		}

		/// <summary>
		/// Adds the legend of one part: a line series without line or markers whose only point,
		/// in the middle of the part in the last (or first) stack, is labelled with the part's
		/// header. The series takes its name from the header cell.
		/// </summary>
		public void AddSingleLegendSeries(SeriesColumn column, int index, bool lastPointLegend) {
			if (IsVerticalChart() || column.headerRange == null) {
				return;
			}
			var legendName = AddLegendName(column, index, lastPointLegend);
			var series = SeriesFormatting.AddSeries(chart, legendName, XlChartType.xlLine, "=" + chartPrefix + legendName, "=" + chartPrefix + "CategoriesColumn");
			try {
				series.Name = "=" + chartPrefix + column.header + "Header";
				series.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
				SeriesFormatting.Hide(series);
				series.HasDataLabels = true;
				DataLabels labels = series.DataLabels();
				labels.ShowValue = false;
				labels.ShowSeriesName = true;
				labels.Position = lastPointLegend ? XlDataLabelPosition.xlLabelPositionRight : XlDataLabelPosition.xlLabelPositionLeft;
				Helpers.Helpers.ReleaseComObject(labels);
			} finally {
				Helpers.Helpers.ReleaseComObject(series);
			}
		}

		/// <summary>
		/// Writes VI&lt;id&gt;_&lt;header&gt;Legend, the position of the part's legend point,
		/// and returns its suffix.
		/// </summary>
		private string AddLegendName(SeriesColumn column, int index, bool lastPointLegend) {
			var legendName = column.header + "Legend";
			var args = new[] { (index + 1).ToString(CultureInfo.InvariantCulture), lastPointLegend ? "TRUE" : "FALSE" }.Concat(GetSeriesArguments(data.series));
			SeriesFormatting.AddUdfName(this, legendName, "PartToWholeLegend", args.ToArray());
			return legendName;
		}

		/// <summary>
		/// Deletes the legend series of the part whose header is <paramref name="headerValue2"/>
		/// (legend series are named by the header text, on either side).
		/// </summary>
		public void RemoveSingleLegendSeries(object headerValue2, bool lastPointLegend) {
			var text = headerValue2?.ToString();
			var series = GetSeries();
			try {
				Series legend;
				if (text != null && series.TryGetValue(text, out legend)) {
					legend.Delete();
				}
			} finally {
				SeriesFormatting.ReleaseAll(series);
			}
		}

		public override void ShowFirstPointLegend() {
			ShowPointLegend(false);
		}

		public override void HideFirstPointLegend() {
			HidePointLegend(false);
		}

		public override void ShowLastPointLegend() {
			ShowPointLegend(true);
		}

		public override void HideLastPointLegend() {
			HidePointLegend(true);
		}

		private void ShowPointLegend(bool lastPoint) {
			if (IsVerticalChart()) {
				return;
			}
			for (var i = 0; i < data.series.Count; i++) {
				AddSingleLegendSeries(data.series[i], i, lastPoint);
			}
			MakeRoomForLegend(lastPoint, LegendWidth);
			ApplyStyle();
		}

		private void HidePointLegend(bool lastPoint) {
			if (IsVerticalChart()) {
				return;
			}
			foreach (var column in data.series.Where(c => c.headerRange != null)) {
				RemoveSingleLegendSeries(column.headerRange.Value2, lastPoint);
				WorksheetHelpers.DeleteNameFromActiveWorksheet(name + column.header + "Legend");
			}
			MakeRoomForLegend(lastPoint, -LegendWidth);
		}

		/// <summary>
		/// Narrows the plot by <paramref name="room"/> on the legend's side (widens it back with a
		/// negative room).
		/// </summary>
		private void MakeRoomForLegend(bool lastPoint, double room) {
			var plot = chart.PlotArea;
			if (!lastPoint) {
				plot.Left += room;
			}
			plot.Width -= room;
			Helpers.Helpers.ReleaseComObject(plot);
		}

		public override void SetAxisAndCategories() {
			SetCategoryAndValueAxes();
		}

		public override void ApplyStyleToAxis() {
			StyleCategoryAxis();
		}

		// The hover highlight is not offered on these charts; the list is only kept.
		public override void AddHighlight(string category) {
			AddHighlightedCategory(category);
		}

		public override void DeleteHighlight() {
			ClearHighlights();
		}

		/// <summary>
		/// The parts a report can sort by, named by their headers.
		/// </summary>
		public override IDictionary<string, string> GetLocalizedColumns() {
			return data.series.ToDictionary(c => c.header, c => {
				object header = c.headerRange?.Value2;
				return header?.ToString() ?? c.header;
			});
		}

		public override double GetSortValue(string column, Sorter sorter) {
			return SeriesFormatting.SortValue(this, column, sorter);
		}

		/// <summary>
		/// The totals stand above the columns, so the axis leaves room for them.
		/// </summary>
		public override bool ShouldUseLabelOffset() {
			return true;
		}

		protected override void SetChartFormat() {
			var series = GetSeries();
			try {
				foreach (var column in data.series.Where(c => series.ContainsKey(c.header))) {
					SeriesFormatting.SetLabels(series[column.header], AbsoluteFormat, XlDataLabelPosition.xlLabelPositionCenter);
				}
				Series sum;
				if (series.TryGetValue("Sum", out sum)) {
					SeriesFormatting.SetLabels(sum, AbsoluteFormat, XlDataLabelPosition.xlLabelPositionAbove);
				}
			} finally {
				SeriesFormatting.ReleaseAll(series);
			}
			ChangeLabelDensity();
		}

		/// <summary>
		/// Labels at the base density; with suppression, a part keeps its label only where it is
		/// at least 1.5 label heights long on the value axis (its share of the axis span times the
		/// plot's length).
		/// </summary>
		protected override void ChangeLabelDensity() {
			var span = GetMax() - GetMin();
			var plot = chart.PlotArea;
			var length = IsVerticalChart() ? plot.InsideWidth : plot.InsideHeight;
			Helpers.Helpers.ReleaseComObject(plot);
			var minimum = 1.5 * (Style.labelsFontSettings?.Size ?? 9);
			foreach (var column in data.series) {
				var values = SeriesFormatting.GetNumbers(this, column.header);
				var show = SeriesFormatting.LabelPoints(values, LabelDensityBaseSeries)
					.Select((shown, i) => shown && (!SupressLabels || span <= 0 || Math.Abs(values[i] ?? 0) / span * length >= minimum)).ToArray();
				SeriesFormatting.ShowLabelsAt(this, new[] { column.header }, show);
			}
		}

		/// <summary>
		/// The parts in shades from the actual fill colour (first part) towards white; the total and
		/// legend lines are not drawn, only their labels.
		/// </summary>
		protected override void ApplyChartStyle() {
			var series = GetSeries();
			try {
				var count = data.series.Count;
				for (var i = 0; i < count; i++) {
					Series part;
					if (series.TryGetValue(data.series[i].header, out part)) {
						SeriesFormatting.SetFill(part, Shade(Style.ActualFillColor, count == 1 ? 0 : 0.7 * i / (count - 1)));
					}
				}
				foreach (var line in series.Where(s => s.Key == "Sum" || s.Value.ChartType == XlChartType.xlLine)) {
					line.Value.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
					SeriesFormatting.Hide(line.Value);
				}
				SeriesFormatting.ApplyLabelFonts(series, Style, false, data.series.Select(c => c.header).Concat(new[] { "Sum" }).ToArray());
			} finally {
				SeriesFormatting.ReleaseAll(series);
			}
			StyleCategoryAxisLine();
		}

		/// <summary>
		/// The colour moved the given share of the way to white.
		/// </summary>
		private static Color Shade(Color color, double share) {
			Func<int, int> towardsWhite = c => (int)Math.Round(c + (255 - c) * share);
			return Color.FromArgb(towardsWhite(color.R), towardsWhite(color.G), towardsWhite(color.B));
		}

		/// <summary>
		/// Writes the bounds, the totals and the legend points as Plot and the legends write them.
		/// </summary>
		public override void AddMissingNamesForSharePoint(Worksheet worksheet) {
			SetPartToWholeMinMaxNames(data.series);
			constructor.SetSumUdfNames(data.series, AbsoluteFormat);
			if (IsVerticalChart() || !(HasLastPointLegend || HasFirstPointLegend)) {
				return;
			}
			for (var i = 0; i < data.series.Count; i++) {
				if (data.series[i].headerRange != null) {
					AddLegendName(data.series[i], i, HasLastPointLegend);
				}
			}
		}

		/// <summary>
		/// The two ends of difference highlight &lt;number&gt;: the totals of its two categories.
		/// </summary>
		public override void SetDifferenceHighlightValues(int number) {
			for (var k = 1; k <= 2; k++) {
				var args = new[] { chartPrefix + "CategoriesColumn", chartPrefix + $"Difference{number}Category{k}", chartPrefix + $"Difference{number}Index{k}" }
					.Concat(GetSeriesArguments(data.series));
				SeriesFormatting.AddUdfName(this, $"Difference{number}Y{k}", "PartToWholeDifferenceY", args.ToArray());
			}
		}

		/// <summary>
		/// The share of a category slot the columns fill: 100 / (100 + gap width).
		/// </summary>
		public override double GetDifferenceConnectorColumnWidth() {
			return SeriesFormatting.ColumnWidthShare(chart);
		}

		public override string GetValuesColumn() {
			return chartPrefix + "Sum";
		}

		/// <summary>
		/// These charts keep Excel's category axis, so there is no scatter axis to add.
		/// </summary>
		public override void AddScatterAxis() { }

		/// <summary>
		/// A difference highlight compares the totals of two categories.
		/// </summary>
		public override bool SupportsDifferenceHighlightOnScenarios() {
			return false;
		}
	}
}
