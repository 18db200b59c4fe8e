using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.ColumnTypes;

namespace RalteTra.VisualizationLogic.SeriesConstructors {
	/// <summary>
	/// Builds the stacked part series of a part-to-whole chart and the name of the totals they
	/// add up to, VI&lt;id&gt;_Sum; the data editor calls it when it adds or removes a part.
	/// </summary>
	public class PartToWholeSeriesConstructor {
		private readonly PartToWholeChart visualization;

		public PartToWholeSeriesConstructor(PartToWholeChart visualization) {
			this.visualization = visualization;
		}

		/// <summary>
		/// The series of the chart.
		/// </summary>
		public SeriesCollection SeriesCollection => (SeriesCollection)visualization.chart.SeriesCollection();

		/// <summary>
		/// Writes VI&lt;id&gt;_Sum, the total of each category over the parts, and gives the
		/// labels of the totals the absolute format.
		/// </summary>
		public void SetSumUdfNames(List<SeriesColumn> series, string absoluteFormat) {
			SeriesFormatting.AddUdfName(visualization, "Sum", "PartToWholeSum", visualization.GetSeriesArguments(series));
			var chartSeries = visualization.GetSeries();
			try {
				Series sum;
				if (chartSeries.TryGetValue("Sum", out sum) && sum.HasDataLabels) {
					DataLabels labels = sum.DataLabels();
					labels.NumberFormat = absoluteFormat;
					Helpers.Helpers.ReleaseComObject(labels);
				}
			} finally {
				SeriesFormatting.ReleaseAll(chartSeries);
			}
		}

		/// <summary>
		/// Adds the part VI&lt;id&gt;_&lt;seriesName&gt; (e.g. "Series3") to the stacks; the
		/// series is named by that suffix, which the data editor deletes it by.
		/// </summary>
		public void AddSeries(string seriesName) {
			var type = visualization.IsVerticalChart() ? XlChartType.xlBarStacked : XlChartType.xlColumnStacked;
			var series = SeriesFormatting.AddSeries(visualization.chart, seriesName, type,
				"=" + visualization.chartPrefix + seriesName, "=" + visualization.chartPrefix + "CategoriesColumn");
			Helpers.Helpers.ReleaseComObject(series);
		}
	}
}
