using System;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;

namespace RalteTra.VisualizationLogic.Insertion {
	/// <summary>
	/// Adds the empty Excel chart a new visualization is drawn in: an embedded chart on the
	/// active sheet, named "VI&lt;id&gt;", of the base chart type for its task and shape, and as
	/// long along the category axis as its number of data points needs.
	/// </summary>
	public static class ChartInserter {
		private const double PointSize = 24;
		private const double MinimumLength = 150;
		private const double Breadth = 220;

		public static Microsoft.Office.Interop.Excel.Chart AddChart(ChartShape chartShape, ChartTask chartTask, ChartOrientation chartOrientation, int id, int rows) {
			var worksheet = WorksheetHelpers.GetActiveWorksheet();
			ChartObjects chartObjects = null;
			ChartObject chartObject = null;
			try {
				chartObjects = (ChartObjects)worksheet.ChartObjects();
				// Categories run across the chart when it is horizontal and down it when it is
				// vertical; that side grows by one point size per category.
				var length = Math.Max(MinimumLength, rows * PointSize);
				var vertical = chartOrientation == ChartOrientation.Vertical;
				chartObject = chartObjects.Add(0, 0, vertical ? Breadth : length, vertical ? length : Breadth);
				chartObject.Name = "VI" + id;
				var chart = chartObject.Chart;
				chart.ChartType = GetChartType(chartShape, chartTask, chartOrientation);
				chart.HasLegend = false;
				chart.HasTitle = false;
				return chart;
			}
			finally {
				Helpers.Helpers.ReleaseComObject(chartObject);
				Helpers.Helpers.ReleaseComObject(chartObjects);
				Helpers.Helpers.ReleaseComObject(worksheet);
			}
		}

		private static XlChartType GetChartType(ChartShape chartShape, ChartTask chartTask, ChartOrientation chartOrientation) {
			// Contribution and part-to-whole charts stack their parts.
			var stacked = chartTask == ChartTask.Contribution || chartTask == ChartTask.PartToWhole;
			switch (chartShape) {
			case ChartShape.Column:
				return stacked ? XlChartType.xlColumnStacked : XlChartType.xlColumnClustered;
			case ChartShape.Bar:
			case ChartShape.Row:
				return stacked ? XlChartType.xlBarStacked : XlChartType.xlBarClustered;
			case ChartShape.Line:
				return XlChartType.xlLine;
			case ChartShape.Area:
				return XlChartType.xlArea;
			case ChartShape.Dot:
				// Dots along a time axis sit on a category axis; dots next to row categories
				// are drawn as a scatter.
				return chartOrientation == ChartOrientation.Horizontal ? XlChartType.xlLineMarkers : XlChartType.xlXYScatter;
			case ChartShape.Bubble:
				return XlChartType.xlBubble;
			default:
				return XlChartType.xlColumnClustered;
			}
		}
	}
}
