using RalteTra.Constants.ChartConstant;

namespace RalteTra.VisualizationLogic.DifferenceHighlight {
	/// <summary>
	/// One point a difference highlight can start or end at, as listed in the From/To combos of the
	/// difference highlight form; the highlight's own from and to points are entries too.
	/// </summary>
	public class DifferenceComboEntry {
		/// <summary>
		/// The text shown in the combo.
		/// </summary>
		public string value;
		public DifferenceType differenceType;
		/// <summary>
		/// The category text to match (Category entries).
		/// </summary>
		public string category;
		/// <summary>
		/// Category entries: the 1-based occurrence of a category that repeats. Relative entries:
		/// the number of categories back from the last one (0 = the last).
		/// </summary>
		public int index;
		/// <summary>
		/// The series the point is read from, for charts that let the user pick it; null otherwise.
		/// </summary>
		public DataColumn? dataColumn;
		public Scenario differenceScenario;

		public DifferenceComboEntry(string value, DifferenceType differenceType, string category, int index) {
			this.value = value;
			this.differenceType = differenceType;
			this.category = category;
			this.index = index;
		}

		/// <summary>
		/// True when both entries name the same point of the categories.
		/// </summary>
		public bool IsSamePoint(DifferenceComboEntry other) {
			return other != null && other.differenceType == differenceType && other.index == index &&
				(differenceType == DifferenceType.Relative || other.category == category);
		}
	}
}
