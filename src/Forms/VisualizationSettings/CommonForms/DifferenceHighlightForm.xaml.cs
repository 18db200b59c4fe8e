/*
 * A settings window for the difference highlights of the active chart. On construction, and again
 * through SetDifferenceHighlightFormFields, every control is filled from the highlight that
 * chart.lastSelectedHighlight picks: the highlight selector, the from and to period lists, the
 * optional scenario lists, the KPI meaning, the label checkboxes and the offset checkbox. The
 * change handlers write user edits back in one of two ways. For a standalone chart, or a chart in
 * a report that is not SmallMultiples, the chart is changed directly. For a SmallMultiples report,
 * the report is changed by highlight position so that every visualization follows. The shared
 * initializationInProgress flag keeps handlers from writing back while the code itself is filling
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RalteTra.Constants;
using RalteTra.DataParsing.ColumnTypes;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.Logging;
using RalteTra.Reporting;
using RalteTra.VisualizationLogic;
using RalteTra.VisualizationLogic.DifferenceHighlight;
using static RalteTra.Helpers.ChartHelpers;
using static RalteTra.Helpers.ReportHelpers;

#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable 0067, 0169 // unused members and events, for UI development only

namespace RalteTra.Forms.VisualizationSettings.CommonForms
{
    using CommonControls = RalteTra.Localizations.CommonControls;

    /// <summary>
    ///   Interaction logic for DifferenceHighlightForm.xaml
    /// </summary>
    public partial class DifferenceHighlightForm : IRefreshable, IReturnPosition
    {
        /// <summary>
        /// Property name the combo boxes display. Both the anonymous period items and the
        /// ComboBoxItem instances expose a Content property, so one DisplayMember value serves all
        /// of them.
        /// </summary>
        private const string CONTENT = "Content";

        /// <summary>
        /// The chart being edited. It is replaced when the window becomes visible and by
        /// SetDifferenceHighlightFormFields. Its lastSelectedHighlight index decides which
        /// highlight every control shows and edits.
        /// </summary>
        private Chart chart;

        private readonly ChartSettingsButtons chartSettingsButtons;

        /// <summary>
        /// While true, every change handler returns without touching the chart. Fill methods set it
        /// only when it was false and clear it only in that case. A nested fill therefore never
        /// ends the outer guard early.
        /// </summary>
        private bool initializationInProgress;
        private readonly TutorialController  tutorialController;

        public DifferenceHighlightForm(ChartSettingsButtons chartSettingsButtons, TutorialController tutorialController)
        {
            try
            {
                // Set before InitializeComponent so that selection events raised while the
                // controls load and fill are ignored.
                initializationInProgress = true;
                this.tutorialController = tutorialController;

                this.chartSettingsButtons = chartSettingsButtons;
                InitializeComponent();
                // Positioning reads chartSettingsButtons, so that field has to be assigned before
                // this call.
                RefreshPosition();
                chart = GetActiveChart();

                // SetKpiMeaning selects an item by casting KpiMeaning to an int index. The order
                // of these three items must therefore follow the numeric values of those enum
                // members.
                AddKpiComboItem(CommonControls.IncreaseIsGood, KpiMeaning.PositiveIsGood);
                AddKpiComboItem(CommonControls.IncreaseIsBad, KpiMeaning.NegativeIsGood);
                AddKpiComboItem(CommonControls.IncreaseIsNeutral, KpiMeaning.Neutral);
                // Default selection. SetKpiMeaning overwrites it when the chart has a selected
                // highlight.
                KpiCombobox.SelectedItem = KpiCombobox.Items[0];

                SetDifferenceHighlightFormFields(chart);

                // A chart holds at most two highlights here, so the Add button is hidden once
                // there are two. For example, a count of 2 gives Hidden and a count of 1 gives
                // Visible.
                AddDifferenceHighlight.Visibility = chart.differenceHighlights.Count == 2 ? Visibility.Hidden : Visibility.Visible;

                FormsHelper.SetInteropHelperAndClosingEvent(this);

                initializationInProgress = false;
            }
            catch (Exception e)
            {
                // A failure anywhere above is only logged. The window still exists, possibly with
                // some controls unfilled and the guard flag still set.
                LogHelper.Write(DebugLogger.LogOutput.Exceptions , e.Message );
            }
        }

        /// <summary>
        /// Rebinds the form to the given chart and refills every control from that chart's selected
        /// highlight. The guard is held for the whole refill so none of the resulting selection
        /// events write back.
        /// </summary>
        public void SetDifferenceHighlightFormFields(Chart chart)
        {
            var shouldSwap = false;
            if (!initializationInProgress)
            {
                initializationInProgress = true;
                shouldSwap = true;
            }

            this.chart = chart;

            SetDifferenceHighlightSelector();

            SetFromToPeriod();
            SetFromToScenarios();
            SetKpiMeaning();
            SetAbsoluteRelativeCheckBoxes();
            SetDifferenceHighlightOffsetCheckbox();

            if (shouldSwap)
            {
                initializationInProgress = false;
            }
        }

        /// <summary>
        /// The offset option only applies when the second highlight is selected. Otherwise the
        /// checkbox is collapsed and unchecked, whatever chart.ShouldOffsetDifferenceHighlight
        /// holds.
        /// </summary>
        private void SetDifferenceHighlightOffsetCheckbox()
        {
            var shouldSwap = false;
            if (!initializationInProgress)
            {
                initializationInProgress = true;
                shouldSwap = true;
            }

            var isVisible = chart.IsSecondDifferenceHighlightSelected();
            ShouldOffset.Visibility = isVisible ? Visibility.Visible :Visibility.Collapsed;
            ShouldOffset.IsChecked  = isVisible && chart.ShouldOffsetDifferenceHighlight ;

            if (shouldSwap)
            {
                initializationInProgress = false;
            }
        }

        /// <summary>
        /// Rebuilds the highlight selector from chart.differenceHighlights. Each entry pairs a
        /// display text (Key) with the highlight's index (Value), and
        /// DifferenceCombobox_SelectionChangeCommitted reads that index back.
        /// </summary>
        public void SetDifferenceHighlightSelector()
        {
            DifferenceCombobox.Items.Clear();
            DifferenceCombobox.DisplayMember = "Key";
            DifferenceCombobox.ValueMember = "Value";

            var shouldSwap = false;
            if (!initializationInProgress)
            {
                shouldSwap = true;
                initializationInProgress = true;
            }

            // Entries are numbered by list position, not by index. Highlights with index 3 and 5
            // show as the localized difference label followed by 1 and 2, carrying values 3 and 5.
            var number = 1;
            foreach (var differenceHighlight in chart.differenceHighlights)
            {
                var entry = new KeyValuePair<string , int >(RalteTra.Localizations.Style.Difference + " " + number++ , differenceHighlight.index );

                DifferenceCombobox.Items.Add(entry);
                // Only the entry whose index equals chart.lastSelectedHighlight is selected. If no
                // highlight matches, the selector ends up with no selection.
                if (differenceHighlight.index == chart.lastSelectedHighlight)
                {
                    DifferenceCombobox.SelectedItem = entry;
                }
            }

            if (shouldSwap)
            {
                initializationInProgress = false;
            }
        }

        /// <summary>
        /// Fills the from and to period lists and selects the highlight's current categories. It
        /// returns before clearing anything when there is no selected highlight or
        /// chart.hasDifferenceHighlight is false, so earlier items stay in place.
        /// </summary>
        private void SetFromToPeriod()
        {
            var differenceHighlight = chart?.GetDifferenceHighlight(chart.lastSelectedHighlight);
            if (differenceHighlight == null || !chart.hasDifferenceHighlight)
                return;

            FromCombobox.Items.Clear();
            ToCombobox.Items.Clear();

            var comboEntries = differenceHighlight.GetFromCategoriesComboList();
            AddComboItems(comboEntries , FromCombobox);

            var categories = differenceHighlight.GetToCategoriesComboList();
            AddComboItems(categories , ToCombobox);

            // The entry lists are rebuilt from the combo items rather than taken from
            // comboEntries. Their indexes then match the items one to one, with null where the
            // Fixed header sits, and GetFromIndex and GetToIndex return item indexes.
            var comboEntriesFrom   = GetComboEntriesFromItems(FromCombobox.Items.Cast< object >());
            var comboEntriesTo     = GetComboEntriesFromItems(ToCombobox.Items.Cast< object >());

            FromCombobox.SelectedIndex = differenceHighlight.GetFromIndex( comboEntriesFrom);
            ToCombobox.SelectedIndex   = differenceHighlight.GetToIndex(comboEntriesTo);
        }

        /// <summary>
        /// Reads each item's Tag through dynamic because the items are anonymous objects. The
        /// result has one element per item, in order. Items whose Tag is not a
        /// DifferenceComboEntry, such as the Fixed header with its empty-string Tag, yield null.
        /// </summary>
        private List<DifferenceComboEntry> GetComboEntriesFromItems(IEnumerable<object> items) => items.Select(i => (i as dynamic)?.Tag as DifferenceComboEntry).ToList();

        /// <summary>
        /// Entries are listed as they come until the first Relative entry. At that point a Fixed
        /// header item is inserted, and that entry and every later one are indented by three
        /// spaces. For [A absolute, B relative, C absolute] the list reads A, Fixed, "   B", "
        /// C".
        /// </summary>
        private void AddComboItems(List<DifferenceComboEntry> comboEntries, System.Windows.Forms.ComboBox comboBox)
        {
            var fixedAdded = false;
            var space = "   ";
            // DisplayMember and ValueMember name the Content and Tag properties of the anonymous
            // items added below.
            comboBox.DisplayMember = CONTENT;
            comboBox.ValueMember = "Tag";

            foreach (var entry in comboEntries)
            {
                if (entry.differenceType == DifferenceType.Relative && !fixedAdded)
                {
                    comboBox.Items.Add(new { Content = RalteTra.Localizations.Forms.Fixed, Tag = string.Empty });
                    fixedAdded = true;
                }

                if (fixedAdded)
                {
                    comboBox.Items.Add(new { Content = space + entry.value, Tag = entry });
                }
                else
                {
                    comboBox.Items.Add(new { Content = entry.value, Tag = entry });
                }
            }
        }

        /// <summary>
        /// The scenario lists appear only when the chart supports differences across scenarios.
        /// With them shown, the period combos shrink to 100 so both fit. Without them, the scenario
        /// borders collapse and the period combos widen to 163.
        /// </summary>
        private void SetFromToScenarios()
        {
            if (chart.SupportsDifferenceHighlightOnScenarios())
            {
                var differenceHighlight = chart?.GetDifferenceHighlight(chart.lastSelectedHighlight);

                if (differenceHighlight == null || !chart.hasDifferenceHighlight)
                    return;

                ToScenarioCombobox.DisplayMember = CONTENT;
                // Both scenario lists are cleared and then refilled together, one item per series
                // column.
                ToScenarioCombobox.Items.Clear();

                FromScenarioCombobox.DisplayMember = CONTENT;
                FromScenarioCombobox.Items.Clear();

                var seriesColumns = chart.data.GetSeriesColumns(chart);

                foreach (var serie in seriesColumns)
                {
                    // The named range for a series' header is the chart name joined with the
                    // series header name.
                    AddScenarioComboItem(chart.name + serie.headerName , serie.column , serie.dataColumn );
                }

                ToScenarioBorder.Visibility   = Visibility.Visible;
                FromScenarioBorder.Visibility = Visibility.Visible;

                FromCombobox.Width = 100;
                ToCombobox.Width   = 100;
            }
            else
            {
                ToScenarioBorder.Visibility   = Visibility.Collapsed;
                FromScenarioBorder.Visibility = Visibility.Collapsed;

                FromCombobox.Width = 163;
                ToCombobox.Width   = 163;
            }

        }

        /// <summary>
        /// Builds the display text for one scenario item. It reads the header from the worksheet
        /// named range and falls back to the scenario's own ToString when the range gives null or
        /// whitespace.
        /// </summary>
        private void AddScenarioComboItem(string headerName, SeriesColumn series, Constants.ChartConstant.DataColumn dataColumn)
        {
            dynamic headerValue = WorksheetHelpers.GetValuesFromNamedRange(headerName , false);
            var differenceScenario = new DifferenceScenario(dataColumn, series.scenario, chart);

            string value = headerValue != null && !string.IsNullOrWhiteSpace(headerValue.ToString()) ? headerValue.ToString() : series.scenario.ToString();

            AddScenarioComboItem(value , differenceScenario );
        }

        /// <summary>
        /// The same ComboBoxItem instance goes into both scenario lists, with the scenario stored
        /// as its Tag.
        /// </summary>
        private void AddScenarioComboItem(string content, DifferenceScenario differenceScenario)
        {
            var item = new ComboBoxItem
            {
                Content = content,
                Tag = differenceScenario.scenario,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment   = VerticalAlignment.Center
            };

            FromScenarioCombobox.Items.Add(item);
            ToScenarioCombobox.Items.Add(item);

            // Selection is set as each item is added. If several series share the highlight's from
            // or to scenario, the last one added ends up selected.
            var highlight = chart.GetDifferenceHighlight(chart.lastSelectedHighlight);

            if (highlight != null)
            {
                if (highlight.from.differenceScenario == differenceScenario.scenario)
                {
                    FromScenarioCombobox.SelectedItem = item;
                }

                if (highlight.to.differenceScenario == differenceScenario.scenario)
                {
                    ToScenarioCombobox.SelectedItem = item;
                }
            }
        }

        private void AddKpiComboItem(string itemText , KpiMeaning kpiMeaning)
        {
            // Set on every call with the same value, which has no further effect after the first
            // item.
            KpiCombobox.DisplayMember = CONTENT;

            var item = new ComboBoxItem
            {
                Content = itemText,
                Tag = kpiMeaning,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Center,
            };

            KpiCombobox.Items.Add(item);
        }

        /// <summary>
        /// Maps the highlight's ShowLabel onto the two checkboxes, the inverse of
        /// GetShowDifferenceLabel. Any value other than Absolute, Relative or Both clears both
        /// checkboxes.
        /// </summary>
        private void SetAbsoluteRelativeCheckBoxes()
        {
            switch (chart.GetDifferenceHighlight(chart.lastSelectedHighlight).ShowLabel)
            {
                case ShowDifferenceLabel.Absolute :
                    AbsoluteLabelsCheckbox.IsChecked = true;
                    RelativeLabelsCheckbox.IsChecked = false;
                    break;

                case ShowDifferenceLabel.Relative :
                    AbsoluteLabelsCheckbox.IsChecked = false;
                    RelativeLabelsCheckbox.IsChecked = true;
                    break;

                case ShowDifferenceLabel.Both :
                    AbsoluteLabelsCheckbox.IsChecked = true;
                    RelativeLabelsCheckbox.IsChecked = true;
                    break;

                default :
                    AbsoluteLabelsCheckbox.IsChecked = false;
                    RelativeLabelsCheckbox.IsChecked = false;
                    break;
            }
        }

        /// <summary>
        /// Removes the selected highlight. In a SmallMultiples report it is removed by position
        /// across the whole report; otherwise it is removed from the chart by index. A slot is then
        /// free, so the Add button becomes visible again and the window hides.
        /// </summary>
        private void DeleteDiffHighlight_Click(object sender, RoutedEventArgs e)
        {
            if (chart.IsStandaloneChart)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction , "Delete chart difference highlight" , chart);
                chart.DeleteDifferenceHighlight(chart.lastSelectedHighlight);
            }
            else
            {
                var visibleReport = GetReportFromId(chart.ReportId);
                if (visibleReport is SmallMultiples)
                {
                    LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction , "Delete report difference highlight" , visibleReport);
                    var position = chart.GetDifferenceHighlightPositionFromIndex(chart.lastSelectedHighlight);
                    visibleReport.DeleteDifferenceHighlightAtPosition(position);
                }
                else
                {
                    LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction , "Delete chart difference highlight" , chart);
                    chart.DeleteDifferenceHighlight(chart.lastSelectedHighlight);
                }
            }

            AddDifferenceHighlight.Visibility = Visibility.Visible;
            Hide();
        }

        /// <summary>
        /// Adds a highlight. The number and position are taken from the chart before branching, but
        /// the SmallMultiples path lets the report add its highlight without them.
        /// </summary>
        private void AddDiffHighlight_Click(object sender, RoutedEventArgs e)
        {
            var differenceNumber = chart.GetDifferenceNumber();
            var position = chart.GetDifferencePosition();

            if (chart.IsStandaloneChart)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction , "Add chart difference highlight" , chart);
                chart.CreateDifferenceHighlight(differenceNumber, position);
                chart.AddDifferenceHighlight(differenceNumber);
            }
            else
            {
                var visibleReport = GetReportFromId(chart.ReportId);
                if (visibleReport is SmallMultiples)
                {
                    LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction , "Add report difference highlight" , visibleReport);
                    visibleReport.AddDifferenceHighlight();
                }
                else
                {
                    LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction , "Add chart difference highlight" , chart);
                    chart.CreateDifferenceHighlight(differenceNumber, position);
                    chart.AddDifferenceHighlight(differenceNumber);
                }
            }

            // Refreshes the selector, then the Add button visibility for the new count, then every
            // field for the selected highlight.
            SetDifferenceHighlightSelector();
            AddDifferenceHighlight.Visibility = chart.differenceHighlights.Count == 2 ? Visibility.Hidden : Visibility.Visible;
            SetDifferenceHighlightFormFields(chart);
        }

        /// <summary>
        /// Reacts to a new from period. The Fixed header is not a real choice: when it is picked,
        /// recognized by its null entry and localized Content, the selection is moved back to the
        /// highlight's current from index instead of changing anything.
        /// </summary>
        private void FromCombobox_SelectionChanged(object sender, EventArgs e)
        {
            if (!initializationInProgress)
            {
                var comboBoxItems = GetComboEntriesFromItems(FromCombobox.Items.Cast<object>());
                var selectedEntry = (FromCombobox.SelectedItem as dynamic)?.Tag as DifferenceComboEntry;

                if (selectedEntry == null && (FromCombobox.SelectedItem as dynamic)?.Content == RalteTra.Localizations.Forms.Fixed)
                {
                    var differenceHighlight = chart.GetDifferenceHighlight(chart.lastSelectedHighlight);
                    FromCombobox.SelectedIndex = differenceHighlight.GetFromIndex( comboBoxItems);
                }
                else
                {
                    DifferencePeriodChanged(comboBoxItems, selectedEntry, true);
                }
            }
        }

        /// <summary>
        /// Mirror of the from handler for the to period list, passing false so the change applies
        /// to the end of the difference.
        /// </summary>
        private void ToCombobox_SelectionChanged(object sender, EventArgs e)
        {
            if (!initializationInProgress)
            {
                var comboBoxItems = GetComboEntriesFromItems(ToCombobox.Items.Cast<object>());
                var selectedEntry = (ToCombobox.SelectedItem as dynamic)?.Tag as DifferenceComboEntry;

                if (selectedEntry == null && (ToCombobox.SelectedItem as dynamic)?.Content == RalteTra.Localizations.Forms.Fixed)
                {
                    var differenceHighlight = chart.GetDifferenceHighlight(chart.lastSelectedHighlight);
                    ToCombobox.SelectedIndex = differenceHighlight.GetToIndex( comboBoxItems);
                }
                else
                {
                    DifferencePeriodChanged(comboBoxItems, selectedEntry, false);
                }
            }
        }

        /// <summary>
        /// Applies a chosen period to the selected highlight, then pushes the highlight parameters.
        /// A null entry list or a null selected entry changes nothing.
        /// </summary>
        private void DifferencePeriodChanged(List<DifferenceComboEntry> comboBoxItems, DifferenceComboEntry selectedEntry, bool isFromCombo)
        {
            if (comboBoxItems == null || selectedEntry == null)
            {
                return;
            }

            var differenceHighlight = chart.GetDifferenceHighlight(chart.lastSelectedHighlight);

            if (chart.IsStandaloneChart)
            {
                differenceHighlight.HandleCategoryComboChange(selectedEntry, comboBoxItems, isFromCombo, chart.lastSelectedHighlight);
            }
            else
            {
                var visibleReport = GetReportFromId(chart.ReportId);
                if (visibleReport is SmallMultiples)
                {
                    // The highlight in the same slot of every visualization of the report changes.
                    for (var i = 0; i < visibleReport.NumberOfVisualizations; i++)
                    {
                        var visualization = visibleReport.GetVisualization(i);
                        // The position comes from the active chart, so each visualization is
                        // updated at the same slot as the highlight being edited.
                        var position = chart.GetDifferenceHighlightPositionFromIndex(chart.lastSelectedHighlight);
                        var diffHighlight = visualization.GetDifferenceHighlightFromPosition(position);

                        // Visualizations with no highlight at that position are skipped.
                        if (diffHighlight != null)
                        {
                            diffHighlight.HandleCategoryComboChange(selectedEntry, comboBoxItems, isFromCombo, chart.lastSelectedHighlight);
                        }
                    }
                }
                else
                {
                    differenceHighlight.HandleCategoryComboChange(selectedEntry, comboBoxItems, isFromCombo, chart.lastSelectedHighlight);
                }
            }

            // The text only labels the log entry; the same update runs for category and scenario
            // changes.
            HandleDifferenceParameterChange("category");
        }

        /// <summary>
        /// Handles either label checkbox. The combined state is computed once and stored on the
        /// highlight, or on every visualization by position in a SmallMultiples report.
        /// </summary>
        private void AbsoluteRelativeLabelsChange(object sender, RoutedEventArgs e)
        {
            if (initializationInProgress )
                return;

            var showDifferenceLabel = GetShowDifferenceLabel();
            var differenceHighlight = chart.GetDifferenceHighlight(chart.lastSelectedHighlight);

            if (chart.IsStandaloneChart)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction , "Change charts difference highlight label to " + showDifferenceLabel , chart);
                differenceHighlight.ShowLabel = showDifferenceLabel;

                // In the standalone branch only, a running difference highlight tutorial is
                // completed once absolute labels are on, alone or together with relative labels.
                if (RalteTra.Helpers.Helpers.IsTutorialStarted(tutorialController) && (showDifferenceLabel == ShowDifferenceLabel.Absolute || showDifferenceLabel == ShowDifferenceLabel.Both))
                {
                    tutorialController.HideHighlight<DifferenceHighlightTutorial>(sender);
                    tutorialController.CompleteTutorial<DifferenceHighlightTutorial>();
                }
            }
            else
            {
                var visibleReport = GetReportFromId(chart.ReportId);
                if (visibleReport is SmallMultiples)
                {
                    LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Change report difference highlight label to " + showDifferenceLabel, visibleReport);

                    var position = chart.GetDifferenceHighlightPositionFromIndex(chart.lastSelectedHighlight);
                    visibleReport.SetShowDifferenceLabel(showDifferenceLabel, position);
                }
                else
                {
                    LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Change charts difference highlight label to " + showDifferenceLabel, chart);
                    differenceHighlight.ShowLabel = showDifferenceLabel;
                }
            }
        }

        /// <summary>
        /// Combines the two checkboxes into one value. Any checkbox whose IsChecked is null fails
        /// every test and gives None; for example, Absolute null with Relative true also returns
        /// None.
        /// </summary>
        private ShowDifferenceLabel GetShowDifferenceLabel()
        {
            if (AbsoluteLabelsCheckbox.IsChecked == true && RelativeLabelsCheckbox.IsChecked == true)
                return ShowDifferenceLabel.Both;

            if (AbsoluteLabelsCheckbox.IsChecked == true && RelativeLabelsCheckbox.IsChecked == false)
                return ShowDifferenceLabel.Absolute;

            if (AbsoluteLabelsCheckbox.IsChecked == false && RelativeLabelsCheckbox.IsChecked == true)
                return ShowDifferenceLabel.Relative;

            return ShowDifferenceLabel.None;
        }

        private void SetKpiMeaning()
        {
            var differenceHighlight = chart.GetDifferenceHighlight(chart.lastSelectedHighlight);
            if (differenceHighlight == null)
                return;

            // The enum value is used directly as the item index, which depends on the item order
            // set in the constructor.
            KpiCombobox.SelectedIndex = (int) differenceHighlight.KpiMeaning;
        }

        /// <summary>
        /// Current window position truncated to whole pixels.
        /// </summary>
        public Position GetPosition()
        {
            return new Position
            {
                Left = (int) Left,
                Top = (int) Top
            };
        }

        /// <summary>
        /// Places the window beside the settings buttons: Width plus 5 pixels to the left of their
        /// position, or 40 pixels to the right. For Left 800 and Width 300 that gives 495 or 840.
        /// The window is then lifted to keep its bottom 50 pixels above the virtual screen height:
        /// with height 1080, Height 400 and Top 800, Top becomes 630. An auto-sized (NaN) Height
        /// skips this.
        /// </summary>
        public void RefreshPosition()
        {
            var position = chartSettingsButtons.GetDifferenceHighlightPosition();
            var isShownOnTheLeft = chartSettingsButtons?.IsShownOnTheLeft ?? false;

            Left = isShownOnTheLeft ? position.Left - Width - 5 : position.Left + 40;
            Top = position.Top;

            if (!double.IsNaN(Height) && Top + Height > SystemParameters.VirtualScreenHeight - 50)
            {
                Top = SystemParameters.VirtualScreenHeight - Height - 50;
            }
        }

        /// <summary>
        /// Each time the window is shown it rebinds to the active chart, rebuilds the selector and
        /// repositions. The other fields are not refilled here.
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.Events , "Difference highlight form visible changed");

            if (Visibility == Visibility.Visible)
            {
                chart = GetActiveChart();
                SetDifferenceHighlightSelector();
                RefreshPosition();
            }
        }

        /// <summary>
        /// Reads the active chart again into a local, so the change targets whichever chart is
        /// active now rather than the chart field. Returns when there is no chart or the selected
        /// item is not a ComboBoxItem.
        /// </summary>
        private void KpiCombobox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (initializationInProgress)
                return;

            var chart = ChartHelpers.GetActiveChart();
            if (chart == null)
                return;

            if (!(KpiCombobox.SelectedItem is ComboBoxItem comboBoxItem))
                return;

            // The Tag was set from a KpiMeaning in AddKpiComboItem, so this unboxing cast matches.
            var kpiMeaning = (KpiMeaning) comboBoxItem.Tag;

            if (chart.IsStandaloneChart)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Change chart difference highlight kpi meaning to " + kpiMeaning, chart);
                chart.SetDifferenceHighlightKpiMeaning(kpiMeaning, chart.lastSelectedHighlight);
            }
            else
            {
                var visibleReport = GetReportFromId(chart.ReportId);
                if (visibleReport is SmallMultiples)
                {
                    LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Change report difference highlight kpi meaning to " + kpiMeaning, visibleReport);
                    var position = chart.GetDifferenceHighlightPositionFromIndex(chart.lastSelectedHighlight);
                    visibleReport.SetDifferenceHighlightKpiMeaning(kpiMeaning, position);
                }
                else
                {
                    LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Change chart difference highlight kpi meaning to " + kpiMeaning, chart);
                    chart.SetDifferenceHighlightKpiMeaning(kpiMeaning, chart.lastSelectedHighlight);
                }
            }
        }

        /// <summary>
        /// Lets the title area drag the window while the left button is held.
        /// </summary>
        private void Title_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        /// <summary>
        /// Applies the from scenario to the currently selected highlight.
        /// </summary>
        private void FromScenarioCombobox_OnSelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!initializationInProgress)
            {
                DifferenceScenarioChanged(true, chart.lastSelectedHighlight);
            }
        }

        /// <summary>
        /// Applies the to scenario to the currently selected highlight.
        /// </summary>
        private void ToScenarioCombobox_OnSelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!initializationInProgress)
            {
                DifferenceScenarioChanged(false, chart.lastSelectedHighlight);
            }
        }

        /// <summary>
        /// The highlight reads both scenario combos itself. The flag tells it which side changed.
        /// No highlight at that number means nothing changes.
        /// </summary>
        private void DifferenceScenarioChanged(bool isFromScenario, int number)
        {
            var differenceHighlight = chart?.GetDifferenceHighlight(number);

            if (differenceHighlight == null)
                return;

            differenceHighlight.HandleDifferenceScenarioChange(isFromScenario, FromScenarioCombobox, ToScenarioCombobox);
            HandleDifferenceParameterChange("scenario");
        }

        /// <summary>
        /// Pushes the selected highlight's parameters to the chart. In a SmallMultiples report, the
        /// active chart's highlight at that position is passed, together with the position, to the
        /// whole report.
        /// </summary>
        private void HandleDifferenceParameterChange(string paramaterChanged)
        {
            if (chart.IsStandaloneChart)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction , "Change difference highlight " + paramaterChanged , chart);
                chart.SetDifferenceHighlightParameters( chart.lastSelectedHighlight );
            }
            else
            {
                var visibleReport = GetReportFromId(chart.ReportId);
                if (visibleReport is SmallMultiples)
                {
                    LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction , "Change report difference highlight " + paramaterChanged , visibleReport );
                    var position = chart.GetDifferenceHighlightPositionFromIndex( chart.lastSelectedHighlight );
                    var diffHighlight = chart.GetDifferenceHighlightFromPosition(position);

                    visibleReport.SetDifferenceHighlightParameters( diffHighlight, position );
                }
                else
                {
                    LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction , "Change difference highlight " + paramaterChanged , chart );
                    chart.SetDifferenceHighlightParameters( chart.lastSelectedHighlight );
                }
            }
        }

        /// <summary>
        /// Switches which highlight the form edits. The new index is stored on the chart, then
        /// every control is refilled from that highlight.
        /// </summary>
        private void DifferenceCombobox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (initializationInProgress)
                return;

            var selectedHighlight = (KeyValuePair<string , int>)DifferenceCombobox.SelectedItem;
            chart.lastSelectedHighlight = selectedHighlight.Value;

            SetFromToPeriod();
            SetFromToScenarios();
            SetKpiMeaning();
            SetAbsoluteRelativeCheckBoxes();
            // The selector is rebuilt last among the lists so that its selection matches the new
            // lastSelectedHighlight.
            SetDifferenceHighlightSelector();
            SetDifferenceHighlightOffsetCheckbox();
        }

        /// <summary>
        /// Toggles the offset setting. Standalone and non-SmallMultiples charts change on the chart
        /// itself; a SmallMultiples report applies it report-wide without a highlight position.
        /// </summary>
        private void ShouldOffset_Changed(object sender, RoutedEventArgs e)
        {
            if (initializationInProgress)
                return;

            if (chart.IsStandaloneChart)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction , "Change difference highlight offset " , chart );
                chart.ChangeShouldOffsetDifferenceHighlight(ShouldOffset.IsChecked == true );
            }
            else
            {
                var visibleReport = GetReportFromId(chart.ReportId);
                if (visibleReport is SmallMultiples)
                {
                    LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction , "Change report difference highlight offset " , visibleReport );
                    (visibleReport as SmallMultiples)?.ChangeShouldOffsetDifferenceHighlight(ShouldOffset.IsChecked == true );
                   
                }
                else
                {
                    LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction , "Change difference highlight offset " , chart );
                    chart.ChangeShouldOffsetDifferenceHighlight(ShouldOffset.IsChecked == true );
                }
            }
        }
    }
}

#pragma warning restore IDE1006 // Naming Styles
#pragma warning restore 0067, 0169
