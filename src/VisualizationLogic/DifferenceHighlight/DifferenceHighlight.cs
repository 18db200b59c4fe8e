using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using RalteTra.Constants.ChartConstant;
using RalteTra.Helpers;

namespace RalteTra.VisualizationLogic.DifferenceHighlight {
	/// <summary>
	/// One "A vs B" comparison of a horizontal chart (index 1 or 2): the two points it compares,
	/// the labels it shows, its KPI meaning and its slot in the chart's list. It is saved in the
	/// workbook's custom property "VI&lt;id&gt;_Difference&lt;index&gt;" and read back from it.
	/// </summary>
	public class DifferenceHighlight {
		private readonly Chart chart;
		public int index;
		public DifferenceComboEntry from;
		public DifferenceComboEntry to;

		private int position;
		public int Position {
			get { return position; }
			set {
				position = value;
				SaveProperties();
			}
		}

		private ShowDifferenceLabel showLabel;
		/// <summary>
		/// Setting it saves the highlight and shows or hides the chart's labels at once.
		/// </summary>
		public ShowDifferenceLabel ShowLabel {
			get { return showLabel; }
			set {
				showLabel = value;
				SaveProperties();
				if (chart.hasDifferenceHighlight && chart.differenceHighlightConstructor != null) {
					chart.UpdateDifferenceLabels(index);
				}
			}
		}

		private KpiMeaning kpiMeaning;
		public KpiMeaning KpiMeaning {
			get { return kpiMeaning; }
			set {
				kpiMeaning = value;
				SaveProperties();
			}
		}

		/// <summary>
		/// A new highlight compares the category before the last with the last one, shows the
		/// relative label and takes the chart's KPI meaning; a saved one is read from its properties.
		/// </summary>
		public DifferenceHighlight(Chart chart, bool fromSaved, int number, int? position, Dictionary<string, string> properties = null) {
			this.chart = chart;
			index = number;
			if (fromSaved && properties != null) {
				this.position = ParseInt(properties, "Position", position ?? 0);
				showLabel = ParseEnum(properties, "ShowLabel", ShowDifferenceLabel.Relative);
				kpiMeaning = ParseEnum(properties, "KpiMeaning", chart.KpiMeaning);
				from = ParsePoint(properties, 1);
				to = ParsePoint(properties, 2);
				return;
			}
			this.position = position ?? chart.differenceHighlights.Count;
			showLabel = ShowDifferenceLabel.Relative;
			kpiMeaning = chart.KpiMeaning;
			from = new DifferenceComboEntry(null, DifferenceType.Relative, null, 1);
			to = new DifferenceComboEntry(null, DifferenceType.Relative, null, 0);
			if (chart.SupportsDifferenceHighlightOnScenarios()) {
				var first = chart.data.GetSeriesColumns(chart).First();
				from.dataColumn = to.dataColumn = first.dataColumn;
				from.differenceScenario = to.differenceScenario = first.column.scenario;
			}
			SaveProperties();
		}

		/// <summary>
		/// A highlight needs two categories to compare.
		/// </summary>
		public bool IsValid() {
			var categories = WorksheetHelpers.GetValuesFromNamedRange(chart.name, "CategoriesColumn") as Array;
			return categories != null && categories.Length > 1;
		}

		/// <summary>
		/// The difference is read from the earlier to the later category: when the From point lies
		/// right of the To point, the labels give From - To and the arrow colours swap.
		/// </summary>
		public bool ShouldInvertDifferenceCalculation() {
			var x = WorksheetHelpers.GetValuesFromNamedRange(chart.name, $"Difference{index}X") as Array;
			if (x == null || x.Length < 2) {
				return false;
			}
			var values = x.Cast<object>().ToArray();
			return Convert.ToDouble(values.First(), CultureInfo.InvariantCulture) > Convert.ToDouble(values.Last(), CultureInfo.InvariantCulture);
		}

		public void ClearData() {
			CustomPropertiesHelpers.DeleteCustomProperty(PropertyKey);
		}

		public List<DifferenceComboEntry> GetFromCategoriesComboList() {
			return GetCategoriesComboList();
		}

		public List<DifferenceComboEntry> GetToCategoriesComboList() {
			return GetCategoriesComboList();
		}

		/// <summary>
		/// The position of the From point in the combo's entries (null entries are headers), or -1.
		/// </summary>
		public int GetFromIndex(List<DifferenceComboEntry> entries) {
			return entries.FindIndex(entry => entry != null && entry.IsSamePoint(from));
		}

		public int GetToIndex(List<DifferenceComboEntry> entries) {
			return entries.FindIndex(entry => entry != null && entry.IsSamePoint(to));
		}

		/// <summary>
		/// Moves the From or To point to the chosen entry; the point keeps its series.
		/// </summary>
		public void HandleCategoryComboChange(DifferenceComboEntry selectedEntry, List<DifferenceComboEntry> entries, bool isFrom, int number) {
			var point = new DifferenceComboEntry(selectedEntry.value, selectedEntry.differenceType, selectedEntry.category, selectedEntry.index);
			var current = isFrom ? from : to;
			point.dataColumn = current.dataColumn;
			point.differenceScenario = current.differenceScenario;
			if (isFrom) {
				from = point;
			} else {
				to = point;
			}
			SaveProperties();
		}

