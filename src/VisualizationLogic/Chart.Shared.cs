using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// What the chart types share beyond Chart's own members: the axes of a chart on Excel's
	/// category axis and the list of highlighted categories.
	/// </summary>
	public abstract partial class Chart {
		/// <summary>
		/// The category axis without tick marks, read from the top down on a bar chart (in the
		/// order of the data), its labels shown only with categories; then the value axis.
		/// </summary>
		protected void SetCategoryAndValueAxes() {
			var axis = GetCategoryAxis();
			if (IsVerticalChart()) {
				axis.ReversePlotOrder = true;
			}
			axis.MajorTickMark = XlTickMark.xlTickMarkNone;
			IfNeededSetDateAxis(axis);
			if (data.HasCategories) {
				ShowAxisTickLabels(axis);
			} else {
				HideAxisTickLabels(axis);
			}
			Helpers.Helpers.ReleaseComObject(axis);
			Axis valueAxis = chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
			valueAxis.SetPrimaryValueAxis();
			Helpers.Helpers.ReleaseComObject(valueAxis);
		}

		/// <summary>
		/// The scenario whose scenario axis the category axis is, or null for a plain axis.
		/// </summary>
		protected virtual Scenario? AxisScenario => null;

		/// <summary>
		/// The category axis in the style: its line (see AxisScenario) and its labels' font.
		/// </summary>
		protected void StyleCategoryAxis() {
			var axis = GetCategoryAxis();
			SeriesFormatting.StyleAxis(axis, Style, AxisScenario, data.HasCategories);
			Helpers.Helpers.ReleaseComObject(axis);
		}

		/// <summary>
		/// Only the category axis line in the style, as a style change restyles it; the labels
		/// keep their font and size, which hide and show the categories.
		/// </summary>
		protected void StyleCategoryAxisLine() {
			var axis = GetCategoryAxis();
			SeriesFormatting.StyleAxisLine(axis, Style, AxisScenario);
			Helpers.Helpers.ReleaseComObject(axis);
		}

		protected void AddHighlightedCategory(string category) {
			highlights.Add(category);
			HasHighlight = true;
			WriteHighlights();
		}

		protected void ClearHighlights() {
			highlights.Clear();
			HasHighlight = false;
			WriteHighlights();
		}

		/// <summary>
		/// Stores the highlighted categories and, on a chart that colours them, restyles it.
		/// </summary>
		protected void WriteHighlights() {
			SeriesFormatting.WriteHighlights(this);
			if (SupportsHighlights) {
				ApplyChartStyle();
			}
		}
	}
}
