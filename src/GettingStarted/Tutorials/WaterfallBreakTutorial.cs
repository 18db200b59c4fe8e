/*
 * Runs a nine-step guided tutorial in Excel that walks the user from selecting input data, through
 * a ribbon icon and moving the inserted chart, to switching on an axis break in the chart
 * settings. StartTutorial resolves two workbook names on the active sheet and stops early unless
 * both resolve. It then subscribes DetectClick to sheet selection changes. The steps are a linked
 * list whose message windows and highlights are placed either from those ranges, once when the
 * list is built, or from the active chart's settings buttons inside position lambdas. The
 * chartSettingsButtons field is shared state that several of these lambdas overwrite.
 */
using AddinExpress.MSO;
using System.Windows;
using RalteTra.Forms;
using RalteTra.Forms.ChartInsertion;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;

namespace RalteTra.GettingStarted.Tutorials
{
    class WaterfallBreakTutorial : MultiStepTutorial
    {
        /// <summary>
        /// Workbook-level names looked up on the active worksheet: the first marks the data the
        /// user must select, the second the cell area the chart is moved to.
        /// </summary>
        const string INPUT_DATA_NAME_1 = "InputData1";
        const string MOVE_TO_NAME_1 = "MoveTo1";
        /// <summary>
        /// Both ranges stay null until GetTutorialRanges succeeds. CreateTutorialSteps reads their
        /// Left and Top with no null check, so it relies on them being set.
        /// </summary>
        Microsoft.Office.Interop.Excel.Range inputDataRange1;
        Microsoft.Office.Interop.Excel.Range moveDestinationRange1;
        /// <summary>
        /// Starts as the settings window passed to StartTutorial, or null when that window is
        /// another type. The step 7 and 8 lambdas later replace it with the active chart's buttons.
        /// </summary>
        private ChartSettingsButtons chartSettingsButtons;

        public WaterfallBreakTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
            // Gives the base class the host's completion handler for this tutorial.
            CompleteTutorialDelegate = gettingStarted.CompleteWaterfallBreakTutorial;
        }

        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            // If either name is missing, the base tutorial is never started and no selection
            // handler is attached.
            if (!GetTutorialRanges())
                return;

