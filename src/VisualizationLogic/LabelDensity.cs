namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// Which data labels of a series are shown. The settings windows use the value as the combo index, so the order is fixed.
	/// </summary>
	public enum LabelDensity {
		Full,
		None,
		MinMax,
		FirstLast,
		FirstLastAndMinMax,
		Last
	}
}
