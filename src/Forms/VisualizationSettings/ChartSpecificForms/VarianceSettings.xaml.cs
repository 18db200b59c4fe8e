/*
 * A draggable WPF settings window for the active variance chart in Excel. The constructor captures
 * that chart once and loads its current settings into the controls, and the click and check
 * handlers write changes back. Each handler sends a change either to the chart alone, when the
 * chart is standalone or the chart-only option is checked, or to the whole report found by the
 * chart's ReportId. Min/max limits (plus-minus-dot charts) and positive/negative breaks
 * (contribution charts) are entered through Excel's InputBox, with a default taken from a
 * worksheet name or derived from the chart's values. Setup and several handlers raise a shared
 * flag that DoNotHide reports, and the input handlers block scale-group ungrouping until the input
 * ends.
 */
using System;
using System.Linq;
using MSO = Microsoft.Office.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.TextFormatting;
using WInput = System.Windows.Input;
using System.Runtime;
using System.Reflection.Emit;
using System.CodeDom;
using System.Windows.Shell;
using System.Globalization;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using Excel = Microsoft.Office.Interop.Excel;
using RalteTra.VisualizationLogic;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.Helpers;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Logging;
using RalteTra.Reporting;

namespace RalteTra.Forms.VisualizationSettings.ChartSpecificForms
{
	public partial class VarianceSettings : IRefreshable, IReturnPosition
	{
		/// <summary>
		/// Raised during construction and while the KPI and absolute/relative handlers run;
		/// DoNotHide reports it together with the format controls' flags.
		/// </summary>
		private bool doNothide = false;
		/// <summary>
		/// The chart captured at construction. Every handler works on this same chart even if
		/// another chart becomes active later. It is null only on the path where the constructor
		/// closes the window.
		/// </summary>
		private readonly VarianceChart varianceChart;
		private readonly ChartSettingsButtons chartSettingsButtons;
		private readonly TutorialController tutorialController;

		/// <summary>
		/// True when this window's own flag or the flag of either format control is set, so one
		/// property covers the whole window.
		/// </summary>
		public bool DoNotHide 
		{
			get { return doNothide || AbsoluteFormat.DoNotHide || RelativeFormat.DoNotHide; }
		}

		public VarianceSettings(ChartSettingsButtons chartSettingsButtons, TutorialController tutorialController)
		{
			this.tutorialController = tutorialController;
			this.chartSettingsButtons = chartSettingsButtons;
			// The flag stays up for all of setup and is dropped on both the early-close path and
			// the normal end.
			doNothide = true;
			InitializeComponent();
			RefreshPosition();
			varianceChart = ChartHelpers.GetActiveChart() as VarianceChart;

			// If the active chart is not a variance chart, the window closes before any control is
			// filled.
			if (varianceChart == null)
			{
				doNothide = false;
				Close();
				return;
			}

			// The setup calls below all read varianceChart, so they must run after it is assigned.
			// Several of them hand ApplyTo.ApplyToChart to child controls so each knows whether a
			// change targets one chart or the report.
			SetAbsoluteAndRelativeFormat();
			SetLabelDensity();
			SetKpiMeaning();
			SetApplyTo();
			SetLimits();
			SetBreak();

			FormsHelper.SetInteropHelperAndClosingEvent(this);
			doNothide = false;
		}

		public void RefreshPosition()
		{
			Position p = chartSettingsButtons.GetSettingsPosition();
			bool onTheleft = chartSettingsButtons?.IsShownOnTheLeft == true;

			// On the left side, the window's right edge sits 5 px left of the anchor; otherwise
			// the window starts 40 px to its right. With p.Left 100 and Width 300, the left side
			// gives -205 and the right side gives 140.
			Left = onTheleft? p.Left - Width - 5 : p.Left + 40;
			Top = p.Top;

			// Height is NaN until a size is known, so the clamp is skipped then. Otherwise the
			// window is kept 50 px above the bottom of the virtual screen: with a screen height of
			// 1080, a window of 600 and Top 700, the bottom edge reaches 1300 > 1030, so Top
			// becomes 430.
			if (!double.IsNaN(Height) && Top + Height > SystemParameters.VirtualScreenHeight - 50)
			{
				Top = SystemParameters.VirtualScreenHeight - Height - 50;
			}
		}

