using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.ColumnTypes;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.Helpers;
using RalteTra.Helpers.Sorters;
using Style = RalteTra.Standards.Style;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The time charts (columns, lines or dots along a horizontal time axis) and the structure
	/// charts (bars or dots down a list of categories). A single chart shows one scenario (the
	/// actual, if there is one); a multiple chart shows every scenario of the data (previous year,
	/// actual, forecast, target) as series Segment1..n, labelled at their first or last point,
	/// optionally with arrows from the first scenario to the second. The axis bounds come from
	/// the hidden MinMax series, which plots the name VI&lt;id&gt;_MinMax.
	/// </summary>
	public class TimeAndStructureChart : Chart {
		public TimeAndStructureChart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection)
			: base(chartTask, chartShape, chartOrientation, chartOptions, absolute, data, style, fullSelection) { }

		public TimeAndStructureChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties,
			Microsoft.Office.Interop.Excel.Chart chart, int id) : base(properties, dataProperties, chart, id) { }

		private bool IsMultiple => ChartOptions == ChartOptions.Multiple || ChartOptions == ChartOptions.MultiplesWithArrows;

		private bool HasArrows => ChartOptions == ChartOptions.MultiplesWithArrows && data.segments.Count > 1;

		/// <summary>
		/// Structure dots are an XY scatter: values across, categories at fixed heights.
		/// </summary>
		private bool IsScatter => ChartShape == ChartShape.Dot && ChartOrientation == ChartOrientation.Vertical;

		private bool HasColumns => ChartShape == ChartShape.Column || ChartShape == ChartShape.Row;

		private IEnumerable<string> SegmentNames => Enumerable.Range(1, data.segments.Count).Select(i => "Segment" + i);

		/// <summary>
		/// The segment that carries highlights and difference highlights: the actual, else the last.
		/// </summary>
		private int MainSegmentNumber {
			get {
				var actual = data.actual == null ? -1 : data.segments.IndexOf(data.actual);
				return actual >= 0 ? actual + 1 : data.segments.Count;
			}
		}

		protected override bool SupportsHighlights => true;

		private string Ref(string suffix) {
			return chartPrefix + suffix;
		}

		private XlChartType SeriesChartType {
			get {
				switch (ChartShape) {
				case ChartShape.Row:
					return XlChartType.xlBarClustered;
				case ChartShape.Line:
					return XlChartType.xlLine;
				case ChartShape.Dot:
					return XlChartType.xlLineMarkers;
				default:
					return XlChartType.xlColumnClustered;
				}
			}
		}

		private XlDataLabelPosition LabelPosition {
			get {
				if (HasColumns) {
					return XlDataLabelPosition.xlLabelPositionOutsideEnd;
				}
				return IsScatter ? XlDataLabelPosition.xlLabelPositionRight : XlDataLabelPosition.xlLabelPositionAbove;
			}
		}

		public override bool ParseData() {
			data.SetData(id);
			if (data.segments.Count == 0) {
				return false;
			}
			if (IsMultiple) {
				// The scenarios are told apart by a legend at their last point.
				LegendType = LegendType.LastPoint;
			} else {
				data.segments = new List<SeriesColumn> { data.actual ?? data.segments[0] };
				data.SaveData(id);
			}
			data.AddNames(name);
			return true;
		}

		protected override void LoadChartData(Dictionary<string, string> dataProperties) {
			data = new VisualizationDataTimeAndStructure(dataProperties);
		}

		public override void Plot() {
			InitializeChart();
			AddCalculatedNames();
			foreach (var segment in SegmentNames) {
				Release(IsScatter
					? SeriesFormatting.AddSeries(chart, segment, XlChartType.xlXYScatter, "=" + Ref("DotYValues"), "=" + Ref(segment))
					: SeriesFormatting.AddSeries(chart, segment, SeriesChartType, "=" + Ref(segment), "=" + Ref("CategoriesColumn")));
			}
			if (HasColumns) {
				// Narrow gaps between the categories; the scatter series added later form their
				// own chart group, so group 1 is the columns.
				ChartGroup group = (ChartGroup)chart.ChartGroups(1);
				group.GapWidth = 50;
				Release(group);
			}
			if (HasArrows) {
				Release(SeriesFormatting.AddSeries(chart, "ArrowLines", XlChartType.xlXYScatterLinesNoMarkers, "=" + Ref("ArrowsY"), "=" + Ref("ArrowsX")));
			}
			FinalizeChart();
			// The scatter axis stands on the visible minimum, which FinalizeChart names.
			AddScatterAxis();
		}

		/// <summary>
		/// The bounds, the dot heights and the arrows, which the series are drawn from.
		/// </summary>
		private void AddCalculatedNames() {
			var segments = SegmentNames.Select(Ref).ToArray();
			AddUdfName("Max", "MaxFromScenarios", segments);
			AddUdfName("Min", "MinFromScenarios", segments);
			if (IsScatter) {
				AddUdfName("DotYValues", "TimeAndStructureDotYValues", Ref("CategoriesColumn"));
			}
			if (HasArrows) {
				AddUdfName("ArrowsY", "TimeAndStructurePoint", Ref("Segment1"), Ref("Segment2"));
				AddUdfName("ArrowsX", "TimeAndStructurePointBase", Ref("Segment1"));
			}
		}

		private void AddUdfName(string suffix, string function, params string[] args) {
			WorksheetHelpers.AddUdfNameOnActiveWorksheet(name + suffix, function, args.ToList(), "");
		}

		/// <summary>
		/// One hidden scatter series, MinMax, plots both bounds ({max; min} from
		/// TimeAndStructureMinMax); Chart points the name at the report's bounds when grouped.
		/// </summary>
		protected override void AddMinAndMax() {
			SetVisibleMinOrMax("Max");
			SetVisibleMinOrMax("Min");
			AddUdfName("MinMax", "TimeAndStructureMinMax", Ref("VisibleMax"), Ref("VisibleMin"));
			var vertical = ChartOrientation == ChartOrientation.Vertical;
			var series = SeriesFormatting.AddSeries(chart, "MinMax", XlChartType.xlXYScatter,
				vertical ? "={0;0}" : "=" + Ref("MinMax"), vertical ? "=" + Ref("MinMax") : "={1;1}");
			series.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
			Release(series);
		}

		public override void SetAxisAndCategories() {
			if (IsScatter) {
				// The heights run from 0 to the number of categories; the scatter axis series
				// carries the category labels.
				Axis heights = (Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
				heights.MinimumScale = 0;
				heights.MaximumScale = Math.Max(data.Count, 1);
				heights.SetPrimaryValueAxis(setMajorAndMinorUnit: false);
				Release(heights);
				Axis values = (Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
				values.SetPrimaryValueAxis();
				Release(values);
				return;
			}
			SetCategoryAndValueAxes();
		}

		/// <summary>
		/// A series "Axis" of invisible points at the visible minimum, one per category, whose
		/// labels (left of the points) are the category names.
		/// </summary>
		public override void AddScatterAxis() {
			if (!IsScatter || !data.HasCategories) {
				return;
			}
			AddUdfName("AxisX", "FixedValueSeries", Ref("CategoriesColumn"), Ref("VisibleMin"));
			var series = SeriesFormatting.AddSeries(chart, "Axis", XlChartType.xlXYScatter, "=" + Ref("DotYValues"), "=" + Ref("AxisX"));
			series.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
			SetCategoryLabels(series);
			Release(series);
		}

		private void SetCategoryLabels(Series series) {
			var categories = WorksheetHelpers.GetValuesFromNamedRange(name, "CategoriesColumn") as Array;
			if (categories == null) {
				return;
			}
			var texts = categories.Cast<object>().Select(c => c is DateTime date ? date.ToShortDateString() : c?.ToString()).ToArray();
			Points points = (Points)series.Points();
			for (var i = 1; i <= points.Count && i <= texts.Length; i++) {
				Point point = points.Item(i);
				point.HasDataLabel = true;
				var label = point.DataLabel;
				label.Text = texts[i - 1] ?? string.Empty;
				label.Position = XlDataLabelPosition.xlLabelPositionLeft;
				Release(label);
				Release(point);
			}
			Release(points);
		}

		public override void ShowFirstPointLegend() {
			SetPointLegends(true);
		}

		public override void HideFirstPointLegend() {
			ApplyLabelDensity();
		}

		public override void ShowLastPointLegend() {
			SetPointLegends(false);
		}

		public override void HideLastPointLegend() {
			ApplyLabelDensity();
		}

		/// <summary>
		/// Labels the first (or last) point with a value of each scenario with the scenario's
		/// header text, so the series are told apart without a legend box.
		/// </summary>
		private void SetPointLegends(bool firstPoint) {
			var series = GetSeries();
			try {
				var number = 0;
				foreach (var segment in SegmentNames) {
					number++;
					Series s;
					if (!series.TryGetValue(segment, out s)) {
						continue;
					}
					var values = GetNumbers(segment);
					var present = Enumerable.Range(0, values.Length).Where(i => values[i] != null).ToList();
					if (present.Count == 0) {
						continue;
					}
					Point point = (Point)s.Points(firstPoint ? present.First() + 1 : present.Last() + 1);
					point.HasDataLabel = true;
					var label = point.DataLabel;
					label.Text = GetLegendText(number);
					Release(label);
					Release(point);
				}
			} finally {
				ReleaseAll(series);
			}
		}

		/// <summary>
		/// The header cell's text of segment <paramref name="number"/>, or its scenario's name.
		/// </summary>
		private string GetLegendText(int number) {
			var header = WorksheetHelpers.GetValuesFromNamedRange(name, "Segment" + number + "Header");
			var text = header is Array ? null : header?.ToString();
			return string.IsNullOrWhiteSpace(text) ? data.segments[number - 1].scenario.ToString() : text;
		}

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

		/// <summary>
		/// The scenarios a report can sort by, each under its header text.
		/// </summary>
		public override IDictionary<string, string> GetLocalizedColumns() {
			return Enumerable.Range(1, data.segments.Count).ToDictionary(i => "Segment" + i, GetLegendText);
		}

		public override double GetSortValue(string column, Sorter sorter) {
			return SeriesFormatting.SortValue(this, column, sorter);
		}

		/// <summary>
		/// The value labels sit past the ends of the columns and dots, so the axis leaves room.
		/// </summary>
		public override bool ShouldUseLabelOffset() {
			return true;
		}

		protected override void SetChartFormat() {
			var series = GetSeries();
			try {
				foreach (var segment in SegmentNames.Where(series.ContainsKey)) {
					SetValueLabels(series[segment]);
				}
			} finally {
				ReleaseAll(series);
			}
			ChangeLabelDensity();
		}

		/// <summary>
		/// Value labels in the absolute format. A scatter dot's value is its X value, which its
		/// label shows as the "category name".
		/// </summary>
		private void SetValueLabels(Series series) {
			SeriesFormatting.SetLabels(series, AbsoluteFormat, LabelPosition);
			if (IsScatter) {
				var labels = (DataLabels)series.DataLabels();
				labels.ShowCategoryName = true;
				labels.ShowValue = false;
				Release(labels);
			}
		}

		/// <summary>
		/// The labels at the chosen densities, then the point legends of a multiple chart.
		/// </summary>
		protected override void ChangeLabelDensity() {
			ApplyLabelDensity();
			if (IsMultiple && HasFirstPointLegend) {
				SetPointLegends(true);
			} else if (IsMultiple && HasLastPointLegend) {
				SetPointLegends(false);
			}
		}

		/// <summary>
		/// The base density applies to the first scenario (the only one of a single chart), the
		/// comparison density to the others.
		/// </summary>
		private void ApplyLabelDensity() {
			var series = GetSeries();
			try {
				var number = 0;
				foreach (var segment in SegmentNames) {
					number++;
					Series s;
					if (!series.TryGetValue(segment, out s)) {
						continue;
					}
					var show = SeriesFormatting.LabelPoints(GetNumbers(segment), number == 1 ? LabelDensityBaseSeries : LabelDensityComparisonSeries);
					s.HasDataLabels = show.Any(x => x);
					if (s.HasDataLabels) {
						SetValueLabels(s);
						SeriesFormatting.ShowLabelsAt(s, show);
					}
				}
			} finally {
				ReleaseAll(series);
			}
		}

		/// <summary>
		/// Each scenario in its style (see FormatSegment). Highlighted categories of the main
		/// scenario take the highlight colour; arrows are coloured by whether the change is good
		/// or bad. Then the line of the scenario axis.
		/// </summary>
		protected override void ApplyChartStyle() {
			var series = GetSeries();
			try {
				var number = 0;
				foreach (var segment in SegmentNames) {
					number++;
					Series s;
					if (!series.TryGetValue(segment, out s)) {
						continue;
					}
					FormatSegment(s, data.segments[number - 1].scenario);
					if (number == MainSegmentNumber) {
						ColorHighlightedPoints(s);
					}
				}
				Series arrows;
				if (series.TryGetValue("ArrowLines", out arrows)) {
					FormatArrows(arrows);
				}
				if (Style.labelsFontSettings != null) {
					foreach (var segment in SegmentNames.Concat(new[] { "Axis" }).Where(series.ContainsKey)) {
						ChartHelpers.ApplyFontToDataLabels(series, segment, Style, Style.labelsFontSettings.IsItalic, Style.labelsFontSettings.IsBold);
					}
				}
			} finally {
				ReleaseAll(series);
			}
			if (!IsScatter) {
				StyleCategoryAxisLine();
			}
		}

		/// <summary>
		/// Columns and bars in the scenario's fill, pattern and border; lines in its line colour,
		/// pattern and weight with inner-size markers at their points; dots as its markers
		/// without a connecting line.
		/// </summary>
		private void FormatSegment(Series series, Scenario scenario) {
			if (HasColumns) {
				SeriesFormatting.FormatScenarioFill(series, Style, scenario);
			} else if (ChartShape == ChartShape.Line) {
				SeriesFormatting.FormatScenarioLine(series, Style, scenario);
				SeriesFormatting.FormatScenarioMarkers(series, Style, scenario, Style.innerMarkerSize);
			} else {
				var format = series.Format;
				var line = format.Line;
				line.Visible = MsoTriState.msoFalse;
				Release(line);
				Release(format);
				SeriesFormatting.FormatScenarioMarkers(series, Style, scenario, Style.markerSize);
			}
		}

		private void ColorHighlightedPoints(Series series) {
			if (highlights.Count == 0) {
				return;
			}
			var color = System.Drawing.ColorTranslator.ToOle(Style.highlight);
			Points points = (Points)series.Points();
			for (var i = 1; i <= points.Count; i++) {
				var category = GetCategory(i);
				if (category == null || !highlights.Contains(category)) {
					continue;
				}
				Point point = points.Item(i);
				if (HasColumns) {
					var format = point.Format;
					var fill = format.Fill;
					fill.ForeColor.RGB = color;
					Release(fill);
					Release(format);
				} else {
					// The point keeps its scenario's marker shape.
					point.MarkerForegroundColor = color;
					point.MarkerBackgroundColor = color;
				}
				Release(point);
			}
			Release(points);
		}

		/// <summary>
		/// The arrow of category k runs from point 3k+1 to point 3k+2; the line ending at point
		/// 3k+2 gets the arrowhead and the colour of the change (good or bad by the KPI meaning).
		/// </summary>
		private void FormatArrows(Series arrows) {
			var from = GetNumbers("Segment1");
			var to = GetNumbers("Segment2");
			Points points = (Points)arrows.Points();
			for (var k = 0; k < from.Length && k < to.Length && 3 * k + 2 <= points.Count; k++) {
				if (from[k] == null || to[k] == null) {
					continue;
				}
				Point point = points.Item(3 * k + 2);
				var format = point.Format;
				var line = format.Line;
				line.Visible = MsoTriState.msoTrue;
				line.Weight = 1.5f;
				line.ForeColor.RGB = System.Drawing.ColorTranslator.ToOle(to[k] >= from[k] ? GetPositiveColor(0) : GetNegativeColor(0));
				line.EndArrowheadStyle = MsoArrowheadStyle.msoArrowheadTriangle;
				Release(line);
				Release(format);
				Release(point);
			}
			Release(points);
		}

		public override void ApplyStyleToAxis() {
			if (IsScatter) {
				return;
			}
			StyleCategoryAxis();
		}

		/// <summary>
		/// The category axis is the scenario axis of the main scenario.
		/// </summary>
		protected override Scenario? AxisScenario => data.segments.Count == 0 ? (Scenario?)null : data.segments[MainSegmentNumber - 1].scenario;

		/// <summary>
		/// Writes the names the chart calculates with worksheet functions, as Plot writes them.
		/// </summary>
		public override void AddMissingNamesForSharePoint(Worksheet worksheet) {
			AddCalculatedNames();
		}

		/// <summary>
		/// The two ends of difference highlight &lt;number&gt;: the value of the chosen data
		/// column at each of its categories.
		/// </summary>
		public override void SetDifferenceHighlightValues(int number) {
			for (var k = 1; k <= 2; k++) {
				AddUdfName($"Difference{number}Y{k}", "TimeAndStructureDifferenceY", Ref("CategoriesColumn"), Ref($"Difference{number}DataColumn{k}"),
					Ref($"Difference{number}Category{k}"), Ref($"Difference{number}Index{k}"));
			}
		}

		/// <summary>
		/// The share of a category slot the columns fill (100 / (100 + gap width)); lines and
		/// dots have no width.
		/// </summary>
		public override double GetDifferenceConnectorColumnWidth() {
			return HasColumns ? SeriesFormatting.ColumnWidthShare(chart) : 0;
		}

		public override string GetValuesColumn() {
			return Ref("Segment" + MainSegmentNumber);
		}

		/// <summary>
		/// A multiple chart lets a difference highlight compare two scenarios.
		/// </summary>
		public override bool SupportsDifferenceHighlightOnScenarios() {
			return IsMultiple;
		}

		private double?[] GetNumbers(string suffix) {
			return SeriesFormatting.ToNumbers(WorksheetHelpers.GetValuesFromNamedRange(name, suffix));
		}

		private static void Release(object comObject) {
			Helpers.Helpers.ReleaseComObject(comObject);
		}

		private static void ReleaseAll(Dictionary<string, Series> series) {
			foreach (var s in series.Values) {
				Release(s);
			}
		}
	}
}
