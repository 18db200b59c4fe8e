/*
 * Two guided Excel tutorials, each built as a linked list of steps that the MultiStepTutorial base
 * plays in order. The first is used only when the active sheet defines the name held in
 * INPUT_DATA_NAME. It waits until the user selects cells inside that named range, then highlights
 * a ribbon icon and a chart option, and ends with a message placed over the newly active chart.
 * The second opens the settings of an active PlusMinusDotChart and places its messages and
 * highlights at offsets from the settings button. The placement depends on which side of the chart
 * the settings window is shown.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using RalteTra.Forms;
using RalteTra.Forms.ChartInsertion;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;
using Excel = Microsoft.Office.Interop.Excel;

namespace RalteTra.GettingStarted.Tutorials
{
    public class InsertSecondChartTutorial : MultiStepTutorial
    {
        #region Constructors

        public InsertSecondChartTutorial(GettingStarted gettingStarted)
            : base(gettingStarted)
        {
            // The delegate is set at construction so that Complete, called from each tutorial's
            // last step, can record completion on the GettingStarted object.
            CompleteTutorialDelegate = gettingStarted.CompleteSecondChartTutorial;
        }

        #endregion

        #region Fields

        private const string INPUT_DATA_NAME = "InputData2";

        /// <summary>
        /// Stores the range for the highlighted data
        /// </summary>
        private Excel.Range inputDataRange;

        #endregion

        #region Properties

        /// <summary>
        /// Returns whether the tutorial is already completed
        /// </summary>
        public override bool Completed
        {
            get
            {
                // A missing GettingStarted object counts as not completed rather than throwing.
                return gettingStarted?.SecondChartCompleted ?? false;
            }
        }

        #endregion

        #region Methods

        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            // If the indicated data range doesn't exist on current sheet, return
            if (!GetTutorialRanges())
            {
                // The tutorial is not started and no selection handler is attached, so nothing is
                // left listening for clicks.
                return;
            }

            // The ranges are stored before this call because CreateTutorialSteps reads
            // inputDataRange.Left and Top without a null check.
            base.StartTutorial(settingsWindow, tutorialController);
            // The handler stays attached until a selection inside the input range is seen or until
            // Stop runs, and DetectClick and Stop both detach it.
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange
                += DetectClick;
        }

        /// <summary>
        /// Stores tutorial ranges
        /// </summary>
        /// <returns>Returns true if all found</returns>
        private bool GetTutorialRanges()
        {
            try
            {
                // The range is looked up by its defined name on the active worksheet, not by a
                // fixed address, so moving the data does not break the tutorial.
                var inputDataName = WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME);

                inputDataRange = inputDataName?.RefersToRange;

                return inputDataRange != null;
            }
            catch
            {
                // Any COM or lookup failure, such as a name whose reference cannot be resolved, is
                // reported as not found instead of escaping StartTutorial.
                return false;
            }
        }

        public override bool ShouldPerform()
        {
            // All three conditions must hold, and the last one keeps the tutorial away from sheets
            // that do not define the name, which StartTutorial would otherwise reject.
            return gettingStarted.ShouldShowSecondChartTutorial()
                && gettingStarted.ShouldShowDifferenceHighlightTutorial()
                && WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME) != null;
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            return gettingStarted.ShouldShowSecondChartTutorial()
                && gettingStarted.ShouldShowDifferenceHighlightTutorial()
                && WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME) != null;
        }

        public override void Skip()
        {
            gettingStarted.SkipDifferenceHighlightTutorial();
        }

        /// <summary>
        /// Populates the steps we want to show
        /// </summary>
        protected override void CreateTutorialSteps()
        {
            tutorialSteps = new LinkedList<TutorialStep>();

            // First step
            TutorialStep firstStep = new TutorialStep("Step1");
            firstStep.StepMessage = new TutorialStepMessage(
                RalteTra.Localizations.Tutorials.InsertSecondChartStep1Header,
                RalteTra.Localizations.Tutorials.InsertSecondChartStep1Description);
            // Hiding Next means the user cannot move past step one by hand, and only DetectClick
            // advances it.
            firstStep.StepMessage.Next.Visibility = Visibility.Collapsed;

            // The range's Left and Top are in points, and they are converted to screen pixels so
            // the message window lines up with the cells. The result is dynamic, so its members
            // are cast to double below.
            dynamic inputDataPosition = DpiHelpers.PointsToScreenPixels(inputDataRange.Left, inputDataRange.Top);

            // The message sits 12 pixels left of the range. For example, a range that maps to
            // pixel left 300 puts the message at 288.
            firstStep.StepMessage.Left = (double)(inputDataPosition.Left - 12);
            firstStep.StepMessage.Top = (double)inputDataPosition.Top;
            firstStep.StepMessage.ShouldAnimateWindow = true;
            firstStep.DataRange = inputDataRange;
            tutorialSteps.AddLast(firstStep);

            // Create the second step
            var secondStep = new TutorialStep("Step2");
            // The width follows the current width of the ribbon icon so the highlight fits it.
            secondStep.Highlight = new Highlight(InsertionHelpers.GetTimeRibbonIconWidth(), 77, 500);
            // The position is computed by a callback rather than once, so it can use the icon's
            // location at the moment the step is shown.
            secondStep.SetHighlightPosition = (s) =>
            {
                RalteTra.Forms.Position iconPosition = InsertionHelpers.GetTimeIconHighlightPosition();

                s.Highlight.Left = iconPosition.Left;
                // Subtracting the border height moves the highlight up by its own height, so its
                // bottom edge sits at the returned Top.
                s.Highlight.Top = iconPosition.Top - s.Highlight.border.Height;
            };
            // Add the step to collection
            tutorialSteps.AddLast(secondStep);

            var thirdStep = new TutorialStep("Step3");
            thirdStep.Highlight = new Highlight(70, 70, 300);
            thirdStep.SetHighlightPosition = (s) =>
            {
                RalteTra.Forms.Position chartPosition = InsertionHelpers.GetTimeLineChartHighlightPosition();

                s.Highlight.Left = chartPosition.Left;
                s.Highlight.Top = chartPosition.Top;
            };
            // Topmost keeps this highlight above the other windows while the chart option is
            // pointed out.
            thirdStep.Highlight.Topmost = true;
            // Add the step to collection
            tutorialSteps.AddLast(thirdStep);

            var fourthStep = new TutorialStep("Step4");
            fourthStep.StepMessage = new TutorialStepMessage(
                string.Empty,
                RalteTra.Localizations.Tutorials.InsertSecondChartCompletedDescription);

            // The last step records completion as soon as it is shown.
            fourthStep.StepCustomAction = currentStep =>
            {
                Complete();
            };

            fourthStep.SetMessagePosition = (s) =>
            {
                Chart lastChart = ChartHelpers.GetActiveChart();
                // Without an active chart, the message keeps the position over the input range
                // that is set below.
                if (lastChart != null)
                {
                    RalteTra.Forms.Position middlePos = AnimationHelpers.GetMiddleOfChartPosition(lastChart);

                    // The 12-pixel shift matches the one used for the first step, so both messages
                    // line up in the same way against their targets.
                    s.StepMessage.Left = middlePos.Left - 12;
                    s.StepMessage.Top = middlePos.Top;
                }
            };

            fourthStep.StepMessage.Left = (double)(inputDataPosition.Left - 12);
            fourthStep.StepMessage.Top = (double)inputDataPosition.Top;
            fourthStep.StepMessage.ShouldAnimateWindow = true;
            // Add the step to collection
            tutorialSteps.AddLast(fourthStep);
        }

        /// <summary>
        /// Detects click on the indicated input data range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="sheet"></param>
        /// <param name="changedRange"></param>
        private void DetectClick(object sender, object sheet, object changedRange)
        {
            Excel.Range changed = changedRange as Excel.Range;

            // Selections that are not ranges, such as shapes, are ignored, and so is any event
            // that arrives while no input range is stored.
            if (changed == null || inputDataRange == null)
            {
                return;
            }

            // Only a selection lying wholly within the named range counts, so a selection that
            // spills outside it does nothing.
            if (RangeHelpers.IsRangeWithinRange(changed, inputDataRange))
            {
                // The add-in's ribbon tab is brought forward so the icon highlighted in step two
                // is visible.
                AddinModule.CurrentInstance.ActivateRibbonTab(AddinModule.CurrentInstance.RalteTraRibbon.Id);
                // The handler is detached before advancing so later selection changes cannot move
                // the tutorial again.
                AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange
                    -= DetectClick;

                // If the tutorial has already moved past step one, the click only changes the
                // ribbon tab.
                if (IsFirstStep)
                {
                    NextStep();
                }
            }
        }

        public override void Stop()
        {
            base.Stop();
            // Detaching here keeps the handler from outliving a tutorial that is stopped before
            // the user clicks the range.
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange
                -= DetectClick;
        }
        #endregion
    }
}

namespace RalteTra.GettingStarted.Tutorials
{
    public class LimitOutliersTutorial : MultiStepTutorial
    {
        #region Constructors

        public LimitOutliersTutorial(GettingStarted gettingStarted)
            : base(gettingStarted)
        {
            CompleteTutorialDelegate = gettingStarted.CompleteLimitOutliersTutorial;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds the settings window passed to StartTutorial, which CreateTutorialSteps uses for
        /// positioning. It is null when that window is not ChartSettingsButtons.
        /// </summary>
        private ChartSettingsButtons chartSettingsButtons;

        #endregion

        #region Methods

        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            if (AddinModule.CurrentInstance.visualizations.Count > 0)
            {
				var activeChart = ChartHelpers.GetActiveChart();
				if (activeChart != null && activeChart is PlusMinusDotChart)
				{
					// For an active PlusMinusDotChart, the settings icons are shown and a Click
					// event is raised on its settings button, so the settings open as if the user
					// had clicked.
					activeChart.ShowSettingsIcons(AddinModule.CurrentInstance.tutorialController, false);
					activeChart.chartSettingsButtons.ChartSettingsButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
				}
			}
            chartSettingsButtons = settingsWindow as ChartSettingsButtons;
            base.StartTutorial(settingsWindow, tutorialController);
        }

        public override bool ShouldPerform()
        {
            return gettingStarted.ShouldShowLimitOutliersTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            // This tutorial never starts on its own when a workbook is activated.
            return false;
        }

        /// <summary>
        /// Populates the steps we want to show
        /// </summary>
        protected override void CreateTutorialSteps()
        {
            tutorialSteps = new LinkedList<TutorialStep>();

            // First step
            TutorialStep firstStep = new TutorialStep("Step1");
            TutorialStepMessage stepMessage
                = new TutorialStepMessage(RalteTra.Localizations.Tutorials.LimitOutliersStep1Header,
                                          RalteTra.Localizations.Tutorials.LimitOutliersStep1Description,
                                          true,
                                          true);
            stepMessage.Next.Visibility = Visibility.Collapsed;
            // For example, with the settings button at (500, 200) shown on the right, the position
            // is (540, 183). The message then goes to (525, 198) and the highlight to (658, 528).
            Position position = GetMessagePosition(chartSettingsButtons);
            stepMessage.Left = position.Left - 15;
            stepMessage.Top = position.Top + 15;
            stepMessage.MainWindowBorder.Width = 237;
            stepMessage.ShouldAnimateWindow = true;
            firstStep.StepMessage = stepMessage;
            firstStep.SetStepHighlight(position.Left + 118, position.Top + 345, 110, 35, 300);

            Highlight popup = new Highlight(80, 40, 500);
            popup.border.BorderBrush = Brushes.Blue;
            popup.border.BorderThickness = new Thickness(1.5);
            popup.border.CornerRadius = new CornerRadius(20);
            // The popup goes 480 pixels right of the position when settings are on the left, and
            // 120 pixels left otherwise. With a missing window, it is placed as for the right
            // side.
            popup.Left = (chartSettingsButtons?.IsShownOnTheLeft ?? false) ? position.Left + 480 : position.Left - 120;
            // The popup sits 215 pixels below the message, for example at 413 when the message Top
            // is 198.
            popup.Top = stepMessage.Top + 215;

            firstStep.StepCustomAction = s =>
            {
                popup.Show();
            };

            // The popup is a separate window, so it is closed when the step finishes, and clearing
            // the captured variable makes a repeated close do nothing.
            firstStep.StepCompleteAction = s =>
            {
                popup?.Close();
                popup = null;
            };
            // Add the step to collection
            tutorialSteps.AddLast(firstStep);

            // Create the second step
            var secondStep = new TutorialStep("Step2");
            TutorialStepMessage secondStepMessage
                = new TutorialStepMessage(RalteTra.Localizations.Tutorials.LimitOutliersCompletedHeader,
                                          RalteTra.Localizations.Tutorials.LimitOutliersCompletedDescription,
                                          false,
                                          true);
            // The position is recomputed with the same offsets, so the completion message appears
            // where the first message was.
            Position nextStepPosition = GetMessagePosition(chartSettingsButtons);
            secondStepMessage.Left = nextStepPosition.Left - 15;
            secondStepMessage.Top = nextStepPosition.Top + 15;
            secondStepMessage.MainWindowBorder.Width = 237;
            secondStepMessage.ShouldAnimateWindow = true;
            secondStep.StepMessage = secondStepMessage;

            secondStep.StepCustomAction = (s) =>
            {
                Complete();
            };

            // Add the step to collection
            tutorialSteps.AddLast(secondStep);
        }

        /// <summary>
        /// Picks the left or right offset rule from the side the settings window is shown on. A
        /// missing window uses the right-side rule.
        /// </summary>
        private Position GetMessagePosition(ChartSettingsButtons settingsWindow)
        {
            Position settingsButtonPosition = GetSettingsButtonPosition(settingsWindow);

            if (settingsWindow != null && settingsWindow.IsShownOnTheLeft)
            {
                return GetLeftButtonPosition(settingsButtonPosition);
            }

            return GetRightButtonPosition(settingsButtonPosition);
        }

        private static Position GetSettingsButtonPosition(ChartSettingsButtons settingsWindow)
        {
            // A missing window yields a default Position, and the offsets are still applied to it.
            if (settingsWindow == null)
                return new Position();

            return settingsWindow.GetSettingsPosition();
        }

        private static Position GetRightButtonPosition(Position position)
        {
            // The message goes 40 pixels right of and 17 pixels above the settings button, for
            // example (500, 200) becomes (540, 183).
            return new Position()
            {
                Left = position.Left + 40,
                Top = position.Top - 17
            };
        }

        private static Position GetLeftButtonPosition(Position position)
        {
            // The message goes 240 pixels left of the button, so it clears the settings panel on
            // that side, for example (500, 200) becomes (260, 183).
            return new Position()
            {
                Left = position.Left - 240,
                Top = position.Top - 17
            };
        }

        #endregion
    }
}