		private void SetAbsoluteAndRelativeFormat()
		{
			if (varianceChart == null)
			{
				Close();
			}

			// Both format controls get the chart-only option so their own changes follow the same
			// chart-or-report choice.
			AbsoluteFormat.ApplyToChart = ApplyTo.ApplyToChart;
			RelativeFormat.ApplyToChart = ApplyTo.ApplyToChart;
			AbsoluteFormat.InitializeAbsoluteFormat(varianceChart.AbsoluteFormat);
			RelativeFormat.InitializeRelativeFormat(varianceChart.RelativeFormat);

			AbsoluteFormat.tutorialController = tutorialController;

			// The radio buttons start from the chart's current state. The Checked handlers compare
			// against varianceChart.Absolute and toggle only on a mismatch.
			if (varianceChart.Absolute)
			{
				AbsoluteLabels.IsChecked = true;
			}
			else
			{
				RelativeLabels.IsChecked = true;
			}

			// Relative labels need base data, except on contribution charts, where they stay
			// enabled.
			RelativeLabels.IsEnabled = varianceChart.data.HasBase;

			if (ChartHelpers.GetActiveChart() is ContributionChart)
			{
				RelativeLabels.IsEnabled = true;
			}

			VarianceAreaChart areaChart = varianceChart as VarianceAreaChart;

			// Area charts with any option other than PlusMinus are held to absolute labels, with
			// the relative choice disabled.
			if (areaChart != null && areaChart.ChartOptions != ChartOptions.PlusMinus)
			{
				AbsoluteLabels.IsChecked = true;
				RelativeLabels.IsEnabled = false;
			}
		}

		private void SetLabelDensity()
		{
			if (varianceChart == null)
			{
				Close();
			}

			LabelDensityBase.ApplyToChart = ApplyTo.ApplyToChart;
			LabelDensityBase.applyToSeries = CommonControls.LabelDensity.ApplyToSeries.Base;
			// The base density header reads Deviation when either the task or the option is
			// PlusMinus, and Actual otherwise.
			LabelDensityBase.LabelDensityHeader.Text = varianceChart.ChartTask == ChartTask.PlusMinus || varianceChart.ChartOptions == ChartOptions.PlusMinus ? Localizations.CommonControls.Deviation : Localizations.CommonControls.Actual;
			SetLabelDensityCombo(LabelDensityBase.LabelDensityCombo, varianceChart.LabelDensityBaseSeries);

			// A second density control is shown only for the tasks TwoLabelDensitiesNeeded
			// accepts; otherwise it is collapsed.
			if (TwoLabelDensitiesNeeded())
			{
				LabelDensityComparison.ApplyToChart = ApplyTo.ApplyToChart;
				LabelDensityComparison.applyToSeries = CommonControls.LabelDensity.ApplyToSeries.Comparison;

				if (varianceChart.ChartTask == ChartTask.VarianceArea)
				{
					LabelDensityComparison.LabelDensityHeader.Text = Localizations.CommonControls.Target;
				}
				else if (varianceChart.ChartTask == ChartTask.Contribution && varianceChart.ChartOptions == ChartOptions.Actual)
				{
					LabelDensityComparison.LabelDensityHeader.Text = Localizations.CommonControls.Contribution;
				}
				else
				{
					LabelDensityComparison.LabelDensityHeader.Text = Localizations.CommonControls.Deviation;
				}

				// On variance-area charts the two controls swap series: the first edits the
				// comparison series and the second edits the base series.
				if (varianceChart.ChartTask == ChartTask.VarianceArea)
				{
					LabelDensityBase.applyToSeries = CommonControls.LabelDensity.ApplyToSeries.Comparison;
					LabelDensityComparison.applyToSeries = CommonControls.LabelDensity.ApplyToSeries.Base;
				}

				SetLabelDensityCombo(LabelDensityComparison.LabelDensityCombo, varianceChart.LabelDensityComparisonSeries);
			}
			else
			{
				LabelDensityComparison.Visibility = Visibility.Collapsed;
			}

			VarianceAreaChart areaChart = varianceChart as VarianceAreaChart;
			
			// For area charts outside PlusMinus, the combos are refilled from the swapped series,
			// so each shows the density of the series it now edits. This overrides the selections
			// made above.
			if (areaChart != null && areaChart.ChartOptions != ChartOptions.PlusMinus)
			{
				SetLabelDensityCombo(LabelDensityBase.LabelDensityCombo, varianceChart.LabelDensityComparisonSeries);
				SetLabelDensityCombo(LabelDensityComparison.LabelDensityCombo, varianceChart.LabelDensityBaseSeries);
			}
		}

