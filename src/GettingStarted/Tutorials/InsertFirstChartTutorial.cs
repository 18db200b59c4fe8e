/*
 * Runs a three-step guided tour for inserting a first chart, offered only when the active
 * worksheet defines the name InputData1. StartTutorial resolves that name to a range and starts
 * the base tutorial only if the range exists. It then listens for Excel selection changes.
 * Selecting cells inside the range activates the add-in's ribbon tab, removes the listener and
 * advances from the first step to the ribbon-icon and chart-button highlights. Stop also removes
 * the listener, so a tour ended early leaves no handler attached.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using RalteTra;
using RalteTra.Helpers;
using System.Windows;
using System.Windows.Forms;
using RalteTra.Forms;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.ChartInsertion;
using RalteTra.Localizations;

namespace RalteTra.GettingStarted.Tutorials
{
    public class InsertFirstChartTutorial : MultiStepTutorial
    {
        /// <summary>
        /// Name looked up on the active worksheet by every check in this class; without it the tour
        /// never runs.
        /// </summary>
        private const string INPUT_DATA_NAME = "InputData1";

        /// <summary>
        /// Set by GetTutorialRanges; CreateTutorialSteps reads its screen position and DetectClick
        /// compares each new selection against it, so it must be set before either runs.
        /// </summary>
        private Range inputDataRange;

        public InsertFirstChartTutorial(GettingStarted gettingStarted) : base(gettingStarted) 
        {
            CompleteTutorialDelegate = gettingStarted.CompleteInsertFirstChart;
        }

        public override void StartTutorial(System.Windows.Window settingsWindow, TutorialController tutorialController)
        {
            // Without the range the base tutorial is never started and no selection handler is
            // attached.
            bool shouldStart = GetTutorialRanges();
            if (!shouldStart)
            {
                return; // Cannot tutorial
            }

            base.StartTutorial(settingsWindow, tutorialController);

            // Step 1 hides its Next button, so this handler is the only way the tour moves past
            // that step.
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange += new AddinExpress.MSO.ADXExcelSheet_EventHandler(DetectClick);
        }

        private bool GetTutorialRanges()
        {
            // Any exception while looking up the name or reading its range is treated like a
            // missing range and stops the tour.
            try
            {
                Name inputDataName = WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME);
                inputDataRange = inputDataName?.RefersToRange;

                if (inputDataRange == null)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        protected override void CreateTutorialSteps()
        {
            tutorialSteps = new LinkedList<TutorialStep>();
            
            TutorialStep step = new TutorialStep("Step1", null);
            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.InsertFirstChartStep1Header, Localizations.Tutorials.InsertFirstChartStep1Description, false, true);

            step.StepMessage.Next.Visibility = Visibility.Collapsed;

            // The message is anchored at the range's top-left corner, converted from points to
            // screen pixels and shifted 12 pixels left; a corner at pixel (300, 200) puts it at
            // (288, 200).
            var topLeftPosition = DpiHelpers.PointsToScreenPixels(inputDataRange.Left, inputDataRange.Top);
            step.StepMessage.Left = topLeftPosition.Left - 12;
            step.StepMessage.Top = topLeftPosition.Top;

            step.StepMessage.ShouldAnimateWindow = true;

            step.DataRange = inputDataRange;

            tutorialSteps.AddLast(step);

            step = new TutorialStep("Step2", null);
            step.Highlight = new Highlight(InsertionHelpers.GetVarianceRibbonIconWidth(), 77, 500);
            step.SetHighlightPosition = (s) =>
            {
                var position = InsertionHelpers.GetVarianceIconHighlightPosition();
                s.Highlight.Left = position.Left;
                // The highlight's top edge is raised by its border height above the icon position,
                // and the message sits 13 pixels above the highlight and just right of its border.
                s.Highlight.Top = position.Top - s.Highlight.border.Height;

                s.StepMessage.Top = s.Highlight.Top - 13;
                s.StepMessage.Left = s.Highlight.Left + s.Highlight.border.Width;
            };

            step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.InsertFirstChartStep2Header, Localizations.Tutorials.InsertFirstChartStep2Description, true, false);

            step.StepMessage.Next.Visibility = Visibility.Collapsed;

            step.StepMessage.ShouldAnimateWindow = true;

            tutorialSteps.AddLast(step);

            step = new TutorialStep("Step3", null);
            // The last step has no message; its highlight over the variance column chart button is
            // kept topmost.
            step.Highlight = new Highlight(70,70,500);
            step.SetHighlightPosition = (s) =>
            {
                var position = InsertionHelpers.GetVarianceColumnChartHighlightPosition();
                s.Highlight.Left = position.Left;
                s.Highlight.Top = position.Top;
            };

            step.Highlight.Topmost = true;

            tutorialSteps.AddLast(step);

        }

        public override bool ShouldPerform()
        {
            // True only while the tutorial is uncompleted, GettingStarted allows it and the active
            // worksheet defines InputData1.
            return !gettingStarted.InsertFirstChartCompleted && gettingStarted.ShouldShowFirstChartTutorial() && WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME) != null;
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            // Same three conditions as ShouldPerform, checked when a workbook is activated.
            return !gettingStarted.InsertFirstChartCompleted && gettingStarted.ShouldShowFirstChartTutorial() && WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME) != null;
        }

        public override void Skip()
        {
            // Skipping does nothing here; the selection handler stays attached until a matching
            // selection or Stop removes it.
            return;
        }


        private void DetectClick(object Sh, object sheet, object Target)
        {
            Range rangeChange = Target as Range;
            if (rangeChange == null || inputDataRange == null)
            {
                return; // Range could not be cast to a Range object, or it doesn't exist. That means there are no tutorials.
            }

            if (RangeHelpers.IsRangeWithinRange(rangeChange, inputDataRange))
            {
                AddinModule.CurrentInstance.ActivateRibbonTab(AddinModule.CurrentInstance.RalteTraRibbon.Id);
                // A new delegate with the same target and method compares equal, so this removes
                // the handler added in StartTutorial.
                AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= new AddinExpress.MSO.ADXExcelSheet_EventHandler(DetectClick);

                // The handler is already detached at this point, so a later matching selection
                // cannot advance the tour a second time.
                if (IsFirstStep)
                {
                    NextStep(); // Start the rest of the tutorials.
                }
            }

        }

        public override void Stop()
        {
            base.Stop();
            // Removing a handler that is no longer attached has no effect, so Stop can run after
            // DetectClick has already detached it.
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= new AddinExpress.MSO.ADXExcelSheet_EventHandler(DetectClick);
        }
    }
}
