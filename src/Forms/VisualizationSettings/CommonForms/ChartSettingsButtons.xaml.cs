/*
 * Runs a small floating WPF toolbar beside the active Excel chart, whose buttons each open one
 * companion window: type-specific settings, styles, move, difference highlight or data editor.
 * Companion windows are created on first use and cached in fields. ShowClickedWindowAndHideRest
 * keeps at most one of them open: clicking the button of an open window hides it, otherwise all
 * are hidden, the chosen one is shown and its button is shaded grey. RefreshPosition places the
 * toolbar from the chart's parent geometry, flips it to the chart's left when a settings window
 * would not fit on the right, and repositions the open companion. Tutorial steps are advanced or
 * stopped as windows open and close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using RalteTra.Forms.VisualizationSettings.ChartSpecificForms;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Reporting;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.VisualizationSettings.CommonForms
{
    public partial class ChartSettingsButtons : Window, IReturnPosition
    {
        /// <summary>
        /// Set only by RefreshPosition: true when the toolbar was placed to the left of the chart
        /// instead of the right.
        /// </summary>
        public bool IsShownOnTheLeft { get; private set; }

        /// <summary>
        /// Lazily created companion windows, kept for reuse so later clicks toggle the same
        /// instance; each stays null until its button is first clicked.
        /// </summary>
        private VarianceSettings varianceSettings;
        private TimeAndStructureSettings timeAndStructureSettings;
        private PartToWholeSettings partToWholeSettings;
        private ButterflySettings butterflySettings;
        private ChartStyles chartStyles;
        private MoveChart moveChart;
        /// <summary>
        /// Holds whichever form GetSettingsForm last returned, so it refers to one of the four
        /// type-specific settings fields above, or is null.
        /// </summary>
        private Window settingsForm;
        private DifferenceHighlightForm diffHighlightForm;
        private ChartDataEditorForm dataEditorForm;
        /// <summary>
        /// True only while a click handler is running, so DoNotHide reports true while windows are
        /// being hidden and shown.
        /// </summary>
        private bool doNotHide;

        public readonly Chart chart;
        private readonly TutorialController tutorialController;

        /// <summary>
        /// True if this toolbar or any created settings, styles or data editor window asks not to
        /// be hidden; forms still null are skipped. The move and difference-highlight windows are
        /// not consulted.
        /// </summary>
        public bool DoNotHide
        {
            get
            {
                var result = doNotHide;

                if (chartStyles != null)
                    result = result || chartStyles.doNothide;

                if (varianceSettings != null)
                    result = result || varianceSettings.DoNotHide;

                if (timeAndStructureSettings != null)
                    result = result || timeAndStructureSettings.DoNotHide;

                if (partToWholeSettings != null)
                    result = result || partToWholeSettings.DoNotHide;
                
                if (butterflySettings != null)
                    result = result || butterflySettings.DoNotHide;

                if (dataEditorForm != null)
                    result = result || dataEditorForm.DoNotHide;

                return result;
            }
        }

        public ChartSettingsButtons(Chart chart, TutorialController tutorialController)
        {
            this.tutorialController = tutorialController;
            InitializeComponent();
            this.chart = chart;

            var moveChartButtonMargin = MoveChartButton.Margin;
            // With the difference-highlight button shown, the move and edit-data buttons shift
            // down one 39-unit slot (78 to 117, 117 to 156). These margins also feed
            // GetPositionFromButton, so tutorial positions follow the layout.
            moveChartButtonMargin.Top = chart.ShouldShowDifferenceHighlightButton() ? 117 : 78;
            MoveChartButton.Margin = moveChartButtonMargin;

            var editDataButtonMargin = EditDataButton.Margin;
            editDataButtonMargin.Top = chart.ShouldShowDifferenceHighlightButton() ? 156 : 117;
            EditDataButton.Margin = editDataButtonMargin;

            // With no active chart the window closes itself inside the constructor, and the
            // interop and closing-event setup is skipped.
            if (HideFormIfChartNotActive())
                return;

            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        /// <summary>
        /// Returns true after hiding every companion window and closing this toolbar when Excel has
        /// no active chart or chart is null; callers must stop on true.
        /// </summary>
        private bool HideFormIfChartNotActive()
        {
            if (ChartIsNotSelected() || chart == null)
            {
                HideAllWindows();
                Close();
                return true;
            }

            return false;
        }

        private bool ChartIsNotSelected()
        {
            if (ChartHelpers.GetActiveChart() == null)
            {
                return true;
            }

            return false;
        }

        // ------------------------------------------------ //
        // Chart Settings button
        // ------------------------------------------------ //
        public void ChartSettings_Click(object sender, RoutedEventArgs e)
        {
            // Any pending chart move is cancelled before another window opens.
            doNotHide = true;
            AddinModule.CurrentInstance.ChartMover.CancelMove();
            
            // For a chart type GetSettingsForm does not recognise, the result is varianceSettings,
            // which may be null, and then nothing is shown.
            settingsForm = GetSettingsForm();
            if (settingsForm != null) 
                ShowClickedWindowAndHideRest(settingsForm, ChartSettingsButton);

            doNotHide = false;
        }

        // ------------------------------------------------ //
        // Chart Styles button
        // ------------------------------------------------ //
        private void ChartStyles_Click(object sender, RoutedEventArgs e)
        {
            doNotHide = true;
            AddinModule.CurrentInstance.ChartMover.CancelMove();

            if (chartStyles == null)
                chartStyles = new ChartStyles(this, tutorialController);
            
            // Positioned before showing so the window opens next to the toolbar's current place.
            chartStyles.RefreshPosition();
            ShowClickedWindowAndHideRest(chartStyles, ChartStylesButton);

            doNotHide = false;
        }

        private void MoveChart_Click(object sender, RoutedEventArgs e)
        {
            doNotHide = true;

            if (moveChart == null)
                moveChart = new MoveChart(this);

            // The move is cancelled only when the toggle leaves the move window hidden; opening it
            // does not cancel anything.
            ShowClickedWindowAndHideRest(moveChart, MoveChartButton);
            if (moveChart.Visibility == Visibility.Hidden)
                AddinModule.CurrentInstance.ChartMover.CancelMove();

            doNotHide = false;
        }

        private void EditDataButton_Click(object sender, RoutedEventArgs e)
        {
            doNotHide = true;
            AddinModule.CurrentInstance.ChartMover.CancelMove();
            
            if (dataEditorForm == null)
                dataEditorForm = new ChartDataEditorForm(this);

            LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Open chart data editor", chart);
            ShowClickedWindowAndHideRest(dataEditorForm, EditDataButton);
            // Unlike the styles and settings windows, the editor is positioned after it is shown.
            dataEditorForm.RefreshPosition();

            doNotHide = false;
        }

        private void DifferenceHighlight_Click(object sender, RoutedEventArgs e)
        {
            // Read up front but used only when a new highlight has to be created below.
            int number = chart.GetDifferenceNumber();
            int position = chart.GetDifferencePosition();

            // A highlight is created only when the form is not open and the chart has none yet.
            // Small-multiples report charts add it at report level; standalone charts and charts
            // of other reports create and add it on the chart itself.
            if ((diffHighlightForm == null || diffHighlightForm.Visibility != Visibility.Visible))
            {
                if (!chart.hasDifferenceHighlight)
                {
                    if (chart.IsStandaloneChart)
                    {
                        LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Add chart difference highlight", chart);
                        chart.CreateDifferenceHighlight(number, position);
                        chart.AddDifferenceHighlight(number);
                    }
                    else
                    {
                        var report = ReportHelpers.GetReportFromId(chart.ReportId);
                        if (report is SmallMultiples)
                        {
                            LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Add report difference highlight", report);
                            report.AddDifferenceHighlight();
                        }
                        else
                        {
                            LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Add chart difference highlight", chart);
                            chart.CreateDifferenceHighlight(number, position);
                            chart.AddDifferenceHighlight(number);
                        }
                    }
                }
            }
                
            // If the chart still has no highlight, the form is not opened and doNotHide is left
            // untouched.
            if (!chart.hasDifferenceHighlight)
                return;

            doNotHide = true;
            AddinModule.CurrentInstance.ChartMover.CancelMove();

            if (diffHighlightForm == null)
            {
                diffHighlightForm = new DifferenceHighlightForm(this, tutorialController);
                // Subscribed once, at creation: whenever the form becomes hidden, by any path, all
                // button shading is cleared.
                diffHighlightForm.IsVisibleChanged += (o, isVisibleArgs) => { if (!((bool)isVisibleArgs.NewValue)) ClearButtonBackgrounds(); };
            }
            else
            {
                // A reused form is refilled from the chart's current highlight state before being
                // toggled.
                diffHighlightForm.SetDifferenceHighlightFormFields(chart);
            }
            
            ShowClickedWindowAndHideRest(diffHighlightForm, DiffHighlightButton);
            // Re-placing the toolbar also repositions the first visible companion, here the form
            // just shown.
            RefreshPosition();

            // Checked after showing, when the form is already visible;
            // ShouldShowTheNextTutorialStep returns true for a visible DifferenceHighlightForm so
            // this step can still advance. The waterfall break tutorial is excluded here.
            if (ShouldShowTheNextTutorialStep(diffHighlightForm) &&
                diffHighlightForm is IReturnPosition &&
                !(tutorialController.GetCurrentTutorial() is WaterfallBreakTutorial))
                tutorialController.NextStep(diffHighlightForm);

            doNotHide = false;
        }

        /// <summary>
        /// Toggles selectedWindow: hides it if open, otherwise closes every other companion and
        /// opens it, advancing the tutorial where the current step expects this click.
        /// </summary>
        private void ShowClickedWindowAndHideRest(Window selectedWindow, Button clickedButton)
        {
            if (HideFormIfChartNotActive())
                return;

            ClearButtonBackgrounds();

            // A second click on the open window closes it and stops the tutorial unless it is
            // multi-step.
            if (selectedWindow.Visibility == Visibility.Visible)
            {
                selectedWindow.Hide();
                if (!(tutorialController.GetCurrentTutorial() is MultiStepTutorial))
                    tutorialController?.StopTutorial();
            }
            else
            {
                // Hiding everything first keeps only one companion open; it may also stop some
                // tutorials, so the tutorial read below is what remains afterwards.
                HideAllWindows();
                if (ShouldShowTheNextTutorialStep(selectedWindow))
                {
                    var clickedWindow = selectedWindow as IReturnPosition;
                    var currentTutorial = tutorialController.GetCurrentTutorial();
                    // Two-step tutorials advance with the clicked window as anchor; multi-step
                    // tutorials advance unless one of the excluded steps below applies.
                    if (clickedWindow != null && currentTutorial is TwoStepTutorial)
                        tutorialController.NextStep(clickedWindow);
                    else if (currentTutorial is MultiStepTutorial)
                    {
                        MultiStepTutorial currentMultiStepTutorial = currentTutorial as MultiStepTutorial;

                        if (currentMultiStepTutorial is ScaleChartsTutorial)
                        {
                            // do nothing; ScaleChartsTutorial is correctly handled
                        }
                        else if (currentMultiStepTutorial is WaterfallBreakTutorial && 
                            (currentMultiStepTutorial.CurrentStep?.Name == "Step4" || currentMultiStepTutorial.CurrentStep?.Name == "Step7"))
                        {
                            // do nothing because this click activated the next step inside DifferenceHighlight_Click, and we don't want wrong footprints
                        }
                        else if (currentMultiStepTutorial is InsertEmbeddedChartTutorial && currentMultiStepTutorial.CurrentStep?.Name == "Step3.1")
                        {
                            // do nothing because moving the chart is a join step
                        }
                        else
                            currentMultiStepTutorial.NextStep();
                    }
                }
                
                selectedWindow.Show();
                // Height is NaN while the window sizes itself, and then no clamp is applied.
                if (!double.IsNaN(selectedWindow.Height)) 
                {
                    //if settings aren't opened at the first try, but rather after close and open again
                    if (selectedWindow.Top + selectedWindow.Height > SystemParameters.VirtualScreenHeight - 50)
                        selectedWindow.Top = SystemParameters.VirtualScreenHeight - selectedWindow.Height - 50;
                }

                selectedWindow.Activate();
                // Grey shading marks the button of the open window; ClearButtonBackgrounds
                // restores white.
                clickedButton.Background = new SolidColorBrush(Color.FromRgb(216, 216, 216));
            }
        }

        /// <summary>
        /// True when a tutorial is running and the window is not yet visible, or the window is a
        /// DifferenceHighlightForm whether or not it is visible.
        /// </summary>
        private bool ShouldShowTheNextTutorialStep(Window selectedWindow)
        {
            return Helpers.Helpers.IsTutorialStarted(tutorialController) && (selectedWindow.Visibility != Visibility.Visible || 
                   ((selectedWindow is DifferenceHighlightForm) && selectedWindow.Visibility == Visibility.Visible));
        }

        /// <summary>
        /// Excel-version nudge added to the toolbar's Top: 4 for Excel 2013, 7 for Excel 2016, 0
        /// otherwise.
        /// </summary>
        private int GetTopPositionCorrection()
        {
            if (Helpers.Helpers.IsExcel2013())
                return 4;
            else if (Helpers.Helpers.IsExcel2016())
                return 7;
            else
                return 0;
        }

        /// <summary>
        /// Hides every created, visible companion, then stops two-step tutorials other than
        /// MoveChartTutorial, and InsertEmbeddedChartTutorial when it is at step Step3.2.
        /// </summary>
        public void HideAllWindows()
        {
            List<Window> windows = new List<Window>();

            windows.Add(chartStyles);
            windows.Add(moveChart);
            windows.Add(settingsForm);
            windows.Add(diffHighlightForm);
            windows.Add(dataEditorForm);

            foreach (var window in windows.Where(window => window != null && window.IsVisible))
                window.Hide();

            var currentTutorial = tutorialController.GetCurrentTutorial();
            if (((currentTutorial is TwoStepTutorial) && !(currentTutorial is MoveChartTutorial)) ||
                (currentTutorial is MultiStepTutorial && currentTutorial is InsertEmbeddedChartTutorial && (currentTutorial as InsertEmbeddedChartTutorial).CurrentStep?.Name == "Step3.2"))
                tutorialController?.StopTutorial();
        }

        /// <summary>
        /// Resets all five buttons to white, including the difference-highlight button while it is
        /// collapsed.
        /// </summary>
        public void ClearButtonBackgrounds()
        {
            List<Button> Buttons = new List<Button>();

            Buttons.Add(MoveChartButton);
            Buttons.Add(ChartSettingsButton);
            Buttons.Add(ChartStylesButton);
            Buttons.Add(DiffHighlightButton);
            Buttons.Add(EditDataButton);

            foreach (var button in Buttons)
            {
                button.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            }
        }

        /// <summary>
        /// Returns the cached settings form matching the chart's type, creating it on first use and
        /// refreshing its position each time.
        /// </summary>
        private Window GetSettingsForm()
        {
            if (chart is VarianceChart)
            {
                var form = varianceSettings ?? (varianceSettings = new VarianceSettings(this, tutorialController));
                form.RefreshPosition();
                return form;
            }
            else if (chart is TimeAndStructureChart)
            {
                var form = timeAndStructureSettings ?? (timeAndStructureSettings = new TimeAndStructureSettings(this, tutorialController));
                form.RefreshPosition();
                return form;
            }
            else if (chart is PartToWholeChart)
            {
                var form = partToWholeSettings ?? (partToWholeSettings = new PartToWholeSettings(this, tutorialController));
                form.RefreshPosition();
                return form;
            }
            else if (chart is ButterflyChart)
            {
                var form = butterflySettings ?? (butterflySettings = new ButterflySettings(this));
                form.RefreshPosition();
                return form;
            }
            else
            {
                // No creation or refresh happens here, so this is null until a variance settings
                // form has been created.
                return varianceSettings;
            }
        }

        /// <summary>
        /// Hides all companions and then closes the toolbar itself.
        /// </summary>
        public void HideForms()
        {
            HideAllWindows();
            this.Close();
        }

        public void RefreshPosition()
        {
            // The chart's parent is a late-bound COM object; its Left, Top and Width are in points
            // and are converted to screen pixels, here at the parent's top-right corner.
            dynamic parentOfChart = chart.chart.Parent;
            var actualOffset = DpiHelpers.PointsToScreenPixels(parentOfChart.Left + parentOfChart.Width, parentOfChart.Top);

            // Default placement is 12 pixels right of the chart's right edge, 7 pixels above its
            // top plus the version correction.
            Left = actualOffset.Left + 12;

            int topPositionCorrection = GetTopPositionCorrection();
            Top = actualOffset.Top - 7 + topPositionCorrection;

            // Width reserved for a settings window opening to the right of the toolbar.
            const int maxSettingsWindowWidth = 237;

            // Must run after Left and Top are set above, because the test reads them.
            if (ShouldDisplayButtonsOnTheLeft(maxSettingsWindowWidth))
            {
                // Left placement puts the toolbar's right edge 12 pixels left of the chart's left
                // edge.
                Left = DpiHelpers.PointsToScreenPixels(parentOfChart.Left, parentOfChart.Top).Left - this.Width - 12;
                this.IsShownOnTheLeft = true;
            }
            else
                this.IsShownOnTheLeft = false;

            // Released once parentOfChart has no further uses in this method.
            Helpers.Helpers.ReleaseComObject(parentOfChart);

            // Only the first visible companion, in this list order, is repositioned.
            var visibleWindows = new List<Window>() { chartStyles, moveChart, settingsForm, diffHighlightForm, dataEditorForm }
                .Where(window => window != null && window.Visibility == Visibility.Visible);
            if (visibleWindows.Any())
            {
                Window window = visibleWindows.First();

                // For the move window the toggle is re-run, and since the window is visible this
                // hides it and clears the shading.
                if (window is MoveChart)
                    ShowClickedWindowAndHideRest(window, MoveChartButton);
                else if (window is IRefreshable)
                    (window as IRefreshable).RefreshPosition();
            }
        }

        /// <summary>
        /// True when the right edge of a toolbar-plus-settings strip lies on no screen or beyond
        /// Excel's usable window width. With Left 1500 and Width 40 the test point is 1500+40+237+5
        /// = 1782; if the active window's usable right edge is 1700 pixels, the result is true.
        /// </summary>
        private bool ShouldDisplayButtonsOnTheLeft(int maxSettingsWindowWidth)
        {
            var activeWindow = AddinModule.CurrentInstance.ExcelApp.ActiveWindow;
            var maxRightSettingsWindowX = Left + this.Width + maxSettingsWindowWidth + 5;
            var maxRightSettingsWindowPoint = new System.Drawing.Point((int)maxRightSettingsWindowX, (int)Top);
            return !System.Windows.Forms.Screen.AllScreens.Any(s => s.Bounds.Contains(maxRightSettingsWindowPoint)) ||
                   (activeWindow != null && maxRightSettingsWindowX > DpiHelpers.ConvertFromPointsToPixels((int)activeWindow.Left + (int)activeWindow.UsableWidth));
        }

        /// <summary>
        /// Tutorial anchors: the toolbar's Left, and its Top plus the top margin of the matching
        /// button.
        /// </summary>
        public Position GetSettingsPosition()
        {
            return GetPositionFromButton(ChartSettingsButton);
        }
        public Position GetStylesPosition()
        {
            return GetPositionFromButton(ChartStylesButton);
        }
        public Position GetMovePosition()
        {
            return GetPositionFromButton(MoveChartButton);            
        }
        public Position GetDifferenceHighlightPosition()
        {
            return GetPositionFromButton(DiffHighlightButton);
        }
        public Position GetEditDataPosition()
        {
            return GetPositionFromButton(EditDataButton);
        }

        /// <summary>
        /// Coordinates are truncated to int by the casts.
        /// </summary>
        private Position GetPositionFromButton(Button button)
        {
            return new Position
            {
                Left = (int)Left,
                Top = (int)(Top + button.Margin.Top)
            };
        }

        public Position GetPosition()
        {
            return new Position
            {
                Left = (int)Left,
                Top = (int)Top
            };
        }

        /// <summary>
        /// Hovering any button during a tutorial hides the tutorial highlight for that button.
        /// </summary>
        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Helpers.Helpers.IsTutorialStarted(tutorialController))
                tutorialController.HideHighlight<Tutorial>(sender);
        }

        public void SetDifferenceHighlightVisible(bool isVisible)
        {
            // Collapsed rather than Hidden, so the button takes no layout space.
            DiffHighlightButton.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// False when the variance settings form has never been created.
        /// </summary>
        public bool IsVarianceSettingsVisible()
        {
            return varianceSettings != null && varianceSettings.Visibility == Visibility.Visible;
        }
    }
}
