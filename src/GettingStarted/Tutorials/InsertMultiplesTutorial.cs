/*
 * Runs a guided Excel tutorial that takes the user from a named input data range on the active
 * sheet to the add-in's ribbon controls. StartTutorial first resolves that range and starts
 * nothing if it is missing. After starting, the tutorial listens for sheet selection changes. A
 * selection inside the range brings up the add-in's ribbon tab, stops listening and advances past
 * the first step. CreateTutorialSteps builds three steps: a message placed at the range, then two
 * highlights whose positions are computed by callbacks.
 */
using AddinExpress.MSO;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using RalteTra.Forms;
using RalteTra.Forms.ChartInsertion;
using RalteTra.Forms.GettingStarted;
using RalteTra.Helpers;
using RalteTra.Localizations;

namespace RalteTra.GettingStarted.Tutorials
{
    public class InsertMultiplesTutorial : MultiStepTutorial
    {
        /// <summary>
        /// Workbook-level name looked up on the active worksheet; the tutorial needs it to exist
        /// there.
        /// </summary>
        private const string INPUT_DATA_NAME = "InputData1";

        /// <summary>
        /// Set by GetTutorialRanges and read by CreateTutorialSteps and DetectClick; null when the
        /// name cannot be resolved.
        /// </summary>
        private Range inputDataRange;

        public InsertMultiplesTutorial(GettingStarted gettingStarted)
            : base(gettingStarted)
        {
            this.CompleteTutorialDelegate = gettingStarted.CompleteInsertMultplesTutorial;
        }

        public override void StartTutorial(System.Windows.Window settingsWindow, 
            TutorialController tutorialController)
        {
            // Without the range there is nothing to anchor the steps to, so the tutorial neither
            // starts nor subscribes to selection events.
            if (!GetTutorialRanges())
            {
                return;
            }

            base.StartTutorial(settingsWindow, tutorialController);

            // Removed again either by the first qualifying selection in DetectClick or by Stop.
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange += DetectClick;
        }

        private bool GetTutorialRanges()
        {
            try
            {
                var inputDataName = WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME);
                inputDataRange = inputDataName?.RefersToRange;

                return inputDataRange != null;
            }
            catch
            {
                // Any exception while resolving the name is treated the same as a missing range.
                return false;
            }
        }

        private void DetectClick(object sender, object sheet, object changedRange)
        {
            var selectedRange = changedRange as Range;
            if (selectedRange == null || inputDataRange == null)
            {
                return;
            }

            // A selection that lies wholly or partly outside the input range is ignored, and the
            // handler stays subscribed.
            if (RangeHelpers.IsRangeWithinRange(selectedRange, inputDataRange))
            {
                // make RalteTra active tab to give user insight where to click
                AddinModule.CurrentInstance.ActivateRibbonTab(AddinModule.CurrentInstance.RalteTraRibbon.Id);
                // Unsubscribing here keeps later selections inside the range from activating the
                // tab again.
                AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick;

                // If the tutorial has already moved past the first step, a click still
                // unsubscribes but does not advance.
                if (IsFirstStep)
                {
                    NextStep();
                }
            }
        }

        public override void Stop()
        {
            base.Stop();
            // Also covers a stop that comes before any qualifying selection, when the handler is
            // still attached.
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick;
        }

        public override bool ShouldPerform()
        {
            return !gettingStarted.InsertMultiplesCompleted 
                && gettingStarted.ShouldShowReportSettingsTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            return !gettingStarted.InsertMultiplesCompleted
                && gettingStarted.ShouldShowReportSettingsTutorial();
        }

        public override void Skip()
        {
            gettingStarted.SkipReportSettingsTutorial();
        }

        protected override void CreateTutorialSteps()
        {
            tutorialSteps = new LinkedList<TutorialStep>();

            var firstStep = new TutorialStep("Step1");
            firstStep.DataRange = inputDataRange;

            var firstStepMessage
                = new TutorialStepMessage(Localizations.Tutorials.InsertZebraChart,
                                          Localizations.Tutorials.InsertFirstChartStep1Description,
                                          false,
                                          true);
            // Hidden because this step advances only through the selection detected in
            // DetectClick.
            firstStepMessage.Next.Visibility = System.Windows.Visibility.Hidden;

            // Range Left and Top are in points, so they are converted to screen pixels, and the
            // message is shifted 13 pixels left.
            var windowPosition = DpiHelpers.PointsToScreenPixels(inputDataRange.Left, inputDataRange.Top);
            firstStepMessage.Left = windowPosition.Left - 13;
            firstStepMessage.Top = windowPosition.Top;

            firstStepMessage.ShouldAnimateWindow = true;

            firstStep.StepMessage = firstStepMessage;
            tutorialSteps.AddLast(firstStep);

            var secondStep = new TutorialStep("Step2");
            secondStep.Highlight = new Highlight(InsertionHelpers.GetContrbutionRibbonIconWidth(), 77, 500);
            secondStep.SetHighlightPosition = (s) =>
            {
                var position = InsertionHelpers.GetContributionIconPosition();

                s.Highlight.Left = position.Left;
                // Places the box above the icon by its own height: an icon top of 200 with a
                // border height of 77 gives a top of 123.
                s.Highlight.Top = position.Top - s.Highlight.border.Height;
            };

            tutorialSteps.AddLast(secondStep);

            var thirdStep = new TutorialStep("Step3");
            thirdStep.Highlight = new Highlight(70, 70, 500);
            thirdStep.SetHighlightPosition = (s) =>
            {
                var position = InsertionHelpers.GetContributionVarianceColumnIconPosition();

                s.Highlight.Left = position.Left;
                s.Highlight.Top = position.Top;
            };

            // Only this highlight is forced topmost.
            thirdStep.Highlight.Topmost = true;

            tutorialSteps.AddLast(thirdStep);
        }
    }

}
