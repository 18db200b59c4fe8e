namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The scenario a data series shows: previous year, actual, forecast or target. It is read
	/// from the series' header (through the style's scenario aliases) and picks the series'
	/// look from the style's scenario settings.
	/// </summary>
	public enum Scenario {
		PreviousYear,
		Actual,
		Forecast,
		Target
	}
}
