using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Point = Microsoft.Office.Interop.Excel.Point;

namespace RalteTra.VisualizationLogic.DifferenceHighlight {
	/// <summary>
	/// Draws a difference highlight as an arrow: thin grey connectors from the two bars, grey dash
	/// markers at both ends and the variance as a coloured line with the given arrowhead.
	/// </summary>
	internal class DifferenceHighlightArrowFormatter : DifferenceHighlightFormatter {
		private readonly MsoArrowheadStyle arrowheadStyle;
		private readonly float varianceWeight;

		public DifferenceHighlightArrowFormatter(Chart chart, MsoArrowheadStyle arrowheadStyle) : this(chart, arrowheadStyle, 1.5f) {
		}

		protected DifferenceHighlightArrowFormatter(Chart chart, MsoArrowheadStyle arrowheadStyle, float varianceWeight) : base(chart) {
			this.arrowheadStyle = arrowheadStyle;
			this.varianceWeight = varianceWeight;
		}

		protected override void FormatLineConnector(Point point) {
			FormatLine(point, Color.Gray, 0.75f, MsoArrowheadStyle.msoArrowheadNone);
		}

		/// <summary>
		/// The segment to a marker point is hidden; only the dash marker shows.
		/// </summary>
		protected override void FormatMarker(Point point) {
			var format = point.Format;
			var line = format.Line;
			try {
				line.Visible = MsoTriState.msoFalse;
				point.MarkerStyle = XlMarkerStyle.xlMarkerStyleDash;
				point.MarkerSize = 7;
				point.MarkerForegroundColor = ColorTranslator.ToOle(Color.Gray);
				point.MarkerBackgroundColor = ColorTranslator.ToOle(Color.Gray);
			} finally {
				Helpers.Helpers.ReleaseComObject(line);
				Helpers.Helpers.ReleaseComObject(format);
			}
		}

		/// <summary>
		/// Inverted arrows take the other colour, as the difference is then read the other way.
		/// </summary>
		protected override void FormatDifferenceVariance(Point point, Color normalColor, Color invertedColor, bool invertedArrows) {
			FormatLine(point, invertedArrows ? invertedColor : normalColor, varianceWeight, arrowheadStyle);
		}

		private static void FormatLine(Point point, Color color, float weight, MsoArrowheadStyle arrowhead) {
			var format = point.Format;
			var line = format.Line;
			var foreColor = line.ForeColor;
			try {
				line.Visible = MsoTriState.msoTrue;
				foreColor.RGB = ColorTranslator.ToOle(color);
				line.Weight = weight;
				line.EndArrowheadStyle = arrowhead;
				point.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
			} finally {
				Helpers.Helpers.ReleaseComObject(foreColor);
				Helpers.Helpers.ReleaseComObject(line);
				Helpers.Helpers.ReleaseComObject(format);
			}
		}
	}
}
