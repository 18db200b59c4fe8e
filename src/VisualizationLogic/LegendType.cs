namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// Where a chart shows its series names. Stored by name.
	/// </summary>
	public enum LegendType {
		None,
		LastPoint,
		FirstPoint
	}
}