		/// <summary>
		/// Contribution and VarianceACT tasks always need two controls. VarianceArea needs two
		/// unless its option is PlusMinus. Every other task needs one.
		/// </summary>
		private bool TwoLabelDensitiesNeeded()
		{
			if (varianceChart == null)
			{
				Close();
			}

			switch (varianceChart.ChartTask)
			{
				case ChartTask.Contribution:
				case ChartTask.VarianceACT:
					return true;
				case ChartTask.VarianceArea:
					if (varianceChart.ChartOptions != ChartOptions.PlusMinus)
					{
						return true;
					}
					else
					{
						return false;
					}
			}

			return false;
		}

		/// <summary>
		/// Selects the item whose Tag is the given density. If no item matches, the selection stays
		/// as it is.
		/// </summary>
		private void SetLabelDensityCombo(System.Windows.Forms.ComboBox labelDensityCombo, LabelDensity labelDensity)
		{
			for (int i = 0; i < labelDensityCombo.Items.Count; i++)
			{
				// The first matching item wins and the loop stops there.
				if (((LabelDensity)((ComboBoxItem)labelDensityCombo.Items[i]).Tag) == labelDensity)
				{
					labelDensityCombo.SelectedIndex = i;
					break;
				}
			}
		}

		private void SetApplyTo()
		{
			if (varianceChart == null)
			{
				Close();
			}

			// Standalone charts have no report, so the scope choice is hidden. Report charts start
			// scoped to the whole report.
			if (varianceChart.IsStandaloneChart)
			{
				ApplyTo.Visibility = Visibility.Collapsed;
			}
			else
			{
				ApplyTo.Visibility = Visibility.Visible;
				ApplyTo.ApplyToReport.IsChecked = true;
			}
		}

		private void SetKpiMeaning()
		{
			if (varianceChart == null)
			{
				Close();
			}

			// The combo index is the enum's numeric value, so the item order in the combo must
			// follow the KpiMeaning order.
			KpiMeaning.KpiMeaningCombo.SelectedIndex = (int)varianceChart.kpiMeaning;
			KpiMeaning.ApplyToChart = ApplyTo.ApplyToChart;
		}

		private void SetLimits()
		{
			if (varianceChart == null)
			{
				Close();
			}

			// Limit controls apply only to plus-minus-dot charts, and the break controls below
			// apply only to contribution charts.
			Limits.Visibility = varianceChart.ChartTask == ChartTask.PlusMinusDot ? Visibility.Visible : Visibility.Collapsed;
			LimitLabel.Visibility = varianceChart.ChartTask == ChartTask.PlusMinusDot ? Visibility.Visible : Visibility.Collapsed;
		}

		private void SetBreak()
		{
			if (varianceChart == null)
			{
				Close();
			}

			BreakLabel.Visibility = varianceChart.ChartTask == ChartTask.Contribution ? Visibility.Visible : Visibility.Collapsed;
			PositiveBreak.Visibility = varianceChart.ChartTask == ChartTask.Contribution ? Visibility.Visible : Visibility.Collapsed;
			NegativeBreak.Visibility = varianceChart.ChartTask == ChartTask.Contribution ? Visibility.Visible : Visibility.Collapsed;
		}

