/*
 * Runs a guided Excel tutorial that takes the user from selecting a named input range on the
 * active sheet, through the ribbon's variance icon and variance row chart, to a message placed
 * over the inserted chart. StartTutorial first resolves two defined names and aborts if either is
 * missing. It then starts the base tutorial and listens for selection changes. DetectClick
 * advances past the first step only on an exact match with the input range, then detaches itself;
 * Stop also detaches it. CreateTutorialSteps reads the resolved ranges, so it needs
 * GetTutorialRanges to have succeeded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Drawing;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Excel;
using RalteTra.Forms;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.Forms.ChartInsertion;
using RalteTra.Forms.GettingStarted;

namespace RalteTra.GettingStarted.Tutorials
{
    public class InsertMoveChartTutorial : MultiStepTutorial
    {
        /// <summary>
        /// Defined name of the range the user must select in step one; ShouldPerform also checks
        /// for it.
        /// </summary>
        private const string INPUT_DATA_NAME = "InputData1";
        /// <summary>
        /// Defined name of the range that gets a red dashed outline after the chart-type step.
        /// </summary>
        public const string MOVE_TO_NAME = "MoveTo1";
        /// <summary>
        /// Null until GetTutorialRanges resolves it; DetectClick ignores every selection while it
        /// is null.
        /// </summary>
        private Range inputDataRange;
        private Range moveToDestinationRange;

        public override bool Completed
        {
            get
            {
                // Yields false instead of throwing when gettingStarted is null.
                return gettingStarted?.InsertMoveChartCompleted ?? false;
            }
        }

        public InsertMoveChartTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
            // Ties completion of this tutorial to the GettingStarted method that records it.
            CompleteTutorialDelegate = gettingStarted.CompleteInsertMoveChartTutorial;
        }

        public override void StartTutorial(System.Windows.Window settingsWindow, TutorialController tutorialController)
        {
            // Without both ranges, the step positions and the border target would be null, so the
            // tutorial silently does not start.
            if(!GetTutorialRanges())
            {
                return;
            }

            base.StartTutorial(settingsWindow, tutorialController);
            // Subscribed only once the tutorial has started; DetectClick or Stop removes it again.
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange += DetectClick;
        }

        /// <summary>
        /// True only when both names resolve to ranges; any exception, for example from a name with
        /// a broken reference, is swallowed and reported as false.
        /// </summary>
        private bool GetTutorialRanges()
        {
            try
            {
                var inputRangeName = WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME);
                inputDataRange = inputRangeName?.RefersToRange;

                var moveToRangeName = WorksheetHelpers.GetNameFromActiveWorksheet(MOVE_TO_NAME);
                moveToDestinationRange = moveToRangeName?.RefersToRange;
                return inputDataRange != null && moveToDestinationRange != null;
            }
            catch
            {
                return false;
            }
        }

        private void DetectClick(object sender, object sheet, object changedRange)
        {
            // Selections that are not ranges, such as shapes, are ignored.
            if(!(changedRange is Range selection) || inputDataRange == null)
            {
                return;
            }

            // An exact match activates the add-in's ribbon tab so the icon highlighted in step two
            // is visible, and detaches the handler so later selections no longer react.
            if(RangeHelpers.IsRangeSameAsRange(selection, inputDataRange))
            {
                AddinModule.CurrentInstance.ActivateRibbonTab(AddinModule.CurrentInstance.RalteTraRibbon.Id);
                AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick;
                // NextStep fires only from the first step; from any other step a match just
                // activates the tab.
                if(IsFirstStep)
                {
                    NextStep();
                }
            }
            else if(RangeHelpers.IsRangeWithinRange(selection, inputDataRange))
            {
                // A selection inside the input range but not equal to it, such as a single cell of
                // it, reshows the current message with wrong-range text, without animation, and
                // listening continues.
                CurrentStep.StepMessage.Header.Text = Localizations.Tutorials.InsertMoveChartWrongRangeHeader;
                CurrentStep.StepMessage.Description.Text = Localizations.Tutorials.InsertMoveChartWrongRangeDescription;
                CurrentStep.StepMessage.ShouldAnimateWindow = false;
                CurrentStep.StepMessage.ShowMessage();
            }
        }

        public override void Stop()
        {
            base.Stop();
            // Makes sure the handler does not outlive a tutorial stopped before step one
            // completes.
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick;
        }

        public override bool ShouldPerform()
        {
            // Only the input name is checked here, so GetTutorialRanges can still refuse to start
            // when the move-to name is missing.
            return !gettingStarted.InsertMoveChartCompleted && WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME) != null;
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            return !gettingStarted.InsertMoveChartCompleted && WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME) != null;
        }

        public override void Skip()
        {
        }

        protected override void CreateTutorialSteps()
        {
            // Rebuilt on each call, in the order the user goes through the steps.
            this.tutorialSteps = new LinkedList<TutorialStep>();

            var inputDataStep = new TutorialStep(stepName: "Step1");

            // Range Left/Top are in points; converting them to screen pixels lets the message sit
            // 15 px left of and 10 px above the range's top-left corner.
            var inputDataPosition = DpiHelpers.PointsToScreenPixels(inputDataRange.Left,inputDataRange.Top);
            inputDataStep.StepMessage = new TutorialStepMessage(Localizations.Tutorials.InsertMoveChartStep1Header, Localizations.Tutorials.InsertMoveChartStep1Description);
            // No Next button: the user advances by selecting the range, which DetectClick detects.
            inputDataStep.StepMessage.Next.Visibility = Visibility.Collapsed;
            inputDataStep.StepMessage.Left = inputDataPosition.Left - 15;
            inputDataStep.StepMessage.Top = inputDataPosition.Top - 10;
            inputDataStep.StepMessage.ShouldAnimateWindow = true;
            inputDataStep.DataRange = inputDataRange;
            tutorialSteps.AddLast(inputDataStep);

            var varianceRibbonIconStep = new TutorialStep(stepName: "Step2");
            varianceRibbonIconStep.Highlight = new Highlight(InsertionHelpers.GetVarianceRibbonIconWidth(), 77, 500);
            // Runs when the delegate is invoked rather than now, so it uses the ribbon layout at
            // that moment.
            varianceRibbonIconStep.SetHighlightPosition = (TutorialStep s) =>
            {
                var varianceIconHighlightPosition = InsertionHelpers.GetVarianceIconHighlightPosition();
                s.Highlight.Left = varianceIconHighlightPosition.Left;
                // Raised by the highlight's own border height relative to the reported icon
                // position.
                s.Highlight.Top = varianceIconHighlightPosition.Top - s.Highlight.border.Height;
            };
            tutorialSteps.AddLast(varianceRibbonIconStep);

            var varianceRowChartStepHighlightStep = new TutorialStep(stepName: "Step3");
            varianceRowChartStepHighlightStep.Highlight = new Highlight(70, 70, 500);
            varianceRowChartStepHighlightStep.SetHighlightPosition = (TutorialStep s) =>
            {
                var varienceRowChartHighlightPosition = InsertionHelpers.GetVarianceRowChartHighlightPosition();
                s.Highlight.Left = varienceRowChartHighlightPosition.Left;
                s.Highlight.Top = varienceRowChartHighlightPosition.Top;
            };
            varianceRowChartStepHighlightStep.Highlight.Topmost = true;
            varianceRowChartStepHighlightStep.StepCompleteAction = (TutorialStep currentStep) =>
            {
                // Completing the chart-type step outlines the move-to range with a thin red dashed
                // border to mark it as the target.
                RangeHelpers.SetRangeEdgeBorders(moveToDestinationRange, XlLineStyle.xlDash, XlBorderWeight.xlThin, Color.Red);
            };
            tutorialSteps.AddLast(varianceRowChartStepHighlightStep);

            var chartInsertedStep = new TutorialStep(stepName: "Step4");
            chartInsertedStep.StepMessage = new TutorialStepMessage(Localizations.Tutorials.InsertMoveChartStep4Header, Localizations.Tutorials.InsertMoveChartStep4Description);
            // Centres the message on the active chart when the delegate runs; with no active
            // chart, the position set below is kept.
            chartInsertedStep.SetMessagePosition = (TutorialStep s) =>
            {
                var activeChart = ChartHelpers.GetActiveChart();
                if(activeChart != null)
                {
                    var middleOfChartPosition = AnimationHelpers.GetMiddleOfChartPosition(activeChart);
                    s.StepMessage.Left = middleOfChartPosition.Left - 12;
                    s.StepMessage.Top = middleOfChartPosition.Top;
                }
            };
            // Fallback position, 12 px left of the input range's top-left corner.
            inputDataPosition = DpiHelpers.PointsToScreenPixels(inputDataRange.Left, inputDataRange.Top);
            chartInsertedStep.StepMessage.Left = inputDataPosition.Left - 12;
            chartInsertedStep.StepMessage.Top = inputDataPosition.Top;
            chartInsertedStep.StepMessage.ShouldAnimateWindow = true;
            tutorialSteps.AddLast(chartInsertedStep);
        }
    }
}
