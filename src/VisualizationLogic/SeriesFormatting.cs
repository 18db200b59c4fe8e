using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Helpers.Sorters;
using RalteTra.Standards;
using Color = System.Drawing.Color;
using ColorTranslator = System.Drawing.ColorTranslator;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// Adds and formats the data series of the variance, contribution, part-to-whole and
	/// butterfly charts: fills, lines, data labels and which points show a label.
	/// </summary>
	internal static class SeriesFormatting {
		/// <summary>
		/// Adds a series on the primary axes whose values (and categories, when given) are
		/// formulas such as "='Sheet1'!VI3_Positive".
		/// </summary>
		internal static Series AddSeries(Microsoft.Office.Interop.Excel.Chart chart, string seriesName, XlChartType chartType, string values, string xValues) {
			Series series = ((dynamic)chart.SeriesCollection()).NewSeries();
			series.Name = seriesName;
			series.ChartType = chartType;
			series.AxisGroup = XlAxisGroup.xlPrimary;
			series.Values = values;
			if (xValues != null) {
				series.XValues = xValues;
			}
			return series;
		}

		internal static void SetFill(Series series, Color color) {
			var format = series.Format;
			var fill = format.Fill;
			fill.Visible = MsoTriState.msoTrue;
			fill.ForeColor.RGB = ColorTranslator.ToOle(color);
			Helpers.Helpers.ReleaseComObject(fill);
			Helpers.Helpers.ReleaseComObject(format);
		}

		/// <summary>
		/// Neither fill nor outline: the series takes its room in a stack but is not seen.
		/// </summary>
		internal static void Hide(Series series) {
			var format = series.Format;
			var fill = format.Fill;
			var line = format.Line;
			fill.Visible = MsoTriState.msoFalse;
			line.Visible = MsoTriState.msoFalse;
			Helpers.Helpers.ReleaseComObject(line);
			Helpers.Helpers.ReleaseComObject(fill);
			Helpers.Helpers.ReleaseComObject(format);
		}

		internal static void SetLine(Series series, Color color, float weight) {
			var format = series.Format;
			var line = format.Line;
			line.Visible = MsoTriState.msoTrue;
			line.ForeColor.RGB = ColorTranslator.ToOle(color);
			line.Weight = weight;
			Helpers.Helpers.ReleaseComObject(line);
			Helpers.Helpers.ReleaseComObject(format);
		}

		/// <summary>
		/// Shows the value labels of a series with the number format and, when given, the
		/// position.
		/// </summary>
		internal static void SetLabels(Series series, string numberFormat, XlDataLabelPosition? position = null) {
			series.HasDataLabels = true;
			DataLabels labels = series.DataLabels();
			labels.ShowValue = true;
			labels.ShowCategoryName = false;
			labels.ShowSeriesName = false;
			labels.NumberFormat = numberFormat;
			if (position != null) {
				labels.Position = position.Value;
			}
			Helpers.Helpers.ReleaseComObject(labels);
		}

		/// <summary>
		/// Keeps the label of point i (1-based in Excel) only where show[i - 1] is true.
		/// </summary>
		internal static void ShowLabelsAt(Series series, bool[] show) {
			Points points = series.Points();
			for (var i = 1; i <= points.Count && i <= show.Length; i++) {
				Point point = points.Item(i);
				point.HasDataLabel = show[i - 1];
				Helpers.Helpers.ReleaseComObject(point);
			}
			Helpers.Helpers.ReleaseComObject(points);
		}

		/// <summary>
		/// The points that carry a label at a label density: all, none, the last, the first and
		/// last, the smallest and largest, or both of the latter, counting only points with a
		/// value.
		/// </summary>
		internal static bool[] LabelPoints(double?[] values, LabelDensity density) {
			var show = new bool[values.Length];
			var present = Enumerable.Range(0, values.Length).Where(i => values[i] != null).ToList();
			if (density == LabelDensity.Full) {
				present.ForEach(i => show[i] = true);
			}
			if (present.Count == 0 || density == LabelDensity.Full || density == LabelDensity.None) {
				return show;
			}
			if (density == LabelDensity.Last || density == LabelDensity.FirstLast || density == LabelDensity.FirstLastAndMinMax) {
				show[present.Last()] = true;
			}
			if (density == LabelDensity.FirstLast || density == LabelDensity.FirstLastAndMinMax) {
				show[present.First()] = true;
			}
			if (density == LabelDensity.MinMax || density == LabelDensity.FirstLastAndMinMax) {
				show[present.OrderBy(i => values[i]).First()] = true;
				show[present.OrderBy(i => values[i]).Last()] = true;
			}
			return show;
		}

		/// <summary>
		/// A number format that writes the given sign before every non-zero value, e.g. "#,##0"
		/// gives "+#,##0;-#,##0;0". A format that already has sections is kept.
		/// </summary>
		internal static string SignedFormat(string format) {
			if (string.IsNullOrEmpty(format) || format.Contains(";")) {
				return format;
			}
			return "+" + format + ";-" + format + ";" + format;
		}

		/// <summary>
		/// The value of the first part as "+" and of the second as "-", whatever the sign of
		/// the number: the size of a step, with the direction given by the series.
		/// </summary>
		internal static string FixedSignFormat(string format, bool positive) {
			if (string.IsNullOrEmpty(format) || format.Contains(";")) {
				return format;
			}
			var sign = positive ? "+" : "-";
			return sign + format + ";" + sign + format + ";" + format;
		}

		/// <summary>
		/// The size of a value without a sign, even below 0, e.g. "#,##0" gives "#,##0;#,##0". A
		/// format that already has sections is kept.
		/// </summary>
		internal static string UnsignedFormat(string format) {
			return string.IsNullOrEmpty(format) || format.Contains(";") ? format : format + ";" + format;
		}

		/// <summary>
		/// The numbers of a name's values (an array by rows, or a single value); other values
		/// become null. Excel gives numbers as doubles and an error such as #N/A as an Int32 code.
		/// </summary>
		internal static double?[] ToNumbers(object values) {
			var array = values as Array;
			var items = array == null ? new[] { values } : array.Cast<object>().ToArray();
			return items.Select(v => v is double ? (double?)(double)v : null).ToArray();
		}

		/// <summary>
		/// The texts of a name's values; dates and numbers as invariant numbers, the way the
		/// highlights store categories.
		/// </summary>
		internal static string[] ToTexts(object values) {
			var array = values as Array;
			var items = array == null ? new[] { values } : array.Cast<object>().ToArray();
			return items.Select(UDFs.CategoryText).ToArray();
		}

		/// <summary>
		/// Writes VI&lt;id&gt;_&lt;suffix&gt; = function(args) on the active sheet.
		/// </summary>
		internal static void AddUdfName(Chart owner, string suffix, string function, params string[] args) {
			WorksheetHelpers.AddUdfNameOnActiveWorksheet(owner.name + suffix, function, args.ToList(), "");
		}

		/// <summary>
		/// The numbers of the chart's name VI&lt;id&gt;_&lt;suffix&gt;.
		/// </summary>
		internal static double?[] GetNumbers(Chart owner, string suffix) {
			return ToNumbers(WorksheetHelpers.GetValuesFromNamedRange(owner.name, suffix));
		}

		/// <summary>
		/// The sorter's value of one of the chart's names, over all its rows.
		/// </summary>
		internal static double SortValue(Chart owner, string column, Sorter sorter) {
			var values = WorksheetHelpers.GetValuesFromNamedRange(owner.name, column);
			var array = values as Array;
			if (array == null) {
				// A single value is made a 1x1 array, 1-based like the arrays Excel returns.
				array = Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });
				array.SetValue(values, 1, 1);
			}
			return sorter.GetValue(array, 1, array.GetLength(0));
		}

		/// <summary>
		/// The share of a category slot the columns or bars of the chart's first group fill: with
		/// a gap width of g (percent of a column) a column takes 100 / (100 + g) of its slot.
		/// </summary>
		internal static double ColumnWidthShare(Microsoft.Office.Interop.Excel.Chart chart) {
			ChartGroup group = (ChartGroup)chart.ChartGroups(1);
			try {
				return 100.0 / (100.0 + group.GapWidth);
			} finally {
				Helpers.Helpers.ReleaseComObject(group);
			}
		}

		/// <summary>
		/// The style's settings of a series' scenario; a series without another scenario is the
		/// actual.
		/// </summary>
		internal static Standards.Scenario ScenarioStyle(Style style, Scenario scenario) {
			switch (scenario) {
			case Scenario.PreviousYear:
				return style.previousYear;
			case Scenario.Forecast:
				return style.forecast;
			case Scenario.Target:
				return style.target;
			default:
				return style.actual;
			}
		}

		internal static void ReleaseAll(Dictionary<string, Series> series) {
			foreach (var s in series.Values) {
				Helpers.Helpers.ReleaseComObject(s);
			}
		}

		/// <summary>
		/// The axis line as in <see cref="StyleAxisLine"/> and, with categories shown, the style's
		/// axis font on the category labels.
		/// </summary>
		internal static void StyleAxis(Axis axis, Style style, Scenario? scenario, bool hasCategories) {
			StyleAxisLine(axis, style, scenario);
			if (hasCategories && style.axisFontSettings != null) {
				var font = axis.TickLabels.Font;
				font.Size = style.axisFontSettings.Size;
				font.Color = ColorTranslator.ToOle(style.axisFontSettings.Color);
				font.Bold = style.axisFontSettings.IsBold;
				font.Italic = style.axisFontSettings.IsItalic;
				if (style.axisFontSettings.Font != null) {
					font.Name = style.axisFontSettings.Font.Name;
				}
			}
		}

		/// <summary>
		/// The axis line: the scenario axis of <paramref name="scenario"/> (the scenario's axis
		/// colour, with its line pattern and weight or the axis' own ones), or without a scenario
		/// the plain axis in the style's axis colour and weight. A weight of 0 hides the line.
		/// </summary>
		internal static void StyleAxisLine(Axis axis, Style style, Scenario? scenario) {
			var color = style.axisColor;
			var pattern = Standards.Scenario.LinePattern.SolidLine;
			var weight = style.axisWeight;
			if (scenario != null) {
				var settings = ScenarioStyle(style, scenario.Value);
				color = SemanticAxisColor(style, scenario.Value);
				pattern = style.GetSemanticAxisPattern(settings);
				weight = style.GetSemanticAxisWeight(settings);
			}
			var format = axis.Format;
			var line = format.Line;
			line.Visible = weight > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse;
			if (weight > 0) {
				line.ForeColor.RGB = ColorTranslator.ToOle(color);
				line.Weight = weight;
				SetLinePattern(line, pattern);
			}
			Helpers.Helpers.ReleaseComObject(line);
			Helpers.Helpers.ReleaseComObject(format);
		}

		/// <summary>
		/// The columns, bars or areas of a scenario: the style's fill colour of the scenario in
		/// its fill pattern (solid, stripes, or white for an empty one) and, with a border or a
		/// pattern other than solid, an outline in the same colour.
		/// </summary>
		internal static void FormatScenarioFill(Series series, Style style, Scenario scenario) {
			var settings = ScenarioStyle(style, scenario);
			var color = ColorTranslator.ToOle(FillColor(style, scenario));
			var format = series.Format;
			var fill = format.Fill;
			var line = format.Line;
			fill.Visible = MsoTriState.msoTrue;
			var stripes = StripePattern(settings.pattern);
			if (stripes != null) {
				fill.Patterned(stripes.Value);
				fill.ForeColor.RGB = color;
				fill.BackColor.RGB = ColorTranslator.ToOle(Color.White);
			} else {
				fill.Solid();
				fill.ForeColor.RGB = settings.pattern == Standards.Scenario.Pattern.Empty ? ColorTranslator.ToOle(Color.White) : color;
			}
			// A pattern other than solid needs its outline to show the column's edge.
			var solid = settings.pattern == Standards.Scenario.Pattern.SolidColor;
			var outlined = !solid || settings.border > 0;
			line.Visible = outlined ? MsoTriState.msoTrue : MsoTriState.msoFalse;
			if (outlined) {
				line.ForeColor.RGB = color;
				line.Weight = solid ? settings.border : Math.Max(settings.border, 1);
				line.DashStyle = MsoLineDashStyle.msoLineSolid;
				line.Style = MsoLineStyle.msoLineSingle;
			}
			Helpers.Helpers.ReleaseComObject(line);
			Helpers.Helpers.ReleaseComObject(fill);
			Helpers.Helpers.ReleaseComObject(format);
		}

		/// <summary>
		/// The stripes of a striped fill, densest first; null for a solid or empty fill.
		/// </summary>
		internal static MsoPatternType? StripePattern(Standards.Scenario.Pattern pattern) {
			switch (pattern) {
			case Standards.Scenario.Pattern.DenseStripes:
				return MsoPatternType.msoPatternDarkUpwardDiagonal;
			case Standards.Scenario.Pattern.MediumStripes:
				return MsoPatternType.msoPatternLightUpwardDiagonal;
			case Standards.Scenario.Pattern.WideStripes:
				return MsoPatternType.msoPatternWideUpwardDiagonal;
			default:
				return null;
			}
		}

		/// <summary>
		/// The line of a scenario: the style's line colour of the scenario, its line weight and
		/// its line pattern.
		/// </summary>
		internal static void FormatScenarioLine(Series series, Style style, Scenario scenario) {
			var settings = ScenarioStyle(style, scenario);
			SetLine(series, LineColor(style, scenario), settings.lineWeight);
			var format = series.Format;
			var line = format.Line;
			SetLinePattern(line, settings.linePattern);
			Helpers.Helpers.ReleaseComObject(line);
			Helpers.Helpers.ReleaseComObject(format);
		}

		/// <summary>
		/// A line pattern of the style on an Excel line: a double line is a solid thin-thin
		/// compound line, the others a single line with their dashes.
		/// </summary>
		internal static void SetLinePattern(LineFormat line, Standards.Scenario.LinePattern pattern) {
			line.Style = pattern == Standards.Scenario.LinePattern.DoubleLine ? MsoLineStyle.msoLineThinThin : MsoLineStyle.msoLineSingle;
			line.DashStyle = DashStyle(pattern);
		}

		internal static MsoLineDashStyle DashStyle(Standards.Scenario.LinePattern pattern) {
			switch (pattern) {
			case Standards.Scenario.LinePattern.RoundDot:
				return MsoLineDashStyle.msoLineRoundDot;
			case Standards.Scenario.LinePattern.SquareDot:
				return MsoLineDashStyle.msoLineSquareDot;
			case Standards.Scenario.LinePattern.DashLine:
				return MsoLineDashStyle.msoLineDash;
			default:
				return MsoLineDashStyle.msoLineSolid;
			}
		}

		/// <summary>
		/// The markers of a scenario: its marker shape, filled in the style's marker colour of
		/// the scenario (or in <paramref name="color"/> when given), at the given size (Excel
		/// draws markers from size 2).
		/// </summary>
		internal static void FormatScenarioMarkers(Series series, Style style, Scenario scenario, int size, Color? color = null) {
			var rgb = ColorTranslator.ToOle(color ?? MarkerColor(style, scenario));
			series.MarkerStyle = MarkerStyle(ScenarioStyle(style, scenario).markerShape);
			series.MarkerSize = Math.Max(2, size);
			series.MarkerForegroundColor = rgb;
			series.MarkerBackgroundColor = rgb;
		}

		internal static XlMarkerStyle MarkerStyle(Standards.Scenario.Shape shape) {
			switch (shape) {
			case Standards.Scenario.Shape.Rhombus:
				return XlMarkerStyle.xlMarkerStyleDiamond;
			case Standards.Scenario.Shape.Square:
				return XlMarkerStyle.xlMarkerStyleSquare;
			case Standards.Scenario.Shape.TriangleUp:
				return XlMarkerStyle.xlMarkerStyleTriangle;
			case Standards.Scenario.Shape.Dash:
				return XlMarkerStyle.xlMarkerStyleDash;
			default:
				return XlMarkerStyle.xlMarkerStyleCircle;
			}
		}

		/// <summary>
		/// The style's colours of a series' scenario for columns, lines, markers and the scenario
		/// axis; they are the scenario's own colour or the one common colour, as the style says.
		/// </summary>
		internal static Color FillColor(Style style, Scenario scenario) {
			return Pick(scenario, style.PreviousYearFillColor, style.ActualFillColor, style.ForecastFillColor, style.TargetFillColor);
		}

		internal static Color LineColor(Style style, Scenario scenario) {
			return Pick(scenario, style.PreviousYearLineColor, style.ActualLineColor, style.ForecastLineColor, style.TargetLineColor);
		}

		internal static Color MarkerColor(Style style, Scenario scenario) {
			return Pick(scenario, style.PreviousYearMarkerColor, style.ActualMarkerColor, style.ForecastMarkerColor, style.TargetMarkerColor);
		}

		internal static Color SemanticAxisColor(Style style, Scenario scenario) {
			return Pick(scenario, style.PreviousYearSemanticAxisColor, style.ActualSemanticAxisColor, style.ForecastSemanticAxisColor, style.TargetSemanticAxisColor);
		}

		private static Color Pick(Scenario scenario, Color previousYear, Color actual, Color forecast, Color target) {
			switch (scenario) {
			case Scenario.PreviousYear:
				return previousYear;
			case Scenario.Forecast:
				return forecast;
			case Scenario.Target:
				return target;
			default:
				return actual;
			}
		}

		/// <summary>
		/// The gap width (percent of a column) of variance blocks of the given shape: a full
		/// block is as wide as a column with a gap of 50, a half block half as wide. Excel has
		/// no pentagon column, so a pentagon arrow is drawn as a full block.
		/// </summary>
		internal static int DeviationGapWidth(DeviationShapes shape) {
			return shape == DeviationShapes.HalfBlock ? 200 : 50;
		}

		/// <summary>
		/// Stores the chart's highlighted categories in VI&lt;id&gt;_Highlights ("-1" when there
		/// are none).
		/// </summary>
		internal static void WriteHighlights(Chart owner) {
			var list = owner.highlights.Count == 0 ? "-1" : string.Join("\"" + Helpers.Helpers.GetExcelRowSeparator() + "\"", owner.highlights);
			ChartHelpers.SetHighlights(owner.name, list);
		}

		/// <summary>
		/// Colours the points of the chart's highlighted categories in a series.
		/// </summary>
		internal static void ColorHighlightedPoints(Chart owner, Series series, Color color) {
			if (owner.highlights.Count == 0) {
				return;
			}
			var categories = ToTexts(WorksheetHelpers.GetValuesFromNamedRange(owner.name, "CategoriesColumn"));
			Points points = series.Points();
			for (var i = 1; i <= points.Count && i <= categories.Length; i++) {
				if (categories[i - 1] != null && owner.highlights.Contains(categories[i - 1])) {
					Point point = points.Item(i);
					var format = point.Format;
					var fill = format.Fill;
					fill.ForeColor.RGB = ColorTranslator.ToOle(color);
					Helpers.Helpers.ReleaseComObject(fill);
					Helpers.Helpers.ReleaseComObject(format);
					Helpers.Helpers.ReleaseComObject(point);
				}
			}
			Helpers.Helpers.ReleaseComObject(points);
		}

		/// <summary>
		/// The style's label font on the labels of the given series that show labels; relative
		/// labels may be italic.
		/// </summary>
		internal static void ApplyLabelFonts(Dictionary<string, Series> series, Style style, bool relative, params string[] seriesNames) {
			if (style.labelsFontSettings == null) {
				return;
			}
			foreach (var seriesName in seriesNames.Where(series.ContainsKey)) {
				if (series[seriesName].HasDataLabels) {
					ChartHelpers.ApplyFontToDataLabels(series, seriesName, style,
						style.labelsFontSettings.IsItalic || (relative && style.italicRelativeLabels), style.labelsFontSettings.IsBold);
				}
			}
		}

		/// <summary>
		/// Keeps the labels of the given series only at the points where show is true.
		/// </summary>
		internal static void ShowLabelsAt(Chart owner, string[] seriesNames, bool[] show) {
			var series = owner.GetSeries();
			try {
				foreach (var seriesName in seriesNames.Where(series.ContainsKey)) {
					// The series keeps its labels (and their format); only the points' labels
					// are switched.
					var s = series[seriesName];
					if (!s.HasDataLabels) {
						s.HasDataLabels = true;
					}
					ShowLabelsAt(s, show);
				}
			} finally {
				ReleaseAll(series);
			}
		}
	}
}
