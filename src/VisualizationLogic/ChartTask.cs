namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The analysis a chart shows. Stored by name in the chart's custom properties.
	/// </summary>
	public enum ChartTask {
		Structure,
		Variance,
		VarianceACT,
		VarianceArea,
		PlusMinus,
		PlusMinusDot,
		Contribution,
		PartToWhole,
		Butterfly,
		Portfolio
	}
}
