namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// Whether the category axis runs across (Horizontal) or down (Vertical). Stored by name.
	/// </summary>
	public enum ChartOrientation {
		Horizontal,
		Vertical
	}
}