		/// <summary>
		/// Reads the scenario chosen in the From or To scenario combo (its item's Tag) and points
		/// the From or To point at that scenario's data column.
		/// </summary>
		public void HandleDifferenceScenarioChange(bool isFrom, System.Windows.Forms.ComboBox fromCombobox, System.Windows.Forms.ComboBox toCombobox) {
			var tag = ((isFrom ? fromCombobox : toCombobox).SelectedItem as dynamic)?.Tag;
			if (!(tag is Scenario)) {
				return;
			}
			var scenario = (Scenario) tag;
			var dataColumn = chart.data.GetSeriesColumns(chart).Where(c => c.column.scenario == scenario).Select(c => (DataColumn?) c.dataColumn).FirstOrDefault();
			if (dataColumn == null) {
				return;
			}
			var point = isFrom ? from : to;
			point.differenceScenario = scenario;
			point.dataColumn = dataColumn;
			SaveProperties();
		}

		/// <summary>
		/// Takes the From and To scenarios of the highlight in the same slot of another chart of
		/// the report; the charts of a report share their layout, so the data columns carry over.
		/// </summary>
		public void TakeScenarios(DifferenceHighlight highlight) {
			from.differenceScenario = highlight.from.differenceScenario;
			from.dataColumn = highlight.from.dataColumn;
			to.differenceScenario = highlight.to.differenceScenario;
			to.dataColumn = highlight.to.dataColumn;
			SaveProperties();
		}

		/// <summary>
		/// One entry per category (a repeated category gets its occurrence in brackets, e.g.
		/// "Jan (2)"), then the relative entries: the last category and the one before. Numbers
		/// and dates are matched by their invariant text, as the worksheet functions do.
		/// </summary>
		private List<DifferenceComboEntry> GetCategoriesComboList() {
			var entries = new List<DifferenceComboEntry>();
			var categories = WorksheetHelpers.GetValuesFromNamedRange(chart.name, "CategoriesColumn") as Array;
			if (categories == null) {
				return entries;
			}
			var occurrences = new Dictionary<string, int>();
			foreach (var value in categories) {
				var number = value is DateTime ? ((DateTime) value).ToOADate() : value as double?;
				var category = UDFs.CategoryText(value) ?? string.Empty;
				var text = number != null && chart.data.dateCategories ? DateTime.FromOADate(number.Value).ToShortDateString() : number?.ToString() ?? category;
				var key = category.Trim().ToUpper();
				int occurrence;
				occurrences.TryGetValue(key, out occurrence);
				occurrences[key] = ++occurrence;
				entries.Add(new DifferenceComboEntry(occurrence > 1 ? $"{text} ({occurrence})" : text, DifferenceType.Category, category, occurrence));
			}
			entries.Add(new DifferenceComboEntry(Localizations.Forms.LastCategory, DifferenceType.Relative, null, 0));
			entries.Add(new DifferenceComboEntry(Localizations.Forms.PreviousCategory, DifferenceType.Relative, null, 1));
			return entries;
		}

		private string PropertyKey => chart.name + "Difference" + index;

		private void SaveProperties() {
			CustomPropertiesHelpers.AddCustomProperty(PropertyKey, ToString());
		}

		/// <summary>
		/// "Key:Value" pairs separated by spaces; texts are escaped so they hold no space.
		/// </summary>
		public override string ToString() {
			var sb = new StringBuilder();
			sb.Append("Position:" + position);
			sb.Append(" ShowLabel:" + showLabel);
			sb.Append(" KpiMeaning:" + kpiMeaning);
			AppendPoint(sb, from, 1);
			AppendPoint(sb, to, 2);
			return sb.ToString();
		}

		internal static void AppendPoint(StringBuilder sb, DifferenceComboEntry point, int number) {
			sb.Append($" Type{number}:" + point.differenceType);
			sb.Append($" Category{number}:" + Uri.EscapeDataString(point.category ?? string.Empty));
			sb.Append($" Index{number}:" + point.index);
			sb.Append($" Scenario{number}:" + point.differenceScenario);
			sb.Append($" DataColumn{number}:" + point.dataColumn);
		}

		internal static DifferenceComboEntry ParsePoint(Dictionary<string, string> properties, int number) {
			string category;
			properties.TryGetValue("Category" + number, out category);
			var point = new DifferenceComboEntry(null, ParseEnum(properties, "Type" + number, DifferenceType.Relative),
				Uri.UnescapeDataString(category ?? string.Empty), ParseInt(properties, "Index" + number, 0));
			point.differenceScenario = ParseEnum(properties, "Scenario" + number, default(Scenario));
			string value;
			DataColumn dataColumn;
			if (properties.TryGetValue("DataColumn" + number, out value) && Enum.TryParse(value, out dataColumn)) {
				point.dataColumn = dataColumn;
			}
			return point;
		}

		private static int ParseInt(Dictionary<string, string> properties, string key, int defaultValue) {
			string value;
			int result;
			return properties.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
		}

		private static T ParseEnum<T>(Dictionary<string, string> properties, string key, T defaultValue) where T : struct {
			string value;
			T result;
			return properties.TryGetValue(key, out value) && Enum.TryParse(value, out result) ? result : defaultValue;
		}
	}
}
