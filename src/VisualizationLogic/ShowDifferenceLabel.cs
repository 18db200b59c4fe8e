namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// Which labels a difference highlight shows.
	/// </summary>
	public enum ShowDifferenceLabel {
		None,
		Absolute,
		Relative,
		Both
	}
}
