namespace RalteTra.VisualizationLogic.DifferenceHighlight {
	/// <summary>
	/// How a point of a difference highlight is chosen: by its category, or relative to the last
	/// category (the last one, the one before), so it follows the data when categories are added.
	/// </summary>
	public enum DifferenceType {
		Category,
		Relative
	}
}
