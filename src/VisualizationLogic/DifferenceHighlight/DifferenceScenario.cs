using RalteTra.Constants.ChartConstant;

namespace RalteTra.VisualizationLogic.DifferenceHighlight {
	/// <summary>
	/// A series a difference highlight point can be read from (e.g. the actual or the previous
	/// year), as offered in the scenario combos of the difference highlight form.
	/// </summary>
	public class DifferenceScenario {
		public readonly Scenario scenario;

		/// <summary>
		/// The form lists one entry per data column of the chart; the scenario of the column is
		/// what identifies it (a chart has each scenario in one column at most).
		/// </summary>
		public DifferenceScenario(DataColumn dataColumn, Scenario scenario, Chart chart) {
			this.scenario = scenario;
		}
	}
}