            chartSettingsButtons = settingsWindow as ChartSettingsButtons;
            base.StartTutorial(settingsWindow, tutorialController);
            // Attached after the base start. It is detached again either by DetectClick after the
            // first step advances or by Stop.
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange += DetectClick;
        }

        private bool GetTutorialRanges()
        {
            try
            {
                // The null-conditional yields null when the name is absent, and the catch below
                // turns any exception from the lookup into the same "not available" result.
                inputDataRange1 = WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME_1)?.RefersToRange;
                moveDestinationRange1 = WorksheetHelpers.GetNameFromActiveWorksheet(MOVE_TO_NAME_1)?.RefersToRange;
                // Both ranges are required; one alone is not enough to start.
                return inputDataRange1 != null && moveDestinationRange1 != null;
            }
            catch
            {
                return false;
            }
        }

        private void DetectClick(object sender, object sheet, object changedRange)
        {
            // Ignores selections that are not a Range and does nothing if the input range was
            // never resolved.
            if (!(changedRange is Microsoft.Office.Interop.Excel.Range changedRangeTyped) || inputDataRange1 == null)
                return;

            // Advances only when the whole new selection lies inside the input range and the
            // tutorial is still on its first step. Selecting elsewhere leaves Step1 waiting.
            if (RangeHelpers.IsRangeWithinRange(changedRangeTyped, inputDataRange1) && IsFirstStep)
            {
                // Switches to the add-in's ribbon tab before moving on, so the ribbon icon that
                // Step2 highlights is on screen.
                AddinModule.CurrentInstance.ActivateRibbonTab(AddinModule.CurrentInstance.RalteTraRibbon.Id);
                // Detaching before NextStep means this handler drives only the first transition;
                // later selections no longer reach it.
                AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick;
                NextStep();
            }
        }

        public override bool ShouldPerform() => gettingStarted.ShouldShowWaterfallBreakTutorial();

        public override bool ShouldPerformOnWorkbookActivate() => gettingStarted.ShouldShowWaterfallBreakTutorial();

        /// <summary>
        /// Detaching here covers a stop before the user selected the input data, when DetectClick
        /// is still attached.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick;
        }

        protected override void CreateTutorialSteps()
        {
            // Each call builds a fresh list, and the AddLast order is the step order.
            tutorialSteps = new System.Collections.Generic.LinkedList<TutorialStep>();
            TutorialStep step;

            //******* CLICK ON ICON ***********

            step = new TutorialStep("Step1");
            // The Next button is hidden, so this step ends only through the user's selection,
            // handled in DetectClick.
            var stepMessage = new TutorialStepMessage(Localizations.Tutorials.InsertZebraChart, Localizations.Tutorials.InsertFirstChartStep1Description, false, true);
            stepMessage.Next.Visibility = Visibility.Hidden;
            // Converts the input range's point coordinates to screen pixels. The message is
            // shifted 13 pixels left of the range's left edge.
            var inputDataPosition = DpiHelpers.PointsToScreenPixels(inputDataRange1.Left, inputDataRange1.Top);
            stepMessage.Left = inputDataPosition.Left - 13;
            stepMessage.Top = inputDataPosition.Top;
            stepMessage.ShouldAnimateWindow = true;
            step.DataRange = inputDataRange1;
            step.StepMessage = stepMessage;
            tutorialSteps.AddLast(step);

            step = new TutorialStep("Step2");
            // The size is fixed when the list is built, but the position is computed when the step
            // runs. Top is lifted by the border height: for an icon top of 100 and a border height
            // of 77, the highlight top is 23.
            step.Highlight = new Highlight(InsertionHelpers.GetContrbutionRibbonIconWidth(), 77, 500);
            step.SetHighlightPosition = stepToHighlight =>
            {
                var iconPosition = InsertionHelpers.GetContributionIconPosition();
                stepToHighlight.Highlight.Left = iconPosition.Left;
                stepToHighlight.Highlight.Top = iconPosition.Top - stepToHighlight.Highlight.border.Height;
            };
            tutorialSteps.AddLast(step);

            step = new TutorialStep("Step3");
            // Topmost keeps this 70 by 70 highlight on the variance column icon above other
            // windows.
            step.Highlight = new Highlight(70, 70, 500);
            step.SetHighlightPosition = (s) => {
                Position currentSelectedIconPosition = InsertionHelpers.GetContributionVarianceColumnIconPosition();
                s.Highlight.Left = currentSelectedIconPosition.Left;
                s.Highlight.Top = currentSelectedIconPosition.Top;
            };
            step.Highlight.Topmost = true;
            tutorialSteps.AddLast(step);

            step = new TutorialStep("Step4");
            
            step.DataRange = moveDestinationRange1;
            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.MoveChartStep1Header, Localizations.Tutorials.MoveChartToSelectedRange, false, true);
            step.StepMessage.Next.Visibility = Visibility.Hidden;
            // Unlike Step5, the message position is recomputed from the destination range each
            // time this lambda runs.
            step.SetMessagePosition = (stepWithMessage) =>
            {
                var destinationPosition = DpiHelpers.PointsToScreenPixels(moveDestinationRange1.Left, moveDestinationRange1.Top);
                stepWithMessage.StepMessage.Left = destinationPosition.Left - 13;
                stepWithMessage.StepMessage.Top = destinationPosition.Top;
            };
            step.StepMessage.ShouldAnimateWindow = true;
            step.Highlight = new Highlight(49, 49, 500);
            step.SetHighlightPosition = (s) =>
            {
                // With no active chart, the highlight keeps its previous position.
                if (ChartHelpers.GetActiveChart() is Chart chart)
                {
                    // Uses the chart's own settings buttons, not the chartSettingsButtons field.
                    var position = MoveChartTutorial.GetMoveChartPosition(chart.chartSettingsButtons);
                    TwoStepTutorial.AdjustHighlightPositionForButton(s.Highlight, position);
                }
            };
            tutorialSteps.AddLast(step);

            //******* MOVED THE CHART ***********
            step = new TutorialStep("Step5");
            step.DataRange = moveDestinationRange1;
            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.WaterfallBreakLetsAddBreakHeader, Localizations.Tutorials.WaterfallBreakLetsAddBreakDescription, false, true);
            step.StepMessage.Next.Visibility = Visibility.Hidden;
            // Computed once while the list is built and reused as the starting message position
            // for steps 7 to 9, which their SetMessagePosition lambdas can replace.
            var moveDestinationPosition = DpiHelpers.PointsToScreenPixels(moveDestinationRange1.Left, moveDestinationRange1.Top);
            step.StepMessage.Left = moveDestinationPosition.Left - 12;
            step.StepMessage.Top = moveDestinationPosition.Top;
            step.StepMessage.ShouldAnimateWindow = true;
            tutorialSteps.AddLast(step);

            //******* OPENED SETTINGS ***********
            step = new TutorialStep("Step6");
            step.Highlight = new Highlight(49, 49, 500);
            step.SetHighlightPosition = (s) =>
            {
                if (ChartHelpers.GetActiveChart() is Chart chart)
                {
                    // Places the highlight on the settings button of the active chart.
                    var position = chart.chartSettingsButtons.GetSettingsPosition();
                    TwoStepTutorial.AdjustHighlightPositionForButton(s.Highlight, position);
                }
            };
            tutorialSteps.AddLast(step);

            //******* TOGGLE CHART SETTING ***********
            step = new TutorialStep("Step7");

            stepMessage = new TutorialStepMessage(Localizations.Tutorials.WaterfallBreakAxisBreakHeader, Localizations.Tutorials.WaterfallBreakAxisBreakDescription, false, true);
            stepMessage.Next.Visibility = Visibility.Hidden;
            step.SetMessagePosition = (stepWithMessage) =>
            {
                if (ChartHelpers.GetActiveChart() != null)
                {
                    // Writes the shared field, so afterwards it holds the active chart's buttons
                    // rather than the window given to StartTutorial.
                    chartSettingsButtons = ChartHelpers.GetActiveChart()?.chartSettingsButtons;
                    // For a settings button at (800, 200) shown on the right, GetMessagePosition
                    // gives (840, 183), so the message is placed at (825, 198).
                    Position position = GetMessagePosition(chartSettingsButtons);
                    stepWithMessage.StepMessage.Left = position.Left - 15;
                    stepWithMessage.StepMessage.Top = position.Top + 15;
                }
            };

            stepMessage.Left = moveDestinationPosition.Left - 15;
            stepMessage.Top = moveDestinationPosition.Top + 15;
            // The same 237 width is used for the messages of steps 7, 8 and 9.
            stepMessage.MainWindowBorder.Width = 237;
            stepMessage.ShouldAnimateWindow = true;
            step.StepMessage = stepMessage;
            // Initial highlight from the input data position: input at (200, 300) gives a 110 by
            // 35 box at (318, 645).
            step.SetStepHighlight(inputDataPosition.Left
                    + 118,
                inputDataPosition.Top + 345,
                110,
                35,
                1000);
            // Re-anchors the highlight to the settings message instead. With the (840, 183)
            // position from the example above, it moves to (960, 558).
            step.SetHighlightPosition = (s) =>
            {
                if (ChartHelpers.GetActiveChart() != null)
                {
                    chartSettingsButtons = ChartHelpers.GetActiveChart()?.chartSettingsButtons;
                    Position position = GetMessagePosition(chartSettingsButtons);
                    s.Highlight.Left = position.Left + 120;
                    s.Highlight.Top = position.Top + 375;
                    s.Highlight.Topmost = true;
                }
            };
            tutorialSteps.AddLast(step);

            //**************** BACK TO TUTORIAL **********************

            step = new TutorialStep("Step8");
            stepMessage = new TutorialStepMessage(Localizations.Tutorials.WaterfallBreakAxisAddedHeader, Localizations.Tutorials.WaterfallBreakAxisAddedDescription, false, true);
            stepMessage.Next.Visibility = Visibility.Hidden;
            step.SetMessagePosition = (stepWithMessage) =>
            {
                if (ChartHelpers.GetActiveChart() != null)
                {
                    chartSettingsButtons = ChartHelpers.GetActiveChart()?.chartSettingsButtons;
                    Position position = GetMessagePosition(chartSettingsButtons);
                    stepWithMessage.StepMessage.Left = position.Left - 15;
                    stepWithMessage.StepMessage.Top = position.Top + 15;
                }
            };
            stepMessage.Left = moveDestinationPosition.Left - 15;
            stepMessage.Top = moveDestinationPosition.Top + 15;
            stepMessage.MainWindowBorder.Width = 237;
            stepMessage.ShouldAnimateWindow = true;
            step.StepMessage = stepMessage;
            step.Highlight = new Highlight(49, 49, 500);
            step.SetHighlightPosition = (s) =>
            {
                if (ChartHelpers.GetActiveChart() is Chart chart)
                {
                    // Points at the chart's difference highlight position after the axis break has
                    // been added.
                    var position = chart.chartSettingsButtons.GetDifferenceHighlightPosition();
                    TwoStepTutorial.AdjustHighlightPositionForButton(s.Highlight, position);
                    s.Highlight.Topmost = true;
                }
            };
            tutorialSteps.AddLast(step);

            //**************** BACK TO TUTORIAL **********************

            step = new TutorialStep("Step9");

            stepMessage = new TutorialStepMessage(Localizations.Tutorials.WaterfallBreakCompletedHeader, Localizations.Tutorials.WaterfallBreakCompletedDescription, false, true);
            step.SetMessagePosition = (stepWithMessage) =>
            {
                if (ChartHelpers.GetActiveChart() is Chart chart)
                {
                    // Centers the final message on the active chart. If there is no active chart,
                    // it stays at the destination-based position set below.
                    Position position = AnimationHelpers.GetMiddleOfChartPosition(chart, 0);
                    stepWithMessage.StepMessage.Left = position.Left - 12;
                    stepWithMessage.StepMessage.Top = position.Top;
                }
            };
            stepMessage.Left = moveDestinationPosition.Left - 15;
            stepMessage.Top = moveDestinationPosition.Top + 15;
            stepMessage.MainWindowBorder.Width = 237;
            stepMessage.ShouldAnimateWindow = true;
            step.StepMessage = stepMessage;
            // Running this last step completes the tutorial through the base class.
            step.StepCustomAction = s =>
            {
                Complete();
            };
            tutorialSteps.AddLast(step);
        }

        /// <summary>
        /// Chooses which side of the settings button the message sits on, depending on whether the
        /// buttons are shown on the left.
        /// </summary>
        private Position GetMessagePosition(ChartSettingsButtons settingsWindow)
        {
            Position buttonPosition = GetSettingsButtonPosition(settingsWindow);

            if (settingsWindow.IsShownOnTheLeft)
            {
                return GetLeftButtonPosition(buttonPosition);
            }
            else
            {
                return GetRightButtonPosition(buttonPosition);
            }
        }

        /// <summary>
        /// A null window yields a default-constructed Position instead of calling into it.
        /// </summary>
        private static Position GetSettingsButtonPosition(ChartSettingsButtons settingsWindow)
        {
            if (settingsWindow == null)
            {
                return new Position();
            }
            return settingsWindow.GetSettingsPosition();
        }

        /// <summary>
        /// Places the message 40 pixels to the right of the button and 17 higher: (800, 200)
        /// becomes (840, 183).
        /// </summary>
        private static Position GetRightButtonPosition(Position position)
        {
            return new Position
            {
                Left = position.Left + 40,
                Top = position.Top - 17
            };
        }

        /// <summary>
        /// Places the message 240 pixels to the left of the button so it clears the buttons on that
        /// side: (800, 200) becomes (560, 183).
        /// </summary>
        private static Position GetLeftButtonPosition(Position position)
        {
            return new Position
            {
                Left = position.Left - 240,
                Top = position.Top - 17
            };
        }
    }
}
