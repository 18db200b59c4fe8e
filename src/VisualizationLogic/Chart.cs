/*
 * Defines the abstract base for one Excel chart visualization: it holds the chart's settings,
 * saves them to a workbook custom property after each change, and keeps the worksheet defined
 * names (prefixed "VI<id>_") that the chart's series and labels read through formulas. One
 * constructor creates a new visualization, registering default names and saving once; the other
 * rebuilds one from stored properties, parsing them, loading data through the subclass and binding
 * the title. A subclass plots between InitializeChart and FinalizeChart and supplies the abstract
 * parsing, plotting, legend and styling steps. Excel chart events (mouse move, mouse down, resize,
 * deactivate) drive the settings-buttons window, the single-highlight icon and tutorial steps,
 * with AddinModule.CurrentInstance.triggerChartEvents suppressing re-entry while the chart is
 * being changed. Difference highlights are kept in an ordered list whose first two positions the
 * offset, spacing and delete logic treat differently.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using RalteTra.Constants;
using RalteTra.Constants.ChartConstant;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.DataParsing.VisualizationData.ProgramDataHandlers;
using RalteTra.ExcelHandlers;
using RalteTra.Forms;
using RalteTra.Forms.ReportSettings;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.Helpers.Sorters;
using RalteTra.Localizations;
using RalteTra.Logging;
using RalteTra.Migration;
using RalteTra.Reporting;
using RalteTra.Standards;
using Pattern = RalteTra.Standards.Scenario.Pattern;
using RalteTra.VisualizationLogic.DifferenceHighlight;
using RalteTra.VisualizationLogic.Insertion;
using RalteTra.VisualizationLogic.SeriesConstructors;
using Color = System.Drawing.Color;
using Style = RalteTra.Standards.Style;
using WorksheetHelpers = RalteTra.Helpers.WorksheetHelpers;

namespace RalteTra.VisualizationLogic {
	public abstract partial class Chart {
		/// <summary>
		/// Gates every persisting setter: while false, the setters only store the field, so the
		/// constructors can assign many properties without restyling the chart or rewriting the
		/// custom property each time. Both constructors set it to true once they are done.
		/// </summary>
		protected bool saveProperties;
		public ChartSettingsButtons chartSettingsButtons;
		/// <summary>
		/// Ordered list of difference highlights. Each entry has an index (its number, 1 or 2 in
		/// the names it creates) that differs from its position in this list;
		/// IsFirstDifferenceHighlight and IsSecondDifferenceHighlight compare the index of the
		/// entries at positions 0 and 1.
		/// </summary>
		public List<DifferenceHighlight.DifferenceHighlight> differenceHighlights;
		public DifferenceHighlightConstructor differenceHighlightConstructor;
		/// <summary>
		/// Created on first need in ChartOnMouseMove; HideSettingsForms closes it and sets it back
		/// to null.
		/// </summary>
		private HighlightMenu singleHighlightIcon;
		/// <summary>
		/// Category tick-label font size remembered by HideAxisTickLabels; -1 means nothing was
		/// saved, and ShowAxisTickLabels then falls back to 10.
		/// </summary>
		private double categoriesFontSize;
		/// <summary>
		/// Last chart-object position seen by HasPositionChanged; SetPosition records it, and
		/// ResetPosition sets -1 so the next check reports a change.
		/// </summary>
		private double left;
		private double top;
		/// <summary>
		/// Set only by the creating constructor; GetNumberOfRows reads it, so charts loaded from
		/// properties hold null here.
		/// </summary>
		private readonly Range fullSelection;
		/// <summary>
		/// Width and height last seen by HasSizeChanged; both start at 0, so the first check after
		/// construction reports a change.
		/// </summary>
		private double width;
		private double height;
		/// <summary>
		/// Set when ShowSettingsIcons groups the charts of a scale group, and cleared again in
		/// ChartEventsDeactivate.
		/// </summary>
		private bool groupped;
		/// <summary>
		/// Time of the last handled mouse move; ChartOnMouseMove ignores moves that arrive less
		/// than 100 ms after it.
		/// </summary>
		private DateTime lastMouseMoveTrigger;

		/// <summary>
		/// The abstract members below are the per-chart-kind steps a subclass supplies; the base
		/// class calls them from construction, formatting, legend and difference-highlight code.
		/// </summary>
		public abstract bool ParseData();
		protected abstract void LoadChartData(Dictionary<string, string> dataProperties);
		public abstract void Plot();
		public abstract void SetAxisAndCategories();
		public abstract void ShowFirstPointLegend();
		public abstract void HideFirstPointLegend();
		public abstract void ShowLastPointLegend();
		public abstract void HideLastPointLegend();
		public abstract void AddHighlight(string category);
		public abstract void DeleteHighlight();
		public abstract IDictionary<string, string> GetLocalizedColumns();
		public abstract double GetSortValue(string column, Sorter sorter);
		public abstract bool ShouldUseLabelOffset();
		protected abstract void SetChartFormat();
		protected abstract void ApplyChartStyle();
		public abstract void ApplyStyleToAxis();
		protected abstract void ChangeLabelDensity();
		public abstract void AddMissingNamesForSharePoint(Worksheet worksheet);
		public abstract void SetDifferenceHighlightValues(int number);
		public abstract double GetDifferenceConnectorColumnWidth();
		public abstract string GetValuesColumn();
		public abstract void AddScatterAxis();
		public abstract bool SupportsDifferenceHighlightOnScenarios();
		/// <summary>
		/// Read-only after construction: taken from the workbook's visualization counter for new
		/// charts, or passed in when loading. It forms the name prefix, so id 3 gives "VI3_".
		/// </summary>
		public int id {
			get;
		}

		/// <summary>
		/// Defined-name keys built on the prefix; with id 3, ChartMax is "VI3_Max" and Segment2 is
		/// "VI3_Segment2".
		/// </summary>
		protected string ChartMax => name + "Max";
		protected string ChartMin => name + "Min";
		protected string BaseColumn => name + "BaseColumn";
		protected string ComparisonColumn1 => name + "ComparisonColumn1";
		protected string ComparisonColumn2 => name + "ComparisonColumn2";
		protected string ComparisonColumn3 => name + "ComparisonColumn3";
		protected string CategoriesColumn => name + "CategoriesColumn";
		protected string CategoriesClass1 => name + "CategoriesClass1";
		protected string CategoriesClass2 => name + "CategoriesClass2";
		protected string Segment1 => name + "Segment1";
		protected string Segment2 => name + "Segment2";
		protected string Segment3 => name + "Segment3";

		private Style style;
		/// <summary>
		/// Assigning a style while saving is on first reapplies every style-dependent format to the
		/// live chart, then saves; during construction only the field changes.
		/// </summary>
		public Style Style {
			get { return style; }
			set {
				style = value;
				if (saveProperties) {
					ApplyStyle();
					SaveCustomProperties();
				}
			}
		}

		protected bool absolute;
		/// <summary>
		/// The setter is protected, so outside code reads the flag but cannot change it. While
		/// saving is on, each change is written straight back to the custom property.
		/// </summary>
		public bool Absolute {
			get { return absolute; }
			protected set {
				absolute = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		/// <summary>
		/// Index (not position) of the difference highlight the user last worked with; starts at 1
		/// and is reset to the first remaining index after a delete.
		/// </summary>
		public int lastSelectedHighlight;
		public bool hasHighlight;
		/// <summary>
		/// The public field hasHighlight can be written directly, but only this property's setter
		/// persists the change.
		/// </summary>
		protected bool HasHighlight {
			get { return hasHighlight; }
			set {
				hasHighlight = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		public bool hasDifferenceHighlight;
		protected bool HasDifferenceHighlight {
			get { return hasDifferenceHighlight; }
			set {
				hasDifferenceHighlight = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		public VisualizationData data;

		protected bool shouldOffsetDifferenceHighlight;
		/// <summary>
		/// When true, the second difference highlight in the list is drawn offset;
		/// SetDifferenceHighlightLabel and SetDifferenceHighlightLabelValues pass this as a flag
		/// only for that second entry.
		/// </summary>
		public bool ShouldOffsetDifferenceHighlight {
			get { return shouldOffsetDifferenceHighlight; }
			set {
				shouldOffsetDifferenceHighlight = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		private ChartOrientation chartOrientation;
		public ChartOrientation ChartOrientation {
			get { return chartOrientation; }
			private set {
				chartOrientation = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		protected ChartShape chartShape;
		public ChartShape ChartShape {
			get { return chartShape; }
			private set {
				chartShape = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		protected ChartOptions chartOptions;
		public ChartOptions ChartOptions {
			get { return chartOptions; }
			private set {
				chartOptions = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		private ChartTask chartTask;
		public ChartTask ChartTask {
			get { return chartTask; }
			private set {
				chartTask = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		protected LabelDensity labelDensityBaseSeries;
		/// <summary>
		/// Changing either label density while saving reapplies density through the subclass,
		/// recomputes the LabelOffset names and then persists, in that order.
		/// </summary>
		public LabelDensity LabelDensityBaseSeries {
			get { return labelDensityBaseSeries; }
			set {
				labelDensityBaseSeries = value;
				if (saveProperties) {
					ChangeLabelDensity();
					SetLabelOffsetCalculation();
					SaveCustomProperties();
				}
			}
		}

		private LabelDensity labelDensityComparisonSeries;
		public LabelDensity LabelDensityComparisonSeries {
			get { return labelDensityComparisonSeries; }
			set {
				labelDensityComparisonSeries = value;
				if (saveProperties) {
					ChangeLabelDensity();
					SetLabelOffsetCalculation();
					SaveCustomProperties();
				}
			}
		}

		public KpiMeaning kpiMeaning;
		public KpiMeaning KpiMeaning {
			get { return kpiMeaning; }
			set {
				kpiMeaning = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		/// <summary>
		/// The chart's events are unhooked before the COM reference is released, and the
		/// difference-highlight constructor is released only when a chart exists. The settings
		/// windows are hidden and the data objects released whether or not a chart is present.
		/// </summary>
		internal virtual void ReleaseObjects() {
			if (chart != null) {
				UnhookEvents();
				Helpers.Helpers.ReleaseComObject(chart);
				if (differenceHighlightConstructor != null) {
					differenceHighlightConstructor.ReleaseObjects();
				}
			}
			if (chartSettingsButtons != null) {
				chartSettingsButtons.HideAllWindows();
			}
			if (data != null) {
				data.ReleaseObjects();
			}
		}

		private LegendType legendType;
		public LegendType LegendType {
			get { return legendType; }
			set {
				legendType = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		private int reportId;
		/// <summary>
		/// -1 marks a standalone chart; any other value is the id of the report whose
		/// "RE&lt;id&gt;_" names GetPrefix uses for the visible min and max.
		/// </summary>
		public int ReportId {
			get { return reportId; }
			protected set {
				reportId = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		private bool isLegendVisible;
		protected bool IsLegendVisible {
			// Only this class can read the flag, while subclasses can set it; when the key is
			// absent, ParseProperties treats the legend as visible.
			private get { return isLegendVisible; }
			set {
				isLegendVisible = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		public bool IsStandaloneChart => ReportId == -1;

		public bool IsInReport => ReportId != -1;

		public Microsoft.Office.Interop.Excel.Chart chart;

		private bool IsChartNull => chart == null;

		public bool IsChartNotNull => chart != null;
		/// <summary>
		/// Sheet-qualified form of the name prefix used inside formulas; on a sheet named Sales
		/// with id 3 it is "'Sales'!VI3_". The value depends on whichever sheet is active when it
		/// is read.
		/// </summary>
		public string chartPrefix => "'" + WorksheetHelpers.GetActiveWorksheetName() + "'!VI" + id + '_';

		public bool HasLastPointLegend => LegendType == LegendType.LastPoint;

		public bool HasFirstPointLegend => LegendType == LegendType.FirstPoint;

		public bool HasNoLegend => LegendType == LegendType.None;

		private string absoluteFormat;
		public string AbsoluteFormat {
			get { return absoluteFormat; }
			set {
				absoluteFormat = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		private string relativeFormat;
		public string RelativeFormat {
			get { return relativeFormat; }
			set {
				relativeFormat = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		private string version;
		public string Version {
			get { return version; }
			set {
				version = value;
				if (saveProperties)
					SaveCustomProperties();
			}
		}

		public bool HasCategories => data.HasCategories;
		/// <summary>
		/// Text of the highlighted categories; ChartOnMouseMove offers to add a new one only while
		/// fewer than 8 are present.
		/// </summary>
		public HashSet<string> highlights = new HashSet<string>();

		public readonly string name;

		/// <summary>
		/// Creates a new visualization: takes the next id from the workbook counter and increments
		/// it, so two charts never share a prefix while the counter is kept. Setters run with
		/// saving off, the data-dependent default formats are computed after data is assigned, and
		/// default names are registered (label offsets 0, highlights as the array constant {"-1"},
		/// InputData over the selection). A single SaveCustomProperties call at the end writes the
		/// complete state.
		/// </summary>
		protected Chart(ChartTask chartTask, ChartShape chartShape, ChartOrientation chartOrientation, ChartOptions chartOptions,
			bool absolute, VisualizationData data, Style style, Range fullSelection) {
			id = CustomPropertiesHelpers.GetVizualizationsCount();
			CustomPropertiesHelpers.IncreaseVisualizationsCount();
			saveProperties = false;
			ChartOrientation = chartOrientation;
			ChartShape = chartShape;
			ChartTask = chartTask;
			ChartOptions = chartOptions;
			LabelDensityBaseSeries = LabelDensity.Full;
			LabelDensityComparisonSeries = LabelDensity.Full;
			Version = Helpers.Helpers.GetVersion();
			KpiMeaning = KpiMeaning.PositiveIsGood;
			this.style = style;
			this.data = data;
			this.absolute = absolute;
			this.fullSelection = fullSelection;
			differenceHighlights = new List<DifferenceHighlight.DifferenceHighlight>();
			name = "VI" + id + "_";
			ReportId = -1;
			absoluteFormat = GetDefaultAbsoluteFormat();
			relativeFormat = GetDefaultRelativeFormat();
			WorksheetHelpers.AddNameToActiveWorksheet(name + "LabelOffsetMax", "0", true);
			WorksheetHelpers.AddNameToActiveWorksheet(name + "LabelOffsetMin", "0", true);
			WorksheetHelpers.AddNameToActiveWorksheet(name + "Highlights", "{\"-1\"}", true);
			WorksheetHelpers.AddRangeNameToActiveWorksheet(name + "InputData", fullSelection);
			categoriesFontSize = -1;
			lastSelectedHighlight = 1;
			saveProperties = true;
			SaveCustomProperties();
		}

		/// <summary>
		/// Percent data gets a percent format, so 0.125 is shown as "13%"; other data gets a whole
		/// number with thousands separators, so 12345.6 is shown as "12,346".
		/// </summary>
		private string GetDefaultAbsoluteFormat() {
			return data.HasDataInPercents ? "#,##0%" : "#,##0";
		}

		private static string GetDefaultRelativeFormat() {
			return "0.0";
		}

		/// <summary>
		/// Rebuilds a chart from stored properties. The order matters: the list must exist before
		/// ParseProperties adds difference highlights, LoadChartData must run before the default
		/// formats and LoadTitle, both of which read data, and saving stays off until everything
		/// has been restored.
		/// </summary>
		protected Chart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties, Microsoft.Office.Interop.Excel.Chart chart, int id) {
			saveProperties = false;
			this.chart = chart;
			this.id = id;
			categoriesFontSize = -1;
			name = "VI" + id + "_";
			differenceHighlights = new List<DifferenceHighlight.DifferenceHighlight>();
			ParseProperties(properties);
			LoadChartData(dataProperties);
			absoluteFormat = absoluteFormat ?? GetDefaultAbsoluteFormat();
			relativeFormat = relativeFormat ?? GetDefaultRelativeFormat();
			LoadTitle();
			saveProperties = true;
			lastSelectedHighlight = 1;
			differenceHighlightConstructor = new DifferenceHighlightConstructor(name, chart, this);
		}

		/// <summary>
		/// Each key matches one written by ToString. A missing key leaves the current value or
		/// applies the default shown, while an unknown enum name makes Enum.Parse throw out of the
		/// constructor. Saving is off here, so no setter writes back.
		/// </summary>
		private void ParseProperties(Dictionary<string, string> properties) {
			string value;
			properties.TryGetValue("ChartOrientation", out value);
			if (value != null) {
				ChartOrientation = (ChartOrientation) Enum.Parse(typeof(ChartOrientation), value);
			}
			properties.TryGetValue("ChartShape", out value);
			if (value != null) {
				ChartShape = (ChartShape) Enum.Parse(typeof(ChartShape), value);
			}
			properties.TryGetValue("ChartTask", out value);
			if (value != null) {
				ChartTask = (ChartTask) Enum.Parse(typeof(ChartTask), value);
			}
			properties.TryGetValue("ChartOptions", out value);
			if (value != null) {
				ChartOptions = (ChartOptions) Enum.Parse(typeof(ChartOptions), value);
			}
			properties.TryGetValue("LegendType", out value);
			if (value != null) {
				LegendType = (LegendType) Enum.Parse(typeof(LegendType), value);
			}
			KpiMeaning = MigrationHelpers.MigrateKpiMeaning(properties);
			properties.TryGetValue("IsLegendVisible", out value);
			// A missing or empty value counts as visible; any value other than "True" hides the
			// legend.
			IsLegendVisible = value == "True" || string.IsNullOrEmpty(value);
			properties.TryGetValue("Absolute", out value);
			// A missing value gives false, so relative display is the default for loaded charts.
			Absolute = value == "True";
			properties.TryGetValue("HasHighlight", out value);
			if (value != null) {
				HasHighlight = value == "True";
				if (HasHighlight) {
					// The highlights are read back from the "Highlights" array name; each element
					// is turned into its text, and null elements stay null.
					var range = WorksheetHelpers.GetValuesFromNamedRange(chartPrefix + "Highlights",
															true) as Array;
					if (range != null) {
						highlights = new HashSet<string>(range.Cast<object>().Select(h => h?.ToString()));
					}
				}
			}
			properties.TryGetValue("HasDifferenceHighlight", out value);
			if (value == null) {
				HasDifferenceHighlight = false;
			} else {
				HasDifferenceHighlight = value == "True";
				// Loads stored difference highlights only when the list is still empty. The first
				// is added before or after the second according to its stored position, so the
				// list order matches the positions saved earlier; the second is read only when the
				// first exists.
				if (HasDifferenceHighlight && differenceHighlights.Count == 0) {
					properties.TryGetValue("ShouldOffsetDifferenceHighlight", out value);
					ShouldOffsetDifferenceHighlight = value == "True";
					var dict1 = CustomPropertiesHelpers.ParseDifferenceHighlightProperties(id, 1);
					if (dict1 != null) {
						var dh1 = new DifferenceHighlight.DifferenceHighlight(this, true, 1, null, dict1);
						if (dh1.Position == 0) {
							differenceHighlights.Add(dh1);
						}
						var dict2 = CustomPropertiesHelpers.ParseDifferenceHighlightProperties(id, 2);
						if (dict2 != null) {
							differenceHighlights.Add(new DifferenceHighlight.DifferenceHighlight(this, true, 2, null, dict2));
						}
						if (dh1.Position != 0) {
							differenceHighlights.Add(dh1);
						}
					}
				}
			}
			// int.Parse throws on text that is not a number; a missing key marks the chart as
			// standalone.
			properties.TryGetValue("ReportId", out value);
			if (value != null) {
				ReportId = int.Parse(value);
			} else {
				ReportId = -1;
			}
			// A RightLegendWidth entry forces the last-point legend, whatever LegendType set just
			// above.
			properties.TryGetValue("RightLegendWidth", out value);
			if(value != null) {
				LegendType = LegendType.LastPoint;
			}
			// The stored style name is URI-unescaped to match the escaping in ToString. When no
			// style has that name, the default style is used, and the notice is shown once per
			// name for the running add-in instance because of the MissingStyles set.
			style = null;
			properties.TryGetValue("Style", out value);
			if (value != null) {
				var styleName = Uri.UnescapeDataString(value);
				var styleWithSameName = StyleHelpers.GetStyleByName(styleName);
				if (styleWithSameName == null) {
					if (!AddinModule.CurrentInstance.MissingStyles.Contains(styleName)) {
						new MessageBox(string.Format(Notifications.StyleNotFound, styleName)).ShowDialog();
						AddinModule.CurrentInstance.MissingStyles.Add(styleName);
					}
					style = AddinModule.CurrentInstance.DefaultStyle;
				} else {
					style = styleWithSameName;
				}
			} else {
				style = AddinModule.CurrentInstance.DefaultStyle;
			}
			// TryGetValue writes null into the field when the key is missing; the constructor then
			// gives such older charts the default formats once their data is loaded.
			properties.TryGetValue("AbsoluteFormat", out absoluteFormat);
			properties.TryGetValue("RelativeFormat", out relativeFormat);
			properties.TryGetValue("LabelDensityBaseSeries", out value);
			if (value != null) {
				LabelDensityBaseSeries = (LabelDensity) Enum.Parse(typeof(LabelDensity), value);
			}
			properties.TryGetValue("Version", out value);
			// Charts saved without a version are treated as "1.1.0".
			Version = value ?? "1.1.0";
			properties.TryGetValue("LabelDensityComparisonSeries", out value);
			if (value != null) {
				LabelDensityComparisonSeries = (LabelDensity) Enum.Parse(typeof(LabelDensity), value);
			}
		}

		/// <summary>
		/// Binds data.title to this chart's "Title" range on the active sheet. Any failure is
		/// swallowed and leaves the title unbound, and the worksheet reference is released either
		/// way.
		/// </summary>
		private void LoadTitle() {
			Worksheet worksheet = null;
			try {
				if (data.HasTitle) {
					worksheet = WorksheetHelpers.GetActiveWorksheet();
					if (worksheet != null) {
						data.title = worksheet.Range[name + "Title"];
					}
				}
			}
			catch { /* ignored */ }
			finally {
				Helpers.Helpers.ReleaseComObject(worksheet);
			}
		}

		public virtual void UpdateWhenCopyingOrMoving() { }

		/// <summary>
		/// The row count is taken before leaving any pivot table, and ChartInserter receives it to
		/// size the new chart.
		/// </summary>
		protected void InitializeChart() {
			var rows = GetNumberOfRows();
			Helpers.Helpers.JumpOutsideOfPivotTableIfNeeded();
			chart = ChartInserter.AddChart(ChartShape, ChartTask, ChartOrientation, id, rows);
		}

		/// <summary>
		/// Counts data points along the category direction, minus the header and an in-column
		/// title. For example, categories in columns over 13 selected rows, with headers and a
		/// title inside the series column, give 13 - 1 - 1 = 11.
		/// </summary>
		protected int GetNumberOfRows() {
			var rows = data.Orientation == VisualizationDataOrganizer.CategoriesLocation.InColumns ? fullSelection.Rows.Count : fullSelection.Columns.Count;
			if (data.HasHeaders) rows--;
			if (data.HasTitle && !data.TitleOutsideSeriesColumn) rows--;
			return rows;
		}

		/// <summary>
		/// Runs after the subclass has plotted. Axes are set before the hidden min and max series,
		/// the title before formatting, and the style before events are hooked, so no chart event
		/// fires on a half-built chart.
		/// </summary>
		protected void FinalizeChart() {
			SetPlotArea();
			SetAxisAndCategories();
			AddMinAndMax();
			if (data.HasTitle) {
				AddTitle();
			}
			SetFormat();
			ApplyStyle();
			HookEvents();
			chart.PlotVisibleOnly = true;
			//this is just to trigger refreshing of legend
			chart.PlotVisibleOnly = false;
		}

		/// <summary>
		/// Stretches the plot area 4 points past every edge of the chart area (width and height +
		/// 8), which removes the inner margin.
		/// </summary>
		private void SetPlotArea() {
			var plotArea = chart.PlotArea;
			var chartArea = chart.ChartArea;
			var left = plotArea.Left;
			plotArea.Left = -4;
			plotArea.Top = -4;
			plotArea.Width = chartArea.Width + 8;
			plotArea.Height = chartArea.Height + 8;
			chart.PlotVisibleOnly = true; // Need to trigger this so that legend labels recalculate the right values (in case PlotVisibleOnly was FALSE, otherwise legend shows hidden values).
			chart.PlotVisibleOnly = false;
			Helpers.Helpers.ReleaseComObject(plotArea);
			Helpers.Helpers.ReleaseComObject(chartArea);
		}

		/// <summary>
		/// Adds hidden "Max" and "Min" series bound to the VisibleMax and VisibleMin names, so the
		/// axis range stretches to include the label offsets.
		/// </summary>
		protected virtual void AddMinAndMax() {
			AddHiddenSeries("Max");
			AddHiddenSeries("Min");
		}

		internal virtual void ChangeShouldOffsetDifferenceHighlight(bool shouldOffsetDifferenceHighlight) {
			ShouldOffsetDifferenceHighlight = shouldOffsetDifferenceHighlight;
			SetDifferenceHighlightOffset();
		}

		/// <summary>
		/// Only the entry at position 1 can be offset. Space is added or removed first, then its X
		/// values and label formulas are rebuilt to follow the new offset flag.
		/// </summary>
		private void SetDifferenceHighlightOffset() {
			if (differenceHighlights.Count < 2) {
				return;
			}
			var dh = differenceHighlights[1];
			if (shouldOffsetDifferenceHighlight) {
				AddSpaceForDifferenceHighlight();
			} else {
				RemoveSpaceFromDifferenceHighlight();
			}
			differenceHighlightConstructor.SetDifferenceXValues(dh.index, shouldOffsetDifferenceHighlight);
			SetDifferenceHighlightLabel(dh.index);
			SetDifferenceHighlightLabelValues(dh.index);
		}

		/// <summary>
		/// Compares indexes, not positions: true when the entry at position 0 has the given index.
		/// </summary>
		public bool IsFirstDifferenceHighlight(int index) {
			return differenceHighlights.Count > 0 && differenceHighlights[0].index == index;
		}

		public bool IsSecondDifferenceHighlight(int index) {
			return differenceHighlights.Count > 1 && differenceHighlights[1].index == index;
		}

		public bool IsSecondDifferenceHighlightSelected() {
			return IsSecondDifferenceHighlight(lastSelectedHighlight);
		}

		/// <summary>
		/// After the subclass format and the label offsets, the difference label formulas are
		/// rebuilt, because they embed the current formats and offset flag.
		/// </summary>
		public void SetFormat() {
			SetChartFormat();
			SetMinimumAndMaximumOffset();
			if (HasDifferenceHighlight) {
				foreach (var differenceHighlight in differenceHighlights) {
					SetDifferenceHighlightLabel(differenceHighlight.index);
				}
			}
		}

		/// <summary>
		/// All difference highlight series are formatted before any label font is applied, then the
		/// subclass styles the rest of the chart.
		/// </summary>
		public void ApplyStyle() {
			if (HasDifferenceHighlight) {
				foreach (var differenceHighlight in differenceHighlights) {
					FormatDifferenceHighlight(differenceHighlight.index);
				}
				foreach (var differenceHighlight in differenceHighlights) {
					ApplyFontToDifferenceHighlightLabels(differenceHighlight.index);
				}
			}
			ApplyChartStyle();
		}

		/// <summary>
		/// Targets the label series by name, "Difference{n}AbsoluteLabel" and
		/// "Difference{n}RelativeLabel", giving both a solid white background. Relative labels are
		/// also italic when the style asks for italic relative labels.
		/// </summary>
		private void ApplyFontToDifferenceHighlightLabels(int number) {
			var series = GetSeries();
			ChartHelpers.ApplyFontToDataLabels(series, $"Difference{number}AbsoluteLabel", style,
				Style.labelsFontSettings.IsItalic, Style.labelsFontSettings.IsBold);
			ChartHelpers.SetDataLabelsColor(series, $"Difference{number}AbsoluteLabel", Color.White, Pattern.SolidColor, Style.labelsFontSettings.Color);
			ChartHelpers.ApplyFontToDataLabels(series, $"Difference{number}RelativeLabel", style,
				style.labelsFontSettings.IsItalic || style.italicRelativeLabels, Style.labelsFontSettings.IsBold);
			ChartHelpers.SetDataLabelsColor(series, $"Difference{number}RelativeLabel", Color.White, Pattern.SolidColor, Style.labelsFontSettings.Color);
		}

		/// <summary>
		/// dataPointNumber is 1-based, so point 3 reads element 2; out-of-range values or an
		/// unreadable categories name return null. Date categories become their OLE Automation
		/// serial number in invariant culture, so they compare the same way whatever the locale.
		/// </summary>
		public string GetCategory(int dataPointNumber) {
			var range = WorksheetHelpers.GetValuesFromNamedRange(name, "CategoriesColumn") as Array;
			if (range == null || range.Length < dataPointNumber || dataPointNumber < 1) {
				return null;
			}
			var category = range.Cast<object>().ToArray()[dataPointNumber - 1];
			if (category is DateTime) {
				return ((DateTime)category).ToOADate().ToString(CultureInfo.InvariantCulture);
			}
			return UDFs.CategoryText(category);
		}

		/// <summary>
		/// Precedence: the bound title cell's value, then the chart's own caption, then the prefix
		/// without its trailing underscore, such as "VI3".
		/// </summary>
		public string GetTitle() {
			return data.HasTitle && data.title?.Value2 != null ? data.title.Value2.ToString() : chart.HasTitle ? chart.ChartTitle.Caption : name.Substring(0, name.Length - 1);
		}

		/// <summary>
		/// For user input, value must not be null. A sheet-qualified reference such as "Sheet1!B2"
		/// becomes "=B2". The name is first created with a placeholder of =1 and then pointed at
		/// the value, and the caption is linked to that name. The chart area grows by the title
		/// font size + 2 (16 points for size 14), and the plot is moved down by the same amount.
		/// </summary>
		public void AddTitle(bool fromUserInput = false, string value = null) {
			if (fromUserInput) {
				var worksheet = WorksheetHelpers.GetActiveWorksheet();
				if (value.Contains("!")) {
					value = "=" + value.Split('!')[1];
				}
				worksheet.Names.Add(name + "Title", "=1", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing)
					.RefersTo = value;
			} else {
				WorksheetHelpers.AddRangeNameToActiveWorksheet(name + "Title", data.title);
			}
			chart.SetElement(MsoChartElementType.msoElementChartTitleCenteredOverlay);
			var plot = chart.PlotArea;
			var area = chart.ChartArea;
			var previousChartPlotAreaHeight = plot.Height;
			chart.HasTitle = true;
			var title = chart.ChartTitle;
			title.Top = -4;
			title.Caption = "=" + chartPrefix + "Title";
			title.Left = -4;
			var titlesFormat = title.Format;
			var titlesTextFrame = titlesFormat.TextFrame2;
			var titlesTextRange = titlesTextFrame.TextRange;
			var titlesFont = titlesTextRange.Font;
			titlesFont.Bold = style.chartTitleFontSettings.IsBold ? MsoTriState.msoTrue : MsoTriState.msoFalse;
			titlesFont.Italic = style.chartTitleFontSettings.IsItalic ? MsoTriState.msoTrue : MsoTriState.msoFalse;
			titlesFont.Size = style.chartTitleFontSettings.Size;
			titlesFont.Name = style.chartTitleFontSettings.Font?.Name ?? "Calibri";
			titlesFont.Fill.ForeColor.RGB = style.chartTitleFontSettings.Color.ToArgb();
			title.HorizontalAlignment = Microsoft.Office.Core.XlHAlign.xlHAlignLeft;
			var titleHeight = style.chartTitleFontSettings.Size + 2;
			area.Height += titleHeight;
			plot.Height = previousChartPlotAreaHeight - 5;
			plot.Top = titleHeight;

			Helpers.Helpers.ReleaseComObject(plot);
			Helpers.Helpers.ReleaseComObject(area);
			Helpers.Helpers.ReleaseComObject(titlesFont);
			Helpers.Helpers.ReleaseComObject(titlesTextRange);
			Helpers.Helpers.ReleaseComObject(titlesTextFrame);
			Helpers.Helpers.ReleaseComObject(titlesFormat);
			Helpers.Helpers.ReleaseComObject(title);
		}

		/// <summary>
		/// Reverses AddTitle's layout using the current title font size, so the plot and area
		/// return to their old sizes only if that size is unchanged since the title was added.
		/// </summary>
		public void RemoveTitle() {
			chart.ChartTitle.Delete();
			chart.HasTitle = false;
			WorksheetHelpers.DeleteNameFromActiveWorksheet(name + "Title");
			var plot = chart.PlotArea;
			var area = chart.ChartArea;
			var previousChartPlotAreaHeight = plot.Height;
			var titleHeight = style.chartTitleFontSettings.Size + 2;
			plot.Top -= titleHeight;
			plot.Height = previousChartPlotAreaHeight + titleHeight;
			area.Height -= titleHeight;
			Helpers.Helpers.ReleaseComObject(plot);
			Helpers.Helpers.ReleaseComObject(area);
		}

		/// <summary>
		/// Rebuilds the plot area from the chart area's full height minus the title height, so the
		/// title keeps its room after a resize.
		/// </summary>
		private void UpdateChartTitleSize() {
			if (!chart.HasTitle) {
				return;
			}
			var previousChartPlotAreaHeight = chart.ChartArea.Height;
			var titleHeight = style.chartTitleFontSettings.Size + 2;
			chart.PlotArea.Top = -4;
			chart.PlotArea.Height = previousChartPlotAreaHeight;
			chart.PlotArea.Height -= titleHeight;
			chart.PlotArea.Top = titleHeight;
		}

		/// <summary>
		/// Does nothing for horizontal charts. The extra width is added only when the axis is
		/// currently hidden, so calling this twice does not widen the chart twice.
		/// </summary>
		public void ShowCategories(double categoryWidth = 0) {
			if (!IsVerticalChart()) {
				return;
			}
			var axis = GetCategoryAxis();
			var categoriesExtraWidth = AxisHidden(axis) ? categoryWidth : 0.0;
			chart.ChartArea.Width += categoriesExtraWidth;
			chart.PlotArea.Width += categoriesExtraWidth;
			ShowAxisTickLabels(axis);
			AdjustChartTitleWhenShowingCategories(axis);
			ApplyStyleToAxis();
		}

		/// <summary>
		/// Removes the width only when the axis is currently shown, matching ShowCategories.
		/// </summary>
		public void HideCategories(double categoryWidth = 0)
		{
			if (!IsVerticalChart()) {
				return;
			}
			Axis axis = GetCategoryAxis();
			var categoriesExtraWidth = AxisShown(axis) ? categoryWidth : 0.0;
			chart.ChartArea.Width -= categoriesExtraWidth;
			AdjustChartTitleWhenHidingCategories();
			HideAxisTickLabels(axis);
		}

		/// <summary>
		/// Font size 1 is the marker HideAxisTickLabels uses for hidden labels; a COM error while
		/// reading counts as not shown.
		/// </summary>
		private bool AxisShown(Axis axis) {
			try {
				return axis.TickLabelPosition != XlTickLabelPosition.xlTickLabelPositionNone &&
				       axis.TickLabels.Font.Size != 1; // Hack because isnt not specifired but set to 1
			} catch {
				return false;
			}
		}

		/// <summary>
		/// Mirror of AxisShown: a COM error counts as hidden.
		/// </summary>
		private bool AxisHidden(Axis axis) {
			try {
				return axis.TickLabelPosition == XlTickLabelPosition.xlTickLabelPositionNone ||
				       axis.TickLabels.Font.Size == 1; // Hack because isnt not specifired but set to 1
			} catch {
				return true;
			}
		}

		/// <summary>
		/// A title still at the left edge is moved to sit just inside the visible category labels.
		/// </summary>
		private void AdjustChartTitleWhenShowingCategories(Axis axis) {
			if (chart.HasTitle && chart.ChartTitle.Left <= 0) {
				chart.ChartTitle.Left = axis.Width - 5;
			}
		}

		private void AdjustChartTitleWhenHidingCategories() {
			if (chart.HasTitle && chart.ChartTitle.Left > 0) {
				chart.ChartTitle.Left = -4;
			}
		}

		/// <summary>
		/// Restores the font size saved at hide time, or 10 when none was saved, before moving the
		/// labels back to the low position.
		/// </summary>
		protected virtual void ShowAxisTickLabels(Axis axis) {
			if (axis.TickLabels.Font.Size == 1) {
				axis.TickLabels.Font.Size = categoriesFontSize >= 1 ? categoriesFontSize : 10;
			}
			axis.TickLabels.Font.Color = style.axisFontSettings?.Color.ToArgb() ?? Color.Black.ToArgb();
			axis.TickLabelPosition = AxisLabelPosition(); // Shows axis labels on the x axis
		}

		/// <summary>
		/// The current size is saved before it is set to 1, so a second hide does not overwrite the
		/// saved size with 1.
		/// </summary>
		protected virtual void HideAxisTickLabels(Axis axis) {
			if (axis.TickLabels.Font.Size != 1) {
				categoriesFontSize = axis.TickLabels.Font.Size;
			}
			axis.TickLabels.Font.Size = 1;
			// Should be hidden, but cannot hide
			axis.TickLabels.Font.ColorIndex = XlColorIndex.xlColorIndexNone;
			axis.TickLabelPosition = XlTickLabelPosition.xlTickLabelPositionNextToAxis;
		}

		protected virtual XlTickLabelPosition AxisLabelPosition() {
			return XlTickLabelPosition.xlTickLabelPositionLow;
		}


		/// <summary>
		/// ReportId is set first so that GetPrefix, ReportShowsGridlines and IsInReport in the
		/// calls below all see the report.
		/// </summary>
		public virtual void AddToGroup(int reportIdentifier, string reportPrefix) {
			ReportId = reportIdentifier;
			SetChartVisibleMinAndMax(true);
			SetLabelOffsetCalculation();
		}

		/// <summary>
		/// Min and max are switched back while ReportId still holds the report, so the gridline
		/// check can find it; ReportId is then cleared so SetLabelOffsetCalculation computes real
		/// offsets again, which it skips inside a report. Finally the categories and the chosen
		/// legend are restored.
		/// </summary>
		public virtual void RemoveFromGroup() {
			SetChartVisibleMinAndMax(false);
			ReportId = -1;
			SetLabelOffsetCalculation();
			if (data.HasCategories) {
				ShowCategories();
			}
			if (HasLastPointLegend) {
				AddLastPointLegend();
			} else if (HasFirstPointLegend) {
				AddFirstPointLegend();
			}
		}

		/// <summary>
		/// Set VisibleMax and VisibleMin names depending on whether the chart is in a report or not
		/// </summary>
		/// <param name="useReportPrefix"></param>
		private void SetChartVisibleMinAndMax(bool useReportPrefix) {
			// Structure charts get their range from a TimeAndStructureMinMax UDF name; other
			// charts, except VarianceACTHorizontalChart, rebind their Max and Min series. On
			// vertical charts whose report shows gridlines, major gridlines are shown inside the
			// report and hidden outside it.
			var prefix = GetPrefix(useReportPrefix);
			if (chartTask == ChartTask.Structure) {
				var args = new List<string> { prefix + "VisibleMax", prefix + "VisibleMin" };
				WorksheetHelpers.AddUdfNameOnActiveWorksheet(name + "MinMax", "TimeAndStructureMinMax", args, "");
			} else if (!(this is VarianceACTHorizontalChart)) {
				var series = GetSeries();
				Microsoft.Office.Interop.Excel.Series max;
				if (series.TryGetValue("Max", out max)) {
					SetVisibleSeries(max, prefix, "VisibleMax");
				}
				Helpers.Helpers.ReleaseComObject(max);
				Microsoft.Office.Interop.Excel.Series min;
				if (series.TryGetValue("Min", out min)) {
					SetVisibleSeries(min, prefix, "VisibleMin");
				}
				Helpers.Helpers.ReleaseComObject(min);
			}
			if (IsVerticalChart() && ReportShowsGridlines()) {
				if (useReportPrefix) {
					ChartHelpers.ShowMajorGridlines(chart);
				} else {
					ChartHelpers.HideMajorGridlines(chart);
				}
			}
		}

		/// <summary>
		/// In a report the prefix names the report; on sheet Sales with report 5 it is
		/// "'Sales'!RE5_".
		/// </summary>
		public string GetPrefix(bool useReportPrefix) {
			return useReportPrefix ?
				"'" + WorksheetHelpers.GetActiveWorksheetName() + "'!RE" + reportId + "_" : chartPrefix;
		}

		/// <summary>
		/// Column-based min and max just take the values. Vertical scatter puts the visible value
		/// on X and a constant Y of 1 for tasks drawn on a logarithmic axis (which cannot plot 0),
		/// else 0; horizontal charts take the values with X fixed at 1.
		/// </summary>
		private void SetVisibleSeries(Microsoft.Office.Interop.Excel.Series series, string prefix, string seriesValues) {
			if (ShouldntUseScatterChartForMinMax()) {
				series.Values = "=" + prefix + seriesValues;
			} else {
				if (chartOrientation == ChartOrientation.Vertical) {
					if (series != null && series.ChartType != XlChartType.xlXYScatterLinesNoMarkers) {
						series.ChartType = XlChartType.xlXYScatterLinesNoMarkers;
					}
					series.XValues = "=" + prefix + seriesValues;
					series.Values = ShouldUseLogarithmicAxis() ? "={1}" : "={0}";
				} else {
					series.Values = "=" + prefix + seriesValues;
					series.XValues = "={1}";
				}
			}
		}

		public double GetMax() {
			return WorksheetHelpers.GetValueFromNamedRange(name, "Max");
		}

		public double GetMin() {
			return WorksheetHelpers.GetValueFromNamedRange(name, "Min");
		}

		private bool ShouldUseLogarithmicAxis() {
			return chartTask == ChartTask.PlusMinusDot ||
				   chartTask == ChartTask.PartToWhole;
		}

		/// <summary>
		/// &amp;&amp; binds before ||, so Bar and Row are always vertical, and Dot only with
		/// vertical orientation.
		/// </summary>
		public bool IsVerticalChart() {
			return chartShape == ChartShape.Bar ||
					 chartShape == ChartShape.Row ||
					 chartShape == ChartShape.Dot && chartOrientation == ChartOrientation.Vertical;
		}

		public bool IsHorizontalChart() {
			return !IsVerticalChart();
		}

		public bool HasCategoriesAxisShown() {
			return AxisShown(GetCategoryAxis());
		}

		public virtual Axis GetCategoryAxis() {
			return chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
		}

		protected bool ReportShowsGridlines() {
			return ReportHelpers.GetReportFromId(reportId).ShowGridlinesOnVerticalCharts();
		}

		public void SetMinimumAndMaximumOffset() {
			SetLabelOffsetCalculation();
		}

		/// <summary>
		/// Needed to avoid cutting off the min and max label in a group and cut them off in a non-grouped chart and also to show the max value when the label is cut off.
		/// </summary>
		public void SetLabelOffsetCalculation() {
			if (ShouldUseLabelOffset() && !IsInReport) {
				var minFactor = GetMinLabelOffsetFactor();
				var maxFactor = GetMaxLabelOffsetFactor();
				var categoryAxis = (Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
				var chartSize = chartOrientation == ChartOrientation.Vertical ? chart.PlotArea.Width - categoryAxis.Width : chart.PlotArea.Height - categoryAxis.Height;
				// Quotes inside the format become '|' so the format can sit inside a quoted UDF
				// argument; #,##0"k" becomes "#,##0|k|".
				var format = (Absolute ? absoluteFormat : relativeFormat).Replace("\"", "|");
				format = "\"" + format + "\"";
				List<string> args = new List<string> { chartPrefix + "Min", chartPrefix + "Max", ((int)chartSize).ToString(CultureInfo.InvariantCulture), 10.ToString(CultureInfo.InvariantCulture), format,
								Convert.ToInt16(true).ToString(CultureInfo.InvariantCulture), Convert.ToInt16(IsVerticalChart()).ToString(CultureInfo.InvariantCulture),
								maxFactor.ToString(CultureInfo.InvariantCulture) };
				WorksheetHelpers.AddUdfNameOnActiveWorksheet(name + "LabelOffsetMax", "LabelOffset", args, "");

				args[5] = Convert.ToInt16(false).ToString(CultureInfo.InvariantCulture);
				args[7] = minFactor.ToString(CultureInfo.InvariantCulture);
				WorksheetHelpers.AddUdfNameOnActiveWorksheet(name + "LabelOffsetMin", "LabelOffset", args, "");

				if (chartTask != ChartTask.Structure) {
					SetVisibleMinOrMax("Max");
					SetVisibleMinOrMax("Min");
				}
			} else {
				WorksheetHelpers.AddNameToActiveWorksheet(name + "LabelOffsetMax", "0", true);
				WorksheetHelpers.AddNameToActiveWorksheet(name + "LabelOffsetMin", "0", true);
				if (chartTask != ChartTask.Structure) {
					WorksheetHelpers.AddNameToActiveWorksheet(name + "VisibleMax", "0", true);
					WorksheetHelpers.AddNameToActiveWorksheet(name + "VisibleMin", "0", true);
				}
			}
		}

		/// <summary>
		/// Subclasses override these factors; 0 is what the base class passes to the UDF.
		/// </summary>
		public virtual double GetMaxLabelOffsetFactor() { return 0; }
		public virtual double GetMinLabelOffsetFactor() { return 0; }

		/// <summary>
		/// VarianceACT vertical and Contribution charts get an invisible clustered-bar series. All
		/// others get a marker-less scatter series, with VarianceACTHorizontalChart bound to
		/// SeriesMax for both min and max. Overlap 100 on the first chart group puts the hidden
		/// bars on top of the real ones.
		/// </summary>
		protected void AddHiddenSeries(string minOrMax) {
			var series = AddSeries(minOrMax);
			if (ShouldntUseScatterChartForMinMax()) {
				series.ChartType = XlChartType.xlBarClustered;
				series.Values = "=" + chartPrefix + "Visible" + minOrMax;
				var fill = series.Fill;
				fill.Visible = MsoTriState.msoFalse;
				Helpers.Helpers.ReleaseComObject(fill);
			} else {
				series.ChartType = XlChartType.xlXYScatter;
				series.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
				if (chartOrientation == ChartOrientation.Vertical) {
					series.XValues = "=" + chartPrefix + "Visible" + minOrMax;
					series.Values = ShouldUseLogarithmicAxis() ? "={1}" : "={0}";
				} else {
					series.Values = (this is VarianceACTHorizontalChart) ? "=" + chartPrefix + "SeriesMax"
					: "=" + chartPrefix + "Visible" + minOrMax;
				}
			}
			var chartGroup = chart.ChartGroups(1);
			chartGroup.Overlap = 100;
			Helpers.Helpers.ReleaseComObject(chartGroup);
			Helpers.Helpers.ReleaseComObject(series);
		}

		/// <summary>
		/// The Visible name is defined before the series is added, so the series formula refers to
		/// a name that already exists. PlotOrder 1 is skipped for PartToWhole.
		/// </summary>
		private Microsoft.Office.Interop.Excel.Series AddSeries(string minOrMax) {
			SetVisibleMinOrMax(minOrMax);
			var series = ((dynamic)chart.SeriesCollection()).NewSeries();
			series.Name = minOrMax;
			series.AxisGroup = XlAxisGroup.xlPrimary;
			if (chartTask != ChartTask.PartToWhole) {
				series.PlotOrder = 1;
			}
			return series;
		}

		/// <summary>
		/// With id 3, "VI3_VisibleMax" refers to "VI3_Max+VI3_LabelOffsetMax", and the Min version
		/// subtracts its offset instead.
		/// </summary>
		protected void SetVisibleMinOrMax(string minOrMax) {
			var comparisonSign = minOrMax == "Min" ? "-" : "+";
			var labelOffsetToUse = name + minOrMax + comparisonSign + name + "LabelOffset" + minOrMax;
			WorksheetHelpers.AddNameToActiveWorksheet(name + "Visible" + minOrMax, labelOffsetToUse, true);
		}

		private bool ShouldntUseScatterChartForMinMax() {
			return (chartTask == ChartTask.VarianceACT && chartOrientation == ChartOrientation.Vertical)
							|| chartTask == ChartTask.Contribution;
		}

		/// <summary>
		/// Chart events are switched off during restyling so the changes do not re-enter the
		/// chart's own event handlers.
		/// </summary>
		public virtual void SetKpiMeaning(KpiMeaning kpiMeaning) {
			AddinModule.CurrentInstance.triggerChartEvents = false;
			KpiMeaning = kpiMeaning;
			ApplyChartStyle();
			AddinModule.CurrentInstance.triggerChartEvents = true;
		}

		/// <summary>
		/// Looks up by index; returns null when no entry has it.
		/// </summary>
		public DifferenceHighlight.DifferenceHighlight GetDifferenceHighlight(int index) {
			return differenceHighlights.Find(dh => dh.index == index);
		}

		/// <summary>
		/// Looks up by list position; returns null outside the list.
		/// </summary>
		public DifferenceHighlight.DifferenceHighlight GetDifferenceHighlightFromPosition(int position) {
			return (position < 0 || position >= differenceHighlights.Count) ? null : differenceHighlights[position];
		}

		public int GetDifferenceHighlightPositionFromIndex(int index) {
			for (var i = 0; i < differenceHighlights.Count; i++) {
				if (differenceHighlights[i].index == index) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Picks the number not used by the first entry: an empty list or a first entry with index
		/// 2 gives 1, and a first entry with index 1 gives 2.
		/// </summary>
		public int GetDifferenceNumber() {
			if (differenceHighlights.Count == 0) {
				return 1;
			}
			var firstDifference = differenceHighlights.First();
			return firstDifference.index == 1 ? 2 : 1;
		}

		/// <summary>
		/// A new highlight is appended, so its position is the current count.
		/// </summary>
		public int GetDifferencePosition() {
			return differenceHighlights.Count;
		}

		protected void RemoveDifferenceHighlight(int index) {
			differenceHighlights.Remove(GetDifferenceHighlight(index));
		}

		/// <summary>
		/// The meaning is stored even when the chart shows no difference highlight; the series are
		/// reformatted only when it does.
		/// </summary>
		public virtual void SetDifferenceHighlightKpiMeaning(KpiMeaning kpiMeaning, int number) {
			var dh = GetDifferenceHighlight(number);
			if (dh == null) {
				return;
			}
			dh.KpiMeaning = kpiMeaning;
			if (HasDifferenceHighlight) {
				FormatDifferenceHighlight(number);
				ApplyFontToDifferenceHighlightLabels(number);
			}
		}

		/// <summary>
		/// Called on any modification of chart properties and saves the changes to the excel custom properties
		/// </summary>
		public void SaveCustomProperties() {
			CustomPropertiesHelpers.AddCustomProperty(name.Substring(0, name.Length - 1), ToString());
		}

		/// <summary>
		/// Reading Name throws once the chart object is gone from the sheet; the data is then
		/// cleared with calculation and screen updating off. Errors are logged, and the Excel state
		/// is restored in finally.
		/// </summary>
		protected void TryToDeleteChart() {
			try {
				// if getting the name of the chart object fails check validity of vizualization
				string dummy = chart.Name;
			} catch (Exception e) {
				LogHelper.Write(DebugLogger.LogOutput.Other, "Try to delete chart.");
				var state = new ExcelState();
				try {
					state.DisableCalulationsAndScreenUpdating();
					DeleteVisualization();
					ReleaseObjects();
				}
				catch (Exception ex) {
					LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
				}
				finally {
					state.RestoreCalculationsAndScreenUpdating();
				}
			}
		}

		/// <summary>
		/// A chart in a report is first removed from that report, then its data is cleared and its
		/// objects released.
		/// </summary>
		public void DeleteVisualization() {
			if (IsInReport) {
				var report = ReportHelpers.GetReportFromId(reportId);
				report?.RemoveChartFromReport(id);
			}
			ChartHelpers.ClearChartData(id);
			ReleaseObjects();
		}

		public void DeleteVisualizationFromReport() {
			ChartHelpers.ClearChartData(id);
			ReleaseObjects();
		}

		/// <summary>
		/// When a visualization is moved or resized we redraw the settings buttons, because there is no event fired for when a visulaization is moved
		/// </summary>
		public bool ShouldRedrawChartSettingsButtonsForm() {
			if ((HasPositionChanged() || HasZoomRatioChanged()) && IsChartSettingsButtonsDisplayed()) {
				return AddinModule.CurrentInstance.triggerChartEvents;
			}
			return false;
		}

		/// <summary>
		/// Stores the new position whenever it differs, so each move is reported only once.
		/// </summary>
		private bool HasPositionChanged() {
			if (chart != null) {
				dynamic parent = chart.Parent;
				try {
					if (left != parent.Left || top != parent.Top) {
						left = parent.Left;
						top = parent.Top;
						return true;
					}
					return false;
				}
				finally {
					Helpers.Helpers.ReleaseComObject(parent);
				}
			}
			return false;
		}

		private bool HasZoomRatioChanged() {
			// we need to check if the zoomratio changed to force the redraw of the chart settings buttons
			// bacause we cant calculate the moved distance depending only on the scroll value , the zoom ratio is essential
			if (AddinModule.CurrentInstance.CurrentZoomRatio != AddinModule.CurrentInstance.ExcelApp.ActiveWindow.Zoom) {
				AddinModule.CurrentInstance.CurrentZoomRatio = AddinModule.CurrentInstance.ExcelApp.ActiveWindow.Zoom;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Always stores the current size, so a change is reported once per resize.
		/// </summary>
		public bool HasSizeChanged() {
			if (chart != null) {
				dynamic parent = chart.Parent;
				var isSizeChanged = width != parent.Width || height != parent.Height;
				width = parent.Width;
				height = parent.Height;
				return isSizeChanged;
			}
			return false;
		}

		private bool IsChartSettingsButtonsDisplayed() {
			return chartSettingsButtons != null && chartSettingsButtons.Visibility == System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// Ignored while chart events are off. Offsets are recalculated first, because they depend
		/// on the plot size. Outside a tutorial the buttons move with the chart, and PartToWhole
		/// charts are fully reformatted, restarting the chart tutorial when one is running.
		/// </summary>
		public virtual void ChartOnResize() {
			if (AddinModule.CurrentInstance.triggerChartEvents) {
				LogHelper.Write(DebugLogger.LogOutput.Events, "Chart resize");
				SetMinimumAndMaximumOffset();
				UpdateChartTitleSize();
				if (!Helpers.Helpers.IsTutorialStarted(AddinModule.CurrentInstance.tutorialController)) {
					chartSettingsButtons?.RefreshPosition();
				}
				if (chartTask == ChartTask.PartToWhole) {
					SetFormat();
					if (Helpers.Helpers.IsTutorialStarted(AddinModule.CurrentInstance.tutorialController)) {
						AddinModule.CurrentInstance.triggerChartEvents = false;
						chartSettingsButtons?.RefreshPosition();
						AddinModule.CurrentInstance.tutorialController.StartChartTutorial(this);
						AddinModule.CurrentInstance.triggerChartEvents = true;
					}
				}
				if (hasDifferenceHighlight) {
					LayoutDifferenceHighlightLabels();
				}
			}
		}

		/// <summary>
		/// Removes the category and rewrites the highlights name from what remains, with the
		/// categories joined by quote, row separator, quote; HasHighlight turns false when none are
		/// left.
		/// </summary>
		public virtual void DeleteHighlight(string category) {
			highlights.Remove(category);
			HasHighlight = highlights.Count > 0;
			string highlightsList = String.Join("\"" + Helpers.Helpers.GetExcelRowSeparator() + "\"", highlights);
			ChartHelpers.SetHighlights(name, highlightsList);
		}

		/// <summary>
		/// A click cancels any pending chart move before the icons are shown; exceptions are logged
		/// instead of reaching Excel.
		/// </summary>
		private void ChartOnMouseDown(int button, int shift, int x, int y) {
			try {
				LogHelper.Write(DebugLogger.LogOutput.Events, "Chart mouse down");
				AddinModule.CurrentInstance.ChartMover.CancelMove();
				ShowSettingsIcons(AddinModule.CurrentInstance.tutorialController);
			} catch (Exception e) {
				LogHelper.Write(DebugLogger.LogOutput.Exceptions, "ChartOnMouseDown " + Helpers.Helpers.FormatExceptionMessage(e));
			}
		}

		/// <summary>
		/// Events are off while the buttons move; a running two-step tutorial is restarted for this
		/// chart.
		/// </summary>
		public void RefreshIconPositions() {
			AddinModule.CurrentInstance.triggerChartEvents = false;
			chartSettingsButtons?.RefreshPosition();
			if (Helpers.Helpers.IsTutorialStarted(AddinModule.CurrentInstance.tutorialController) &&
					AddinModule.CurrentInstance.tutorialController.GetCurrentTutorial() is TwoStepTutorial) {
				AddinModule.CurrentInstance.tutorialController.StartChartTutorial(this);
			}
			AddinModule.CurrentInstance.triggerChartEvents = true;
		}

		/// <summary>
		/// Events stay off while the buttons are created or moved, and the tutorial steps advance
		/// when their conditions are met. The no-active-chart branch turns events back on before
		/// returning, while the grouping branch returns with them still off and without updating
		/// lastNonDeactivatedChart. It regroups a scale group only when the active chart differs
		/// from the last non-deactivated one.
		/// </summary>
		public void ShowSettingsIcons(TutorialController tutorialController = null, bool fromCommandBars = false) {
			AddinModule.CurrentInstance.triggerChartEvents = false;
			if (chartSettingsButtons == null) {
				// The buttons close themselves when no chart is active; a closed window can't be shown.
				if (ChartHelpers.GetActiveChart() == null) {
					AddinModule.CurrentInstance.triggerChartEvents = true;
					return;
				}
				chartSettingsButtons = new ChartSettingsButtons(this, tutorialController);
			}
			chartSettingsButtons.RefreshPosition();
			chartSettingsButtons.SetDifferenceHighlightVisible(ShouldShowDifferenceHighlightButton());
			chartSettingsButtons.Show();
			if (!fromCommandBars && Helpers.Helpers.IsTutorialStarted(AddinModule.CurrentInstance.tutorialController)) {
				var tutorial = AddinModule.CurrentInstance.tutorialController.GetCurrentTutorial();
				if (tutorial is ScaleChartsTutorial) {
					var scaleChartsTutorial = tutorial as ScaleChartsTutorial;
					if ((scaleChartsTutorial.IsThirdStep && scaleChartsTutorial.FirstChartInserted) ||
						(scaleChartsTutorial.CurrentStep?.Name == "Step7" && scaleChartsTutorial.SecondChartInserted)) {
						scaleChartsTutorial.NextStep();
					}
				} else if (tutorial is WaterfallBreakTutorial) {
					var waterfallBreakTutorial = tutorial as WaterfallBreakTutorial;
					if (waterfallBreakTutorial.IsThirdStep || waterfallBreakTutorial.CurrentStep?.Name == "Step5") {
						waterfallBreakTutorial.NextStep();
					}
				} else if (tutorial is InsertSecondChartTutorial || tutorial is InsertMoveChartTutorial) {
					var secondChartTutorial = tutorial as MultiStepTutorial;
					if (secondChartTutorial.IsThirdStep && secondChartTutorial.Completed) {
						secondChartTutorial.NextStep();
					}
				} else if (tutorial is MultiStepTutorial) {
					if (((tutorial is InsertFirstChartTutorial) && (tutorial as InsertFirstChartTutorial).IsThirdStep) ||
													(tutorial is InsertEmbeddedChartTutorial) && (tutorial as InsertEmbeddedChartTutorial).CurrentStep?.Name == "Step6") {
						tutorialController.StartChartTutorial(this);
					}
				} else if (!(tutorial is UpdateChartValuesTutorial)) {
					tutorialController.StartChartTutorial(this);// general case start all tutorials from the beginning if they are pending but not started
				}
			}
			if (IsInReport) {
				var scaleGroup = ReportHelpers.GetReportFromId(reportId) as ScaleGroup;
				if (scaleGroup != null && scaleGroup.ShouldGroup()) {
					groupped = true;
					//we need to get this chart sice it might have changed after ranomizing ids
					var theChart = ChartHelpers.GetActiveChart();
					if (theChart != null && theChart != AddinModule.CurrentInstance.lastNonDeactivatedChart) {
						scaleGroup.GroupTheCharts();
						var parent = theChart.chart.Parent; // need to store this in a variable because if we do this inline theChart.chart is null wehn the method goes out of scope.
						parent.Select();
						Helpers.Helpers.ReleaseComObject(parent);
						AddinModule.CurrentInstance.lastSelectedReport = scaleGroup.id;
						return;
					}
				}
			}
			AddinModule.CurrentInstance.triggerChartEvents = true;
			AddinModule.CurrentInstance.lastNonDeactivatedChart = this;
		}

		/// <summary>
		/// Difference highlights apply only to horizontal charts, matching the IsVerticalChart
		/// check in ShouldntAddDifferenceHighlight.
		/// </summary>
		public bool ShouldShowDifferenceHighlightButton() {
			return IsHorizontalChart();
		}

		protected virtual bool SupportsHighlights => false;

		/// <summary>
		/// Does nothing while events are off, and keeps the buttons when they are marked DoNotHide
		/// or the selection is still a chart. Otherwise it may advance the scale tutorial when two
		/// shapes are selected, lets ChartMover react, hides the highlight icon and, when a sheet
		/// is active, checks whether the chart was deleted and closes the forms.
		/// </summary>
		public void ChartEventsDeactivate() {
			if (!AddinModule.CurrentInstance.triggerChartEvents) {
				return;
			}
			LogHelper.Write(DebugLogger.LogOutput.Events, "Chart deactivate");
			AddinModule.CurrentInstance.lastNonDeactivatedChart = null;
			// need to avoid hiding while interacting with chart buttons forms
			if (chartSettingsButtons == null || chartSettingsButtons.DoNotHide) {
				return;
			}
			var selection = AddinModule.CurrentInstance.ExcelApp.Selection;
			if (selection is Microsoft.Office.Interop.Excel.Chart) {
				return;
			}
			if (groupped) {
				groupped = false;
			}

			if (Helpers.Helpers.IsTutorialStarted(AddinModule.CurrentInstance.tutorialController)) {
				var tutorial = AddinModule.CurrentInstance.tutorialController.GetCurrentTutorial();
				if (tutorial is ScaleChartsTutorial) {
					var scaleChartsTutorial = tutorial as ScaleChartsTutorial;
					if (scaleChartsTutorial.CurrentStep?.Name == "Step10") {
						try {
							if ((selection as DrawingObjects)?.ShapeRange?.Count == 2) {
								scaleChartsTutorial.NextStep();
							}
						} catch {}
					}
				}
			}

			if (AddinModule.CurrentInstance.triggerChartEvents) {
				AddinModule.CurrentInstance.ChartMover.MoveChart(AddinModule.CurrentInstance.tutorialController);
			}
			if (singleHighlightIcon != null && singleHighlightIcon.IsVisible) {
				singleHighlightIcon.Hide();
			}
			if (WorksheetHelpers.GetActiveWorksheet() == null) {
				return;
			}
			TryToDeleteChart();
			HideSettingsForms();// to avoid leak
		}

		/// <summary>
		/// Hit-tests the cursor: elementID gives the element type, arg1 the series index and arg2
		/// the 1-based point index. The icon is shown for a new category only while fewer than 8
		/// are highlighted, and always for one already highlighted. Pixel offsets are scaled to 96
		/// DPI, so x = 300 at 144 DPI becomes 200.
		/// </summary>
		private void ChartOnMouseMove(int button, int shift, int x, int y) {
			if ((DateTime.Now - lastMouseMoveTrigger).TotalMilliseconds < 100) {
				return;
			}
			lastMouseMoveTrigger = DateTime.Now;
			if (!SupportsHighlights) {
				return;
			}
			var elementID = 0;
			var arg1 = 0;
			var arg2 = 0;
			chart.GetChartElement(x, y, ref elementID, ref arg1, ref arg2);
			if (elementID == (int) XlChartItem.xlSeries) {
				SeriesCollection collection = null;
				Microsoft.Office.Interop.Excel.Series series = null;
				Points points = null;
				Point point = null;
				ChartObject chartObj = null;
				try {
					collection = chart.SeriesCollection();
					series = chart.SeriesCollection(arg1) as Microsoft.Office.Interop.Excel.Series;
					if (!ShouldApplyHighlightToSeries(series)) {
						if (singleHighlightIcon != null && singleHighlightIcon.IsVisible) {
							singleHighlightIcon.Hide();
						}
						return;
					}
					var category = GetCategory(arg2);
					if (category == null) {
						if (singleHighlightIcon != null && singleHighlightIcon.IsVisible) {
							singleHighlightIcon.Hide();
						}
						return;
					}
					var highlightExists = highlights.Contains(category);
					if (singleHighlightIcon == null) {
						singleHighlightIcon = new HighlightMenu();
					}
					if (highlights.Count < 8 || highlightExists) {
						singleHighlightIcon.SetHighlightIcon(!highlightExists); // we should invert the actual state as we need to know what is the opposite state for the clicked highlight
						chartObj = chart.Parent;
						var chartPosition = DpiHelpers.PointsToScreenPixels(chartObj.Left, chartObj.Top);
						points = series.Points();
						point = points.Item(arg2);
						if (singleHighlightIcon.SelectedCategory != category || !singleHighlightIcon.IsVisible) {
							if (chartOrientation == ChartOrientation.Horizontal) {
								var left = DpiHelpers.ConvertFromPointsToPixels((int) point.Left) * Helpers.Helpers.GetZoomRatio();
								var top = y * 96.0 / AddinModule.CurrentInstance.dpiY;
								singleHighlightIcon.SetPosition(chartPosition.Top + top, chartPosition.Left + left, chartShape, chartOrientation, series.Name);
							} else {
								var left = x * 96.0 / AddinModule.CurrentInstance.dpiX;
								var top = DpiHelpers.ConvertFromPointsToPixels((int) point.Top) * Helpers.Helpers.GetZoomRatio();
								singleHighlightIcon.SetPosition(chartPosition.Top + top, chartPosition.Left + left, chartShape, chartOrientation, series.Name);
							}
						}
						singleHighlightIcon.SelectedCategory = category;
						singleHighlightIcon.Show();
					} else if (singleHighlightIcon != null && singleHighlightIcon.IsVisible) {
						singleHighlightIcon.Hide();
					}
				}
				finally {
					Helpers.Helpers.ReleaseComObject(point);
					Helpers.Helpers.ReleaseComObject(points);
					Helpers.Helpers.ReleaseComObject(series);
					Helpers.Helpers.ReleaseComObject(collection);
					Helpers.Helpers.ReleaseComObject(chartObj);
				}
			} else if (singleHighlightIcon != null && singleHighlightIcon.IsVisible) {
				singleHighlightIcon.Hide();
			}
		}

		/// <summary>
		/// Helper series whose names contain MinMax, Axis, Lines or Difference never get a
		/// highlight icon.
		/// </summary>
		private bool ShouldApplyHighlightToSeries(Microsoft.Office.Interop.Excel.Series series) {
			return !series.Name.Contains("MinMax") && !series.Name.Contains("Axis") && !series.Name.Contains("Lines") && !series.Name.Contains("Difference");
		}

		/// <summary>
		/// Each window is hidden, closed and set to null, so the next ShowSettingsIcons builds new
		/// ones.
		/// </summary>
		public void HideSettingsForms() {
			//to avoid leak
			if (chartSettingsButtons != null) {
				chartSettingsButtons.HideForms();
				chartSettingsButtons.Hide();
				chartSettingsButtons.Close();
				chartSettingsButtons = null;
			}
			if (singleHighlightIcon != null) {
				singleHighlightIcon.Hide();
				singleHighlightIcon.Close();
				singleHighlightIcon = null;
			}
		}

		/// <summary>
		/// Writes space-separated "Key:Value" pairs using the keys ParseProperties reads. The style
		/// name is URI-escaped, so spaces in it become %20 and do not split the pair.
		/// </summary>
		public override string ToString() {
			var sb = new StringBuilder();
			sb.Append("ChartOrientation:" + ChartOrientation);
			sb.Append(" ChartShape:" + ChartShape);
			sb.Append(" ChartTask:" + ChartTask);
			sb.Append(" ChartOptions:" + ChartOptions);
			sb.Append(" LegendType:" + LegendType);
			sb.Append(" KpiMeaning:" + KpiMeaning);
			sb.Append(" IsLegendVisible:" + IsLegendVisible);
			sb.Append(" LabelDensityBaseSeries:" + LabelDensityBaseSeries);
			sb.Append(" LabelDensityComparisonSeries:" + LabelDensityComparisonSeries);
			sb.Append(" Absolute:" + Absolute);
			sb.Append(" HasHighlight:" + HasHighlight);
			sb.Append(" HasDifferenceHighlight:" + HasDifferenceHighlight);
			sb.Append(" ShouldOffsetDifferenceHighlight:" + shouldOffsetDifferenceHighlight);
			sb.Append(" ReportId:" + ReportId);
			sb.Append(" Style:" + Uri.EscapeUriString(style.Name));
			sb.Append(" AbsoluteFormat:" + absoluteFormat);
			sb.Append(" RelativeFormat:" + relativeFormat);
			sb.Append(" Version:" + version);
			return sb.ToString();
		}

		/// <summary>
		/// Any exception while reading the data counts as no title.
		/// </summary>
		public bool ShouldUpdateTitle() {
			try {
				return data.HasTitle;
			} catch (Exception e) {
				return false;
			}
		}

		/// <summary>
		/// A blank or missing value sets the caption to a single space; other values are written
		/// only when they differ from the current caption. Errors are ignored, and the COM
		/// references are released in finally.
		/// </summary>
		public void UpdateTitle() {
			var worksheet = WorksheetHelpers.GetActiveWorksheet();
			ChartTitle title = null;
			try {
				if (IsChartNull || !chart.HasTitle || worksheet == null) {
					return;
				}
				title = chart.ChartTitle;
				var previousValue = title.Caption;
				var valueToInsert = WorksheetHelpers.GetValuesFromNamedRange(name + "Title", true);
				if (valueToInsert == null || valueToInsert.ToString().Trim() == String.Empty) {
					title.Caption = " ";
				} else if (valueToInsert.ToString() != previousValue) {
					title.Caption = valueToInsert.ToString();
				}
			}
			catch { /* ignored */ }
			finally {
				Helpers.Helpers.ReleaseComObject(worksheet);
				Helpers.Helpers.ReleaseComObject(title);
			}
		}

		/// <summary>
		/// Applies the style's title font to an existing title; without a font name it falls back
		/// to Calibri.
		/// </summary>
		protected void ChangeTitleFont() {
			if (chart.HasTitle) {
				chart.ChartTitle.Format.TextFrame2.TextRange.Font.Size = style.chartTitleFontSettings.Size;
				chart.ChartTitle.Format.TextFrame2.TextRange.Font.Name = style.chartTitleFontSettings.Font?.Name ?? "Calibri";
				chart.ChartTitle.Format.TextFrame2.TextRange.Font.Bold = style.chartTitleFontSettings.IsBold ? MsoTriState.msoTrue : MsoTriState.msoFalse;
				chart.ChartTitle.Format.TextFrame2.TextRange.Font.Italic = style.chartTitleFontSettings.IsItalic ? MsoTriState.msoTrue : MsoTriState.msoFalse;
				chart.ChartTitle.Format.TextFrame2.TextRange.Font.Fill.ForeColor.RGB = style.chartTitleFontSettings.Color.ToArgb();
			}
		}

		/// <summary>
		/// Coordinates are truncated to whole points; the parent chart object is released in
		/// finally.
		/// </summary>
		public BoundingBox GetBoundingBox() {
			ChartObject parent = chart.Parent;
			try {
				return new BoundingBox { Left = (int) parent.Left, Top = (int) parent.Top, Width = (int) parent.Width, Height = (int) parent.Height };
			}
			finally {
				Helpers.Helpers.ReleaseComObject(parent);
			}
		}
		
		/// <summary>
		/// Places the chart 20 points right of the selection, level with its top, and moves it down
		/// to 10 when it would sit at 0. It shifts 50 points right and down when the last inserted
		/// chart is at the same spot, then records the position so the first HasPositionChanged
		/// call reports no move.
		/// </summary>
		public void SetPosition(dynamic selection) {
			var chartArea = chart.ChartArea;
			chartArea.Left = selection.Left + selection.Width + 20;
			chartArea.Top = selection.Top;
			if (chart.ChartArea.Top == 0) {
				chart.ChartArea.Top = 10;
			}
			if (LastInsertedChartIsOnTheSamePosition()) {
				chart.ChartArea.Left += 50;
				chart.ChartArea.Top += 50;
			}
			left = chart.Parent.Left;
			top = chart.Parent.Top;
		}

		private bool LastInsertedChartIsOnTheSamePosition() {
			var lastChart = ChartHelpers.GetLastInsertedChart();
			if (lastChart?.chart == null) {
				return false;
			}
			return SamePosition(lastChart);
		}

		private bool SamePosition(Chart lastInsertedChart) {
			try {
				return chart.ChartArea.Left == lastInsertedChart.chart.ChartArea.Left && chart.ChartArea.Top == lastInsertedChart.chart.ChartArea.Top;
			}
			catch (Exception e) {
				LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Problem with positioning the chart " + Helpers.Helpers.FormatExceptionMessage(e));
				return false;
			}
		}

		public void ResetPosition() {
			left = -1;
			top = -1;
		}

		/// <summary>
		/// Does nothing when a visible first-point legend is already shown; a visible last-point
		/// legend is hidden first, so only one of the two is drawn.
		/// </summary>
		public void AddFirstPointLegend() {
			if (HasFirstPointLegend && IsLegendVisible) {
				return;
			}
			if (IsLegendVisible && HasLastPointLegend) {
				HideLastPointLegend();
			}
			LegendType = LegendType.FirstPoint;
			ShowFirstPointLegend();
		}

		public void AddLastPointLegend() {
			if (HasLastPointLegend && IsLegendVisible) {
				return;
			}
			if (HasFirstPointLegend && IsLegendVisible) {
				HideFirstPointLegend();
			}
			LegendType = LegendType.LastPoint;
			ShowLastPointLegend();
		}

		/// <summary>
		/// Hides the legend but keeps LegendType, so RemoveFromGroup can bring back the same kind
		/// later.
		/// </summary>
		public void RemoveFirstPointLegend() {
			if (IsLegendVisible && HasFirstPointLegend) {
				HideFirstPointLegend();
			}
		}

		public void RemoveLastPointLegend() {
			if (IsLegendVisible && HasLastPointLegend) {
				HideLastPointLegend();
			}
		}

		internal virtual string GetDifferenceHighlightValuesColumn() {
			return GetValuesColumn();
		}

		/// <summary>
		/// Expects an entry with this index made by CreateDifferenceHighlight. A vertical chart, a
		/// missing entry or an invalid one is cleared and dropped. Space is added only for the
		/// first entry, and the names are set before the series that use them are added. On any
		/// exception the flag and the entry are rolled back, and events and the Excel state are
		/// restored in finally.
		/// </summary>
		internal void AddDifferenceHighlight(int index) {
			var state = new ExcelState();
			var dh = GetDifferenceHighlight(index);
			try {
				if (ShouldntAddDifferenceHighlight(index)) {
					dh?.ClearData();
					RemoveDifferenceHighlight(index);
					return;
				}
				lastSelectedHighlight = index;
				state.DisableCalulationsAndScreenUpdating();
				AddinModule.CurrentInstance.triggerChartEvents = false;
				HasDifferenceHighlight = true;
				if (differenceHighlightConstructor == null) {
					differenceHighlightConstructor = new DifferenceHighlightConstructor(name, chart, this);
				}
				if (IsFirstDifferenceHighlight(index)) {
					AddSpaceForDifferenceHighlight();
				}
				differenceHighlightConstructor.SetDifferenceHighlightNames(dh.ShowLabel, index);
				differenceHighlightConstructor.AddDifferenceHighlightSeries(index);
				differenceHighlightConstructor.AddDifferenceLabelsSeries(index, style);
				DifferenceHighlightFormatter.ShowOrHideDifferenceLabels(this);
				FormatDifferenceHighlight(index);
				ApplyFontToDifferenceHighlightLabels(index);
				Helpers.Helpers.SafelyTogglePlotVisibleOnly(chart);
			}
			catch (Exception ex) {
				HasDifferenceHighlight = false;
				dh = null;
				RemoveDifferenceHighlight(index);
				LogHelper.Write(DebugLogger.LogOutput.Exceptions, ex.Message + " " + ex.StackTrace);
			}
			finally {
				state.RestoreCalculationsAndScreenUpdating();
				AddinModule.CurrentInstance.triggerChartEvents = true;
			}
		}

		private bool ShouldntAddDifferenceHighlight(int number) {
			var differenceHighlight = GetDifferenceHighlight(number);
			return IsVerticalChart() || differenceHighlight == null || !differenceHighlight.IsValid();
		}

		/// <summary>
		/// Label font size sets the room, defaulting to 11. For size 10, the first highlight widens
		/// the area by 53 and narrows the plot by 30; a second one widens the area by 40 and the
		/// plot by 9.
		/// </summary>
		protected virtual void AddSpaceForDifferenceHighlight() {
			var area = chart.ChartArea;
			var plot = chart.PlotArea;
			var plotWidth = plot.Width;
			if (differenceHighlights.Count == 1) {
				area.Width = area.Width + (style.labelsFontSettings?.Size ?? 11) * 5.3;
				plot.Width = plot.Width - 3 * (style.labelsFontSettings?.Size ?? 11);
			} else {
				area.Width = area.Width + (style.labelsFontSettings?.Size ?? 11) * 4;
				plot.Width = plot.Width + 0.9 * (style.labelsFontSettings?.Size ?? 11);
			}
		}

		/// <summary>
		/// Both UDF names take the same arguments except the fourth (1 for absolute, 0 for
		/// relative) and the format. The fifth tells the UDF whether to invert the difference, and
		/// the last is 1 only for an offset second highlight. Expects an entry with this index to
		/// exist.
		/// </summary>
		public virtual void SetDifferenceHighlightLabel(int number) {
			//set difference labels
			var dh = GetDifferenceHighlight(number);
			var list = new List<string>() {
				GetValuesColumn(),
				chartPrefix + $"Difference{number}Y1",
				chartPrefix + $"Difference{number}Y2", "1" ,
				"\"" + ChartHelpers.GetUdfLabelFormat(absoluteFormat).Replace("\"", "|") + "\"",
				dh.ShouldInvertDifferenceCalculation() ? "1" : "0",
				shouldOffsetDifferenceHighlight && IsSecondDifferenceHighlight(number) ? "1" : "0"
			};
			WorksheetHelpers.AddUdfNameOnActiveWorksheet(name + $"Difference{number}AbsoluteLabel", "DifferenceLabel", list, "");
			list[3] = "0";
			list[4] = FormatHelpers.GetDiffereceHighlightRelativeFormat(relativeFormat);
			WorksheetHelpers.AddUdfNameOnActiveWorksheet(name + $"Difference{number}RelativeLabel", "DifferenceLabel", list, "");
		}

		/// <summary>
		/// Does nothing until a difference-highlight constructor exists, which
		/// AddDifferenceHighlight or the loading constructor creates.
		/// </summary>
		public void SetDifferenceHighlightParameters(int number) {
			if (differenceHighlightConstructor != null) {
				differenceHighlightConstructor.AddOrSetDifferenceHighlightParameters(number);
				FormatDifferenceHighlight(number);
				SetDifferenceHighlightLabel(number);
			}
		}

		public void SetDifferenceHighlightLabelValues(int number) {
			differenceHighlightConstructor.SetDifferenceHighlightLabelValues(number, shouldOffsetDifferenceHighlight && IsSecondDifferenceHighlight(number));
		}

		public void UpdateDifferenceLabels(int number) {
			SetDifferenceHighlightLabelValues(number);
			DifferenceHighlightFormatter.ShowOrHideDifferenceLabels(this);
			LayoutDifferenceHighlightLabels();
		}

		/// <summary>
		/// Skipped when the chart shows no difference highlight; the labels are laid out again
		/// after the series are formatted.
		/// </summary>
		protected void FormatDifferenceHighlight(int number) {
			if (!hasDifferenceHighlight) {
				return;
			}
			var formatter = DifferenceHighlightFormatter.GetFormatter(this);
			var dh = GetDifferenceHighlight(number);
			formatter.FormatDifferenceHighlightSeries(dh.ShouldInvertDifferenceCalculation(), number);
			LayoutDifferenceHighlightLabels();
		}

		private void LayoutDifferenceHighlightLabels() {
			DifferenceHighlightFormatter.LayoutDifferenceHighlightLabels(this);
		}

		/// <summary>
		/// Looks up by index; does nothing when the chart has no difference highlight.
		/// </summary>
		public virtual void DeleteDifferenceHighlight(int index) {
			if (!HasDifferenceHighlight) {
				return;
			}
			DeleteDifferenceHighlight(GetDifferenceHighlight(index));
		}

		/// <summary>
		/// Positions outside the list are ignored.
		/// </summary>
		public void DeleteDifferenceHighlightAtPosition(int position) {
			if (!HasDifferenceHighlight || differenceHighlights.Count <= position || position < 0) {
				return;
			}
			DeleteDifferenceHighlight(differenceHighlights[position]);
		}

		/// <summary>
		/// Deletes the three series and every name with this index, then adjusts the offset and the
		/// space while the entry is still in the list, so the count checks see the count before
		/// removal. Removing the only highlight, or an offset second one, takes the space away and
		/// clears the offset. RemoveDifferenceHighlight then drops the entry by index, and
		/// lastSelectedHighlight falls back to the first remaining index or 1.
		/// </summary>
		public virtual void DeleteDifferenceHighlight(DifferenceHighlight.DifferenceHighlight highlight) {
			var state = new ExcelState();
			var index = highlight.index;
			try {
				state.DisableCalulationsAndScreenUpdating();
				AddinModule.CurrentInstance.triggerChartEvents = false;
				highlight.ClearData();
				var series = GetSeries();
				string[] namesToDelete = new string[] { string.Format("Difference{0}", index), string.Format("Difference{0}AbsoluteLabel", index), string.Format("Difference{0}RelativeLabel", index) };
				foreach (var toDelete in series) {
					if (namesToDelete.Contains(toDelete.Key)) {
						var seriesToDelete = toDelete.Value;
						if (seriesToDelete != null) {
							seriesToDelete.Delete();
						}
					}
					Helpers.Helpers.ReleaseComObject(toDelete.Value);
				}
				//Should clean the ranges as well
				string[] rangesToDelete = new string[] {
					"Difference{0}AbsoluteLabel","Difference{0}RelativeLabel","Difference{0}X","Difference{0}Y1","Difference{0}Y2","Difference{0}Y","Difference{0}LabelY",
					"Difference{0}LabelY1","Difference{0}LabelY2","Difference{0}Category1","Difference{0}Category2","Difference{0}Index1","Difference{0}Index2",
					"Difference{0}CalculatedIndex1","Difference{0}CalculatedIndex2","Difference{0}Type1","Difference{0}Type2","Difference{0}DataColumn1","Difference{0}DataColumn2"
				};
				foreach (var range in rangesToDelete) {
					WorksheetHelpers.DeleteNameFromActiveWorksheet(name + string.Format(range, index));
				}
				highlight = null;
				if (RemovingOffsetHighlight(index) ||
						RemovingLastDifferenceHighlight()) {
					//remove offset from first highlight
					RemoveSpaceFromDifferenceHighlight();
					ShouldOffsetDifferenceHighlight = false;
				}
				if (ShouldRemoveOffsetOnSecondHighlight(index)) {
					//remove offset from second highlight
					ShouldOffsetDifferenceHighlight = false;
					SetDifferenceHighlightOffset();
				}
				if (ShouldMoveSecondHighlightsPosition(index)) {
					// remove offset from first but the second one didn't change its offset setting.
					differenceHighlights[1].Position = 0;
				}
				differenceHighlights.Remove(highlight);
				RemoveDifferenceHighlight(index);
				HasDifferenceHighlight = differenceHighlights.Count > 0;
				lastSelectedHighlight = differenceHighlights.Count > 0 ? differenceHighlights[0].index : 1;
			} finally {
				AddinModule.CurrentInstance.triggerChartEvents = true;
				state.RestoreCalculationsAndScreenUpdating();
			}
			chartSettingsButtons?.RefreshPosition();
		}

		/// <summary>
		/// True when index 1 is deleted while two exist; the entry at position 1 then gets Position
		/// 0.
		/// </summary>
		private bool ShouldMoveSecondHighlightsPosition(int index) {
			return index == 1 && differenceHighlights.Count == 2;
		}

		private bool RemovingOffsetHighlight(int index) {
			return IsSecondDifferenceHighlight(index) && ShouldOffsetDifferenceHighlight;
		}

		private bool RemovingLastDifferenceHighlight() {
			return differenceHighlights.Count == 1;
		}

		private bool ShouldRemoveOffsetOnSecondHighlight(int index) {
			return IsFirstDifferenceHighlight(index) && differenceHighlights.Count == 2 && shouldOffsetDifferenceHighlight;
		}

		/// <summary>
		/// With one highlight, the area shrinks by 5.3 × size and the plot returns to area + 8, as
		/// set by SetPlotArea. Otherwise the area shrinks by 4 × size and the plot becomes area −
		/// 2.7 × size, so size 11 gives area − 44 and plot = area − 29.7.
		/// </summary>
		protected virtual void RemoveSpaceFromDifferenceHighlight() {
			ChartArea area = null;
			PlotArea plot = null;
			try {
				plot = chart.PlotArea;
				var width = plot.Width;
				area = chart.ChartArea;
				plot.Left = -4;
				if (differenceHighlights.Count == 1) {
					area.Width = area.Width - (style.labelsFontSettings?.Size ?? 11) * 5.3;
					plot.Width = area.Width + 8;
				} else {
					area.Width = area.Width - (style.labelsFontSettings?.Size ?? 11) * 4;
					plot.Width = area.Width - 0.9 * (style.labelsFontSettings?.Size ?? 11) * 3;
				}
			} finally {
				Helpers.Helpers.ReleaseComObject(plot);
				Helpers.Helpers.ReleaseComObject(area);
			}
		}

		/// <summary>
		/// Appends a new entry, so its position in the list depends on how many already exist.
		/// </summary>
		public virtual void CreateDifferenceHighlight(int number, int position) {
			differenceHighlights.Add(new DifferenceHighlight.DifferenceHighlight(this, false, number, position));
		}

		/// <summary>
		/// A highlight's own KPI meaning takes precedence, and the chart's is used when no entry
		/// has this index. NegativeIsGood swaps the positive and negative colors, and Neutral uses
		/// the highlight color.
		/// </summary>
		public virtual Color GetPositiveColor(int number) {
			DifferenceHighlight.DifferenceHighlight currentHighlight = GetDifferenceHighlight(number);
			if (currentHighlight != null) {
				switch (currentHighlight.KpiMeaning) {
				case KpiMeaning.PositiveIsGood:
					return Style.positive;
				case KpiMeaning.NegativeIsGood:
					return Style.negative;
				case KpiMeaning.Neutral:
					return Style.highlight;
				default:
					return Style.positive;
				}
			}
			switch (kpiMeaning) {
			case KpiMeaning.PositiveIsGood:
				return Style.positive;
			case KpiMeaning.NegativeIsGood:
				return Style.negative;
			case KpiMeaning.Neutral:
				return Style.highlight;
			default:
				return Style.positive;
			}
		}

		/// <summary>
		/// Mirror of GetPositiveColor with positive and negative exchanged.
		/// </summary>
		public virtual Color GetNegativeColor(int number) {
			DifferenceHighlight.DifferenceHighlight currentHighlight = GetDifferenceHighlight(number);
			if (currentHighlight != null) {
				switch (currentHighlight.KpiMeaning) {
				case KpiMeaning.PositiveIsGood:
					return Style.negative;
				case KpiMeaning.NegativeIsGood:
					return Style.positive;
				case KpiMeaning.Neutral:
					return Style.highlight;
				default:
					return Style.negative;
				}
			}
			switch (kpiMeaning) {
			case KpiMeaning.PositiveIsGood:
				return Style.negative;
			case KpiMeaning.NegativeIsGood:
				return Style.positive;
			case KpiMeaning.Neutral:
				return Style.highlight;
			default:
				return Style.negative;
			}
		}

		/// <summary>
		/// Walks the 1-based COM collection and keys each series by name. A series with a duplicate
		/// name, or one that cannot be read, is released and left out. The caller owns the returned
		/// series and releases them.
		/// </summary>
		public Dictionary<string, Microsoft.Office.Interop.Excel.Series> GetSeries() {
			var series = chart.SeriesCollection();
			var dictionary = new Dictionary<string, Microsoft.Office.Interop.Excel.Series>();
			for (var seriesIndex = 1; series.Count >= seriesIndex; seriesIndex++) {
				Microsoft.Office.Interop.Excel.Series serie = null;
				try {
					serie = series.Item(seriesIndex);
					dictionary.Add(serie.Name, serie);
				}
				catch {
					Helpers.Helpers.ReleaseComObject(serie);
				}
			}
			Helpers.Helpers.ReleaseComObject(series);
			return dictionary;
		}

		/// <summary>
		/// Subclasses may name headers per scenario; here it is just the series name plus "Header".
		/// </summary>
		public virtual string GetSeriesHeaderName(string seriesName, Scenario? scenario = null) {
			return seriesName + "Header";
		}

		/// <summary>
		/// Date categories get a category-scale axis, so each date is one evenly spaced point
		/// instead of being spaced by elapsed time, and their tick labels use m/d/yyyy.
		/// </summary>
		protected void IfNeededSetDateAxis(Axis axis) {
			if (data.dateCategories) {
				axis.CategoryType = XlCategoryType.xlCategoryScale;
				axis.TickLabels.NumberFormat = "m/d/yyyy";
			}
		}
	}
}
