namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The shape of a chart's main series. Row and Bar are different shapes. Stored by name.
	/// </summary>
	public enum ChartShape {
		Column,
		Bar,
		Row,
		Dot,
		Line,
		Area,
		Bubble
	}
}
