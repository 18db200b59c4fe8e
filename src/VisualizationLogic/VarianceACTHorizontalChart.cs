using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.Standards;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The integrated variance chart with columns. Both hidden bound series take their values
	/// from VI&lt;id&gt;_SeriesMax, the {max; min} pair of the visible bounds, which this chart
	/// points at the report's bounds itself while it is in a report (Chart.cs leaves its Max and
	/// Min series alone).
	/// </summary>
	public class VarianceACTHorizontalChart : VarianceACTChart {
		public VarianceACTHorizontalChart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection)
			: base(chartTask, chartShape, chartOrientation, chartOptions, absolute, data, style, fullSelection) { }

		public VarianceACTHorizontalChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties,
			Microsoft.Office.Interop.Excel.Chart chart, int id) : base(properties, dataProperties, chart, id) { }

		protected override void AddMinAndMax() {
			SetVisibleMinOrMax("Max");
			SetVisibleMinOrMax("Min");
			PointBounds(false);
			AddHiddenSeries("Max");
			AddHiddenSeries("Min");
		}

		protected override void PointBounds(bool useReportPrefix) {
			var prefix = GetPrefix(useReportPrefix);
			AddUdfName("SeriesMax", "VarianceACTHSeriesMax", prefix + "VisibleMax", prefix + "VisibleMin");
		}
	}
}
