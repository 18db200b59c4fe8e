namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// Whether an increase is good, bad or neutral. The settings windows use the value as the combo index, so the order is fixed.
	/// </summary>
	public enum KpiMeaning {
		PositiveIsGood,
		NegativeIsGood,
		Neutral
	}
}
