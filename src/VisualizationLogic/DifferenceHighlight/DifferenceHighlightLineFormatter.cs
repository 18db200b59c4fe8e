using Microsoft.Office.Core;

namespace RalteTra.VisualizationLogic.DifferenceHighlight {
	/// <summary>
	/// Draws a difference highlight with a broad coloured bar and no arrowhead; connectors and
	/// markers are those of the arrow.
	/// </summary>
	internal class DifferenceHighlightLineFormatter : DifferenceHighlightArrowFormatter {
		public DifferenceHighlightLineFormatter(Chart chart) : base(chart, MsoArrowheadStyle.msoArrowheadNone, 6f) {
		}
	}
}
