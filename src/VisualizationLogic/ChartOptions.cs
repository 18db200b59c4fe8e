namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The variant of a chart task chosen when it was inserted. Stored by name.
	/// </summary>
	public enum ChartOptions {
		None,
		Single,
		Multiple,
		MultiplesWithArrows,
		ContributionDeviation,
		ContributionBridge,
		PlusMinus,
		ShowBlanks,
		DontShowBlanks,
		Actual
	}
}