		private void PositiveNegativeCheckbox_OnClick(object sender, RoutedEventArgs e)
		{
			if (varianceChart == null)
			{
				Close();
			}

			// Excel calculation and screen updating stay off while the KPI meaning changes. The
			// finally block turns them back on and drops the flag even when the change throws; the
			// exception is only logged.
			doNothide = true;

			ExcelHandlers.ExcelState state = new ExcelHandlers.ExcelState();

			try
			{
				state.DisableCalulationsAndScreenUpdating();
				// The current selection is kept and reselected after the change, so the user ends
				// up where they started.
				dynamic wasSelected = AddinModule.CurrentInstance.ExcelApp.Selection;
				// A checked box means a decrease is good.
				var kpiMeaning = (sender as CheckBox)?.IsChecked == true ? VisualizationLogic.KpiMeaning.NegativeIsGood : VisualizationLogic.KpiMeaning.PositiveIsGood;

				// The change goes to the chart alone when it is standalone or the chart-only
				// option is checked; otherwise it goes to the report looked up by ReportId.
				if (varianceChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
				{
					varianceChart.SetKpiMeaning(kpiMeaning);
				}
				else
				{
					ReportHelpers.GetReportFromId(varianceChart.ReportId).SetKpiMeaning(kpiMeaning);
				}
				
				wasSelected.Select();
			}
			catch (Exception ex)
			{
				LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
			}
			finally
			{
				state.RestoreCalculationsAndScreenUpdating();
				doNothide = false;
			}
		}

		private void AbsoluteLabels_Checked(object sender, RoutedEventArgs e)
		{
			if (varianceChart == null)
			{
				Close();
			}

			doNothide = true;
			dynamic wasSelected = AddinModule.CurrentInstance.ExcelApp.Selection;

			// Acts only when the chart is not already absolute, so re-checking the current state
			// changes nothing. The report-wide call is given false for absolute.
			if (varianceChart.Absolute == false)
			{
				if (varianceChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
				{
					varianceChart.ToggleRelativeAbsolute();
					LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set chart absolute / relative to absolute", varianceChart);
				}
				else
				{
					Report report = ReportHelpers.GetReportFromId(varianceChart.ReportId);
					report.ToggleRelativeAbsolute(false);
					LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report absolute / relative to absolute", report);
				}
			}
			
			wasSelected.Select();
			doNothide = false;
		}

		private void RelativeLabels_Checked(object sender, RoutedEventArgs e)
		{
			if (varianceChart == null)
			{
				Close();
			}

			dynamic wasSelected = AddinModule.CurrentInstance.ExcelApp.Selection;
			doNothide = true;

			// Mirrors the absolute handler: it toggles only when the chart is still absolute, and
			// passes true to the report for relative.
			if (varianceChart.Absolute)
			{
				if (varianceChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
				{
					LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set chart absolute / relative to relative", varianceChart);
					varianceChart.ToggleRelativeAbsolute();
				}
				else
				{
					Report report = ReportHelpers.GetReportFromId(varianceChart.ReportId);
					LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report absolute / relative to relative", report);
					report.ToggleRelativeAbsolute(true);
				}	
			}
			
			wasSelected.Select();
			doNothide = false;
		}

		private void Title_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Dragging the title bar moves the window; only the left button starts the drag.
			if (e.LeftButton == MouseButtonState.Pressed)
				DragMove();
		}

		public Position GetPosition()
		{
			// Coordinates are cast to int, which drops the fraction: Left 140.7 gives 140.
			return new Position {Left = (int)Left, Top = (int)Top};
		}

		private void IfNeededHideHighlight<T>(object sender)
		{
			// Highlights are touched only while a tutorial runs.
			if (Helpers.Helpers.IsTutorialStarted(tutorialController))
			{
				tutorialController.HideHighlight<T>(sender);
			}
		}

		private void PositiveNegativeCheckbox_MouseEnter(object sender, MouseEventArgs e)
		{
		}

		private void MinLimit_OnClick(object sender, RoutedEventArgs e)
		{
			if (varianceChart == null)
			{
				Close();
			}

			// Limits exist only on plus-minus-dot charts; for any other chart the click does
			// nothing.
			PlusMinusDotChart plusMinusDotChart = varianceChart as PlusMinusDotChart;

			if (plusMinusDotChart == null)
			{
				return;
			}

			// While the input box is open, AllowUngroup stays false on a scale-group report, and
			// it is set back to true after the limit is applied or the input is cancelled.
			ScaleGroup scaleGroup = ReportHelpers.GetReportFromId(plusMinusDotChart.ReportId) as ScaleGroup;
			if (scaleGroup != null)
			{
				scaleGroup.AllowUngroup = false;
			}

			string format = plusMinusDotChart.GetFormat();
			// The default is a reference or a number from GetDefaultValue, or null when the limit
			// has no name on the active sheet.
			object defaultvalue = GetDefaultValue(Min, plusMinusDotChart.MinLimit, format);

			// Type 0 asks Excel's InputBox for a formula, so the user can type a number or pick a
			// range.
			dynamic result = AddinModule.CurrentInstance.ExcelApp.InputBox(Localizations.VisualizationSettings.SetMinLimit, Localizations.VisualizationSettings.SelectRange, defaultvalue, Type: 0);

			// InputBox returns false when cancelled.
			if (result is bool || result == null || string.IsNullOrWhiteSpace(result.ToString()))
			{
				if (scaleGroup != null)
				{
					scaleGroup.AllowUngroup = true;
				}
				return;
			}

			// Every '=' is removed before the number test. The reference test below uses the raw
			// result, with its '='.
			string input = result.ToString().Replace("=", string.Empty);
			double? number = Helpers.Helpers.GetNumberFromUserInput(input);
			if (number != null)
			{
				// A minimum limit is always stored as negative: 25 and -25 both become -25.
				dynamic minLimit = Math.Abs(number.Value) * -1;

				if (varianceChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
				{
					LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set min limit to: " + minLimit, plusMinusDotChart);
					plusMinusDotChart.AddMinLimit(minLimit);
				}
				else
				{
					Report report = ReportHelpers.GetReportFromId(plusMinusDotChart.ReportId);
					LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report min limit to: " + minLimit, report);
					report.SetMinLimit(minLimit);
				}
				
			}
			else if (IsValidR1C1Notation(result.ToString()))
			{
				// Reached when the input is not a number but names a range on the active sheet.
				// The sheet prefix is stripped, so '=Sheet1!R2C3' becomes '=R2C3'. Input that is
				// neither a number nor a reference is ignored.
				string r1c1Formula = GetR1C1FormatString(input);

				if (varianceChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
				{
					LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set min limit to range", plusMinusDotChart);
					plusMinusDotChart.AddMinLimitR1C1(r1c1Formula);
				}
				else
				{
					Report report = ReportHelpers.GetReportFromId(plusMinusDotChart.ReportId);
					LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report min limit to range", report);
					report.SetMinLimit(r1c1Formula);
				}	
			}

			// Ungrouping is allowed again on every path past the cancel check, whether or not a
			// value was applied.
			if (scaleGroup != null)
			{
				scaleGroup.AllowUngroup = true;
			}
		}

		private void MaxLimit_MouseEnter(object sender, MouseEventArgs e)
		{
			this.IfNeededHideHighlight<LimitOutliersTutorial>(sender);
		}

		private void MaxLimit_OnClick(object sender, RoutedEventArgs e)
		{
			if (varianceChart == null)
			{
				Close();
			}

			PlusMinusDotChart plusMinusDotChart = varianceChart as PlusMinusDotChart;

			if (plusMinusDotChart == null)
			{
				return;
			}

			// As in MinLimit_OnClick, ungrouping of a scale-group report is blocked while the
			// input box is open.
			ScaleGroup scaleGroup = ReportHelpers.GetReportFromId(plusMinusDotChart.ReportId) as ScaleGroup;
			if (scaleGroup != null)
			{
				scaleGroup.AllowUngroup = false;
			}

			string format = plusMinusDotChart.GetFormat();
			object defaultvalue = GetDefaultValue(Max, plusMinusDotChart.MaxLimit, format);
			dynamic result = AddinModule.CurrentInstance.ExcelApp.InputBox(Localizations.VisualizationSettings.SetMaxLimit, Localizations.VisualizationSettings.SelectRange, defaultvalue, Type: 0);

			if (result is bool || result == null || string.IsNullOrWhiteSpace(result.ToString()))
			{
				if (scaleGroup != null)
				{
					scaleGroup.AllowUngroup = true;
				}
				return;
			}

			string input = result.ToString().Replace("=", string.Empty);
			double? number = Helpers.Helpers.GetNumberFromUserInput(input);

			// The maximum is passed on as the InputBox result itself rather than the parsed
			// number, and its sign is not changed.
			if (number != null)
			{
				if (varianceChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
				{
					LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set chart max limit to: " + result, plusMinusDotChart);
					plusMinusDotChart.AddMaxLimit(result);
				}
				else
				{
					Report report = ReportHelpers.GetReportFromId(plusMinusDotChart.ReportId);
					LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report max limit to: " + result, report);
					report.SetMaxLimit(result.ToString());
				}

				
			}
			else if (IsValidR1C1Notation(result.ToString()))
			{	
				string r1c1Formula = GetR1C1FormatString(input);

				if (varianceChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
				{
					LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set chart max limit to range", plusMinusDotChart);
					plusMinusDotChart.AddMaxLimitR1C1(r1c1Formula);
				}
				else
				{
					Report report = ReportHelpers.GetReportFromId(plusMinusDotChart.ReportId);
					LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report max limit to range", report);
					report.SetMaxLimit(r1c1Formula);
				}
				
			}

			if (scaleGroup != null)
			{
				scaleGroup.AllowUngroup = true;
			}

			// If the limit-outliers tutorial is on its first step, setting a maximum moves it on,
			// even when the input was neither a number nor a reference.
			LimitOutliersTutorial tutorial = tutorialController.GetCurrentTutorial() as LimitOutliersTutorial;

			if (tutorial != null)
			{
				if (tutorial.IsFirstStep)
				{
					tutorial.NextStep();
				}
			}
		}

		private bool IsValidR1C1Notation(string input)
		{
			// Accepts text that starts with '=', contains '!' and contains the active sheet's name
			// anywhere, using a plain substring test.
			string wsName = WorksheetHelpers.GetActiveWorksheetName();
			return input.StartsWith("=") && input.Contains(wsName) && input.Contains("!");
		}

		private string GetR1C1FormatString(string input)
		{
			// Keeps only the part between the first '!' and the next one (or the end), with '='
			// put in front. Text without '!' is returned unchanged.
			if (input.Contains("!"))
			{
				return "=" + input.Split('!')[1];
			}

			return input;
		}

		private object GetDefaultValue(ConditionForExtreme conditionForExtreme, string name, string format)
		{
			string wsName = WorksheetHelpers.GetActiveWorksheetName();
			// check if this related to the current worksheet
			Excel.Name limitName = WorksheetHelpers.GetNameFromActiveWorksheet(name);

			if (limitName == null)
			{
				return null;
			}

			// A name that refers to the active sheet is a range reference, returned as text for
			// the InputBox default. For min limits, the companion name with 'Range' appended holds
			// the reference, so its RefersTo is used instead.
			if (limitName.RefersTo.ToString().Contains(wsName))
			{
				if (name.Contains("MinLimit"))
				{
					Excel.Name rangeName = WorksheetHelpers.GetNameFromActiveWorksheet(name + "Range");

					if (rangeName == null)
					{
						return null;
					}
					object rangeRefersTo = rangeName.RefersTo;

					if (rangeRefersTo == null)
					{
						return null;
					}
					return rangeRefersTo.ToString();
				}
				else
				{
					object refersTo = limitName.RefersTo;

					if (refersTo == null)
					{
						return null;
					}
					return refersTo.ToString();
				}
			}
			else
			{
				// Otherwise the name holds a value. A value of 0 is treated as unset and replaced
				// with a fifth of the most extreme variance value.
				dynamic values = WorksheetHelpers.GetValuesFromNamedRange(name, true);

				if (values == 0)
				{
					dynamic varianceValues = (varianceChart as PlusMinusDotChart).GetVarianceValues();
					int count = varianceValues.GetLength(0);
					double value = 0;

					// Indexes run from 1 to count, matching a 1-based array, and non-double cells
					// are skipped. The scan starts from 0: with Max and values 10, 40, -5 it finds
					// 40 and gives 8; with Min it finds -5 and gives -1; all-negative values under
					// Max leave 0.
					for (int i = 1; i <= count; i++)
					{
						object val = varianceValues[i, 1];

						if (val is double && conditionForExtreme(value, (double)val))
						{
							value = (double)val;
						}
					}

					values = value/5;
				}

				// Symbols are removed from the chart's number format before it is used to format
				// the default.
				format = FormatHelpers.RemoveSymbols(format);
				return values.ToString(format);
			}
		}

		/// <summary>
		/// Strict comparison, so a tie keeps the current extreme. Used as a ConditionForExtreme in
		/// GetDefaultValue, as is Min below.
		/// </summary>
		private bool Max(double currentMax, double value)
		{
			return value > currentMax;
		}

		private bool Min(double currentMin, double value)
		{
			return value < currentMin;
		}

		private void PositiveBreak_OnClick(object sender, RoutedEventArgs e)
		{
			if (varianceChart == null)
			{
				Close();
			}

			// Unlike the negative handler, this one also clears the break tutorial's highlight on
			// click.
			IfNeededHideHighlight<WaterfallBreakTutorial>(sender);
			ContributionChart contributionChart = varianceChart as ContributionChart;

			if (contributionChart == null)
			{
				return;
			}

			// Excel events stay off while the input box is open and the break changes. Every path
			// after this point turns them back on, and the normal path then runs the
			// after-calculate handling once by hand.
			AddinModule.CurrentInstance.ExcelApp.EnableEvents = false;

			ScaleGroup scaleGroup = ReportHelpers.GetReportFromId(contributionChart.ReportId) as ScaleGroup;
			if (scaleGroup != null)
			{
				scaleGroup.AllowUngroup = false;
			}

			double defaultValue = GetDefaultBreakValue(contributionChart, true);
			// The default is formatted with the current culture, so it reads the same way the user
			// types numbers back.
			dynamic result = AddinModule.CurrentInstance.ExcelApp.InputBox(Localizations.VisualizationSettings.SetPositiveBreak, Localizations.VisualizationSettings.SelectRange, defaultValue.ToString(CultureInfo.CurrentCulture));

			// Only a false result counts as cancel; any other result goes on to number parsing.
			if (result is bool && false == (bool)result)
			{
				if (scaleGroup != null)
				{
					scaleGroup.AllowUngroup = true;
				}
				AddinModule.CurrentInstance.ExcelApp.EnableEvents = true;
				return;
			}

			double? number = Helpers.Helpers.GetNumberFromUserInput(result);

			// The positive break is stored as an absolute value: -30 and 30 both give 30.
			if (number != null)
			{
				if (contributionChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
				{
					LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set contribution positive break to: " + Math.Abs(number.Value), contributionChart);
					contributionChart.AddPositiveBreak(Math.Abs(number.Value), false);
				}
				else
				{
					Report report = ReportHelpers.GetReportFromId(contributionChart.ReportId);

					// Report scope reaches every chart only for small-multiples reports; for other
					// reports the break still goes to this chart alone.
					if (report is SmallMultiples)
					{
						LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report contribution positive break to: " + Math.Abs(number.Value), report);
						report.AddPositiveBreak(Math.Abs(number.Value));
					}
					else
					{
						LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set contribution positive break to: " + Math.Abs(number.Value), contributionChart);
						contributionChart.AddPositiveBreak(Math.Abs(number.Value), false);
					}
				}	
			}

			if (scaleGroup != null)
			{
				scaleGroup.AllowUngroup = true;
			}

			AddinModule.CurrentInstance.ExcelApp.EnableEvents = true;
			ExcelHandlers.EventHandlers.AfterCalculateHandler.Handle();

			WaterfallBreakTutorial tutorial = tutorialController.GetCurrentTutorial() as WaterfallBreakTutorial;

			// The waterfall-break tutorial advances only when a number was entered and that
			// tutorial is current.
			if (number != null)
			{
				tutorial?.NextStep();
			}
		}

		private void NegativeBreak_OnClick(object sender, RoutedEventArgs e)
		{
			if (varianceChart == null)
			{
				Close();
			}

			ContributionChart contributionChart = varianceChart as ContributionChart;

			if (contributionChart == null)
			{
				return;
			}

			AddinModule.CurrentInstance.ExcelApp.EnableEvents = false;

			ScaleGroup scaleGroup = ReportHelpers.GetReportFromId(contributionChart.ReportId) as ScaleGroup;
			if (scaleGroup != null)
			{
				scaleGroup.AllowUngroup = false;
			}

			double defaultValue = GetDefaultBreakValue(contributionChart, false);
			dynamic result = AddinModule.CurrentInstance.ExcelApp.InputBox(Localizations.VisualizationSettings.SetNegativeBreak, Localizations.VisualizationSettings.SelectRange, defaultValue.ToString(CultureInfo.CurrentCulture));

			if (result is bool && false == (bool)result)
			{
				if (scaleGroup != null)
				{
					scaleGroup.AllowUngroup = true;
				}
				AddinModule.CurrentInstance.ExcelApp.EnableEvents = true;
				return;
			}

			double? number = Helpers.Helpers.GetNumberFromUserInput(result);

			if (number != null)
			{
				// The negative break is always negative: 30 and -30 both give -30.
				double negativeValue = Math.Abs(number.Value)*-1;

				if (contributionChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
				{
					LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set contribution negative break to: " + negativeValue, contributionChart);
					contributionChart.AddNegativeBreak(negativeValue, false);
				}
				else
				{
					Report report = ReportHelpers.GetReportFromId(contributionChart.ReportId);

					if (report is SmallMultiples)
					{
						LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report contribution negative break to: " + negativeValue, report);
						report.AddNegativeBreak(negativeValue);
					}
					else
					{
						LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set contribution negative break to: " + negativeValue, contributionChart);
						contributionChart.AddNegativeBreak(negativeValue, false);
					}
				}
			}

			if (scaleGroup != null)
			{
				scaleGroup.AllowUngroup = true;
			}

			AddinModule.CurrentInstance.ExcelApp.EnableEvents = true;
			ExcelHandlers.EventHandlers.AfterCalculateHandler.Handle();
		}
		
		private double GetDefaultBreakValue(ContributionChart chart, bool positiveBreak)
		{
			string name = positiveBreak ? chart.PositiveBreak : chart.NegativeBreak;

			// A named break value on the active sheet wins when it is present and non-zero; 0
			// counts as unset.
			if (WorksheetHelpers.GetNameFromActiveWorksheet(name) != null)
			{
				dynamic values = WorksheetHelpers.GetValuesFromNamedRange(name, true);

				if (values != null && values != 0)
				{
					return (double)values;
				}
			}

			// Chart scope derives the default from this chart's cumulative values, and report
			// scope from the report's.
			if (chart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
			{
				ContributionCumulative contributionCumulative = chart.GetContributionCumulative();
				double difference = contributionCumulative.Max - contributionCumulative.Min;

				if (positiveBreak)
				{
					// Max minus 2 times the spread (when the base value is the maximum) or 3 times
					// the spread, then held at or below Min and at or above 0. With Max 100 and
					// Min 80 the spread is 20, giving 60 with factor 2 or 40 with factor 3.
					double newPositiveBreak = contributionCumulative.Max - (contributionCumulative.IsBaseValueMax ? 2 : 3) * difference;

					if (newPositiveBreak > contributionCumulative.Min)
					{
						newPositiveBreak = contributionCumulative.Min;
					}

					if (newPositiveBreak < 0)
					{
						newPositiveBreak = 0;
					}
					
					return newPositiveBreak;
				}
				else
				{
					// Min plus 3 times the spread (when the base value is the maximum) or 2 times
					// the spread, then held at or above Max and at or below 0. With Max -80, Min
					// -100 and factor 2: -100 + 40 = -60, which is inside both bounds.
					double newNegativeBreak = contributionCumulative.Min + (contributionCumulative.IsBaseValueMax ? 3 : 2) * difference; ;

					if (newNegativeBreak < contributionCumulative.Max)
					{
						newNegativeBreak = contributionCumulative.Max;
					}

					if (newNegativeBreak > 0)
					{
						newNegativeBreak = 0;
					}

					return newNegativeBreak;
				}

			}
			else
			{
				ContributionCumulative contributionCumulative = ReportHelpers.GetReportFromId(chart.ReportId).GetCumulativeValue();

				if (positiveBreak)
				{
					// Report scope uses a fixed factor of 2.5: Max 100 and Min 80 give 100 - 50 =
					// 50.
					double newPositiveBreak = contributionCumulative.Max - 2.5*(contributionCumulative.Max - contributionCumulative.Min);

					if (newPositiveBreak > contributionCumulative.Min)
					{
						newPositiveBreak = contributionCumulative.Min;
					}

					if (newPositiveBreak < 0)
					{
						newPositiveBreak = 0;
					}

					return newPositiveBreak;
				}
				else
				{
					// Same rule with 2.5: Max -80 and Min -100 give -100 + 50 = -50.
					double newNegativeBreak = contributionCumulative.Min + 2.5*(contributionCumulative.Max - contributionCumulative.Min);

					if (newNegativeBreak < contributionCumulative.Max)
					{
						newNegativeBreak = contributionCumulative.Max;
					}

					if (newNegativeBreak > 0)
					{
						newNegativeBreak = 0;
					}

					return newNegativeBreak;
				}
			}
		}

		private void PositiveBreak_MouseEnter(object sender, MouseEventArgs e)
		{
			this.IfNeededHideHighlight<WaterfallBreakTutorial>(sender);
		}

		private delegate bool Condition(double value);

		/// <summary>
		/// Signature shared by Max and Min: returns true when value should replace the current
		/// extreme.
		/// </summary>
		private delegate bool ConditionForExtreme(double currentExtreme, double value);
	}
}
