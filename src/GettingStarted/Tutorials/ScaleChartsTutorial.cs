/*
 * Runs a guided, multi-step Excel tutorial in which the user inserts two charts from named input
 * ranges, moves each chart to a named destination range, and then selects and scales the charts.
 * StartTutorial first resolves four defined names on the active worksheet into ranges, and it
 * returns before the base tutorial starts if any name is missing. DetectClick listens to
 * SheetSelectionChange and advances the tutorial in two cases: on the first step when the
 * selection lies in the first input range, or on "Step5" when it lies in the second. StartTutorial
 * attaches that handler, Step1's completion detaches it, Step5 re-attaches and then detaches it,
 * and Stop removes it. Step1's message position is read from inputDataRange1 when the steps are
 * built, so the ranges must be resolved before CreateTutorialSteps runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalteTra.Forms.GettingStarted;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.MSO;
using System.Windows;
using RalteTra.Helpers;
using RalteTra.Forms;
using RalteTra.Forms.ChartInsertion;
using RalteTra.Localizations;

namespace RalteTra.GettingStarted.Tutorials
{
    public class ScaleChartsTutorial : MultiStepTutorial
    {
        #region const
        /// <summary>
        /// Defined names that GetTutorialRanges looks up on the active worksheet; the tutorial
        /// starts only if all four resolve to ranges.
        /// </summary>
        private const string INPUT_DATA_NAME_1 = "InputData1";
        private const string INPUT_DATA_NAME_2 = "InputData2";
        private const string MOVE_TO_NAME_1 = "MoveTo1";
        private const string MOVE_TO_NAME_2 = "MoveTo2";
        #endregion

        #region fields
        /// <summary>
        /// Ranges resolved from the defined names; DetectClick and the step positioning callbacks
        /// read them, and they stay null until GetTutorialRanges assigns them.
        /// </summary>
        private Excel.Range inputDataRange1;
        private Excel.Range inputDataRange2;
        private Excel.Range moveDestinationRange1;
        private Excel.Range moveDestinationRange2;
        #endregion

        #region properties
        public bool FirstChartInserted { get; set; }

        public bool SecondChartInserted { get; set; }
        #endregion

        public ScaleChartsTutorial(GettingStarted gettingStarted)
            : base(gettingStarted)
        {
            this.CompleteTutorialDelegate = gettingStarted.CompleteScaleTutorial;
        }

        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            // Resolving the ranges before base.StartTutorial means a sheet without the names shows
            // no tutorial and never subscribes DetectClick.
            if (!this.GetTutorialRanges())
            {
                return;
            }
            base.StartTutorial(settingsWindow, tutorialController);

            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange += DetectClick;
        }

        private bool GetTutorialRanges()
        {
            // Any exception while looking up a name or reading RefersToRange is treated as the
            // names being absent; fields assigned before the exception keep their values.
            try
            {
                var inputDataName1 = WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME_1);
                this.inputDataRange1 = inputDataName1 == null ? null : inputDataName1.RefersToRange;

                var inputDataName2 = WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME_2);
                this.inputDataRange2 = inputDataName2 == null ? null : inputDataName2.RefersToRange;

                var moveTo1 = WorksheetHelpers.GetNameFromActiveWorksheet(MOVE_TO_NAME_1);
                this.moveDestinationRange1 = moveTo1 == null ? null : moveTo1.RefersToRange;

                var moveTo2 = WorksheetHelpers.GetNameFromActiveWorksheet(MOVE_TO_NAME_2);
                this.moveDestinationRange2 = moveTo2 == null ? null : moveTo2.RefersToRange;

                // All four ranges are required, so one missing name makes the whole result false,
                // even though the other fields stay set.
                return (this.inputDataRange1 != null && this.inputDataRange2 != null && this.moveDestinationRange1 != null && this.moveDestinationRange2 != null);
            }
            catch
            {
                return false;
            }

        }

        private void DetectClick(object sender, object sheet, object changedRange)
        {
            // Excel passes the new selection as object; anything that is not a Range, or a call
            // made before inputDataRange1 is resolved, is ignored.
            var range = changedRange as Excel.Range;
            if (range == null || inputDataRange1 == null)
            {
                return;
            }
            // Activating the add-in's ribbon tab before NextStep keeps the contribution icon that
            // the next step highlights on screen.
            if (RangeHelpers.IsRangeWithinRange(range, inputDataRange1) && this.IsFirstStep)
            {
                AddinModule.CurrentInstance.ActivateRibbonTab(AddinModule.CurrentInstance.RalteTraRibbon.Id);
                this.NextStep();
                return;
            }
            if (RangeHelpers.IsRangeWithinRange(range, inputDataRange2))
            {
                // The match is on the step name string, so renaming "Step5" in CreateTutorialSteps
                // would stop the second input range from advancing the tutorial.
                if (this.CurrentStep?.Name == "Step5")//Navigate if second input data is selected and current step is step5
                {
                    AddinModule.CurrentInstance.ActivateRibbonTab(AddinModule.CurrentInstance.RalteTraRibbon.Id);
                    this.NextStep();
                    return;
                }
            }
        }

        public override void Stop()
        {
            base.Stop();
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick;
        }

        /// <summary>
        /// The same GettingStarted check gates both explicit starts and starts on workbook
        /// activation.
        /// </summary>
        public override bool ShouldPerform()
        {
            return this.gettingStarted.ShouldShowScaleTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            return this.gettingStarted.ShouldShowScaleTutorial();
        }

        public override void Skip()
        {
            // The skip is recorded with GettingStarted before the base class runs its own skip
            // handling.
            this.gettingStarted.SkipScaleTutorial();
            base.Skip();
        }

        protected override void CreateTutorialSteps()
        {
            // Steps run in the order of the AddLast calls below.
            this.tutorialSteps = new LinkedList<TutorialStep>();

            var step = new TutorialStep("Step1", "Insert waterfall chart 1 - highlight input data");

            var message = new TutorialStepMessage(Localizations.Tutorials.InsertZebraChart, Localizations.Tutorials.InsertFirstChartStep1Description);
            // Next is hidden, so this step advances when DetectClick sees a selection inside
            // inputDataRange1.
            message.Next.Visibility = Visibility.Collapsed;
            // The position is computed once here, not in a SetMessagePosition callback; if the
            // range's top-left maps to screen (400, 200), the message sits at Left 387, Top 200.
            message.Left = DpiHelpers.PointsToScreenPixels(inputDataRange1.Left, inputDataRange1.Top).Left - 13;
            message.Top = DpiHelpers.PointsToScreenPixels(inputDataRange1.Left, inputDataRange1.Top).Top;
            message.ShouldAnimateWindow = true;
            step.DataRange = this.inputDataRange1;

            step.StepMessage = message;
            // Detaching on completion stops selections made during the insert and move steps from
            // triggering DetectClick until Step5 re-attaches it.
            step.StepCompleteAction = (s) => { AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick; };

            this.tutorialSteps.AddLast(step);

            step = new TutorialStep("Step2", "Highlight ribbon contribution icon");
            // Width comes from the ribbon icon and height is fixed at 77; the top is raised by the
            // border height so the frame sits over the icon.
            step.Highlight = new Highlight(InsertionHelpers.GetContrbutionRibbonIconWidth(), 77d);
            step.SetHighlightPosition = (s) =>
            {
                var ribbonIconPosition = InsertionHelpers.GetContributionIconPosition();
                s.Highlight.Left = ribbonIconPosition.Left;
                s.Highlight.Top = ribbonIconPosition.Top - s.Highlight.border.Height;
            };
            this.tutorialSteps.AddLast(step);

            step = new TutorialStep("Step3", "Insert waterfall chart 1 - Step 3");
            // A fixed 70 by 70 frame placed at the contribution variance column icon.
            step.Highlight = new Highlight(70, 70);
            step.SetHighlightPosition = (s) =>
                {
                    var iconPosition = InsertionHelpers.GetContributionVarianceColumnIconPosition();
                    s.Highlight.Left = iconPosition.Left;
                    s.Highlight.Top = iconPosition.Top;
                };
            step.Highlight.Topmost = true;//In case of complete excel window

            this.tutorialSteps.AddLast(step);


            step = new TutorialStep("Step4", null);
            // Step4 targets the first destination range, and its message is placed 13 pixels left
            // of that range's top-left corner.
            step.DataRange = this.moveDestinationRange1;

            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.MoveChartStep1Header, Localizations.Tutorials.MoveChartToSelectedRange);
            step.StepMessage.Next.Visibility = Visibility.Collapsed;

            step.SetMessagePosition = (s) =>
            {
                s.StepMessage.Left = DpiHelpers.PointsToScreenPixels(moveDestinationRange1.Left, moveDestinationRange1.Top).Left - 13;
                s.StepMessage.Top = DpiHelpers.PointsToScreenPixels(moveDestinationRange1.Left, moveDestinationRange1.Top).Top;
            };
            step.StepMessage.ShouldAnimateWindow = true;
            this.tutorialSteps.AddLast(step);

            step = new TutorialStep("Step5", null);

            // This step reuses Step1's description under a different header.
            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.InsertAnotherZebraChart, Localizations.Tutorials.InsertFirstChartStep1Description);
            step.StepMessage.Next.Visibility = Visibility.Collapsed;

            step.SetMessagePosition = (s) =>
            {
                s.StepMessage.Left = DpiHelpers.PointsToScreenPixels(inputDataRange2.Left, inputDataRange2.Top).Left - 13;
                s.StepMessage.Top = DpiHelpers.PointsToScreenPixels(inputDataRange2.Left, inputDataRange2.Top).Top;
            };

            step.StepMessage.ShouldAnimateWindow = true;
            step.DataRange = this.inputDataRange2;
            // Re-attaching here lets DetectClick advance from Step5 when inputDataRange2 is
            // selected; the completion action detaches the handler again.
            step.StepCustomAction = (s) => { AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange += DetectClick; };
            step.StepCompleteAction = (s) => { AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick; };

            this.tutorialSteps.AddLast(step);

            // Step6 and Step7 repeat the ribbon and icon highlights of Step2 and Step3 for the
            // second chart.
            step = new TutorialStep("Step6", "Highlight ribbon contribution icon");
            step.Highlight = new Highlight(InsertionHelpers.GetContrbutionRibbonIconWidth(), 77d);
            step.SetHighlightPosition = (s) =>
                {
                    var ribbonIconPosition = InsertionHelpers.GetContributionIconPosition();
                    s.Highlight.Left = ribbonIconPosition.Left;
                    s.Highlight.Top = ribbonIconPosition.Top - s.Highlight.border.Height;
                };
            this.tutorialSteps.AddLast(step);

            step = new TutorialStep("Step7", "highlight contribution column chart icon");
            step.Highlight = new Highlight(70, 70);
            step.SetHighlightPosition = (s) =>
            {
                var iconPosition = InsertionHelpers.GetContributionVarianceColumnIconPosition();
                s.Highlight.Left = iconPosition.Left;
                s.Highlight.Top = iconPosition.Top;
            };
            step.Highlight.Topmost = true;//In case of complete excel window
            this.tutorialSteps.AddLast(step);

            step = new TutorialStep("Step8", "move chart to destination range 2");
            // Step8 and the steps after it all anchor their messages to the second destination
            // range.
            step.DataRange = this.moveDestinationRange2;
            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.MoveChartStep1Header, Localizations.Tutorials.MoveChartToSelectedRange);
            step.StepMessage.Next.Visibility = Visibility.Collapsed;

            step.SetMessagePosition = (s) =>
            {
                s.StepMessage.Left = DpiHelpers.PointsToScreenPixels(moveDestinationRange2.Left, moveDestinationRange2.Top).Left - 13;
                s.StepMessage.Top = DpiHelpers.PointsToScreenPixels(moveDestinationRange2.Left, moveDestinationRange2.Top).Top;
            };
            step.StepMessage.ShouldAnimateWindow = true;
            this.tutorialSteps.AddLast(step);

            // The jump from Step8 to Step10 has no effect in this class, since only the name
            // "Step5" is compared anywhere.
            step = new TutorialStep("Step10", null);

            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.ScaleChartsSelectHeader, Localizations.Tutorials.ScaleChartsSelectDescription);
            step.StepMessage.Next.Visibility = Visibility.Collapsed;

            step.SetMessagePosition = (s) =>
            {
                s.StepMessage.Left = DpiHelpers.PointsToScreenPixels(moveDestinationRange2.Left, moveDestinationRange2.Top).Left - 13;
                s.StepMessage.Top = DpiHelpers.PointsToScreenPixels(moveDestinationRange2.Left, moveDestinationRange2.Top).Top;
            };
            step.StepMessage.ShouldAnimateWindow = true;
            step.StepCustomAction = (s) => { };
            this.tutorialSteps.AddLast(step);

            step = new TutorialStep("Step11", null);

            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.ScaleChartsScaleHeader, Localizations.Tutorials.ScaleChartsScaleDescription);
            step.StepMessage.Next.Visibility = Visibility.Collapsed;

            step.SetMessagePosition = (s) =>
            {
                s.StepMessage.Left = DpiHelpers.PointsToScreenPixels(moveDestinationRange2.Left, moveDestinationRange2.Top).Left - 13;
                s.StepMessage.Top = DpiHelpers.PointsToScreenPixels(moveDestinationRange2.Left, moveDestinationRange2.Top).Top;
            };

            step.StepMessage.ShouldAnimateWindow = true;

            // The frame is offset from the contribution icon by the scale-icon margin; with an
            // icon top of 100 and a border height of 45, Top is 100 - 45 - 32 = 23.
            step.Highlight = new Highlight(50, 45);
            step.SetHighlightPosition = (s) =>
            {
                var ribbonIconPosition = InsertionHelpers.GetContributionIconPosition();
                var language = InsertionHelpers.GetLanguage();
                s.Highlight.Left = ribbonIconPosition.Left + InsertionHelpers.GetScaleIconLeftMargin();
                s.Highlight.Top = ribbonIconPosition.Top - s.Highlight.border.Height - 32;
            };
            // Completion is signalled when Step11 finishes, so the tutorial counts as complete
            // before the closing Step12 message appears.
            step.StepCompleteAction = (s) =>
                {
                    this.Complete();
                };


            this.tutorialSteps.AddLast(step);

            step = new TutorialStep("Step12", "the end");

            // Unlike the earlier message steps, Step12 keeps its Next button visible, and its
            // message sits 15 pixels higher than Step10 and Step11 at the same range.
            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.ScaleChartsCompleteHeader, Localizations.Tutorials.ScaleChartsCompleteDescription);
            step.SetMessagePosition = (s) =>
            {
                s.StepMessage.Left = DpiHelpers.PointsToScreenPixels(moveDestinationRange2.Left, moveDestinationRange2.Top).Left - 13;
                s.StepMessage.Top = DpiHelpers.PointsToScreenPixels(moveDestinationRange2.Left, moveDestinationRange2.Top).Top - 15;
            };
            step.StepMessage.ShouldAnimateWindow = true;

            this.tutorialSteps.AddLast(step);
        }
    }
}
