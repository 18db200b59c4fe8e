/*
 * Multi-step tutorial that points the user at the export icon beside the chart-insertion icons and
 * then shows a final message. Its steps are built as a linked list of two entries named Step2 and
 * Step3; MultiStepTutorial handles how they are shown and advanced. Unlike the two-step tutorials,
 * it is also eligible on sheet activation whenever GettingStarted says to show it.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Windows;
using RalteTra.Forms;
using RalteTra.Forms.ChartInsertion;
using RalteTra.Forms.GettingStarted;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;

namespace RalteTra.GettingStarted.Tutorials
{
    using Tutorials = RalteTra.Localizations.Tutorials;

    public class ExportToPowerPointTutorial : MultiStepTutorial
    {
        public ExportToPowerPointTutorial(GettingStarted gettingStarted)
            : base(gettingStarted)
        {
            CompleteTutorialDelegate = gettingStarted.CompleteExportToPowerPointTutorial;
        }

        public override bool ShouldPerform()
        {
            return gettingStarted.ShouldShowExportToPowerPointTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            return gettingStarted.ShouldShowExportToPowerPointTutorial();
        }

        protected override void CreateTutorialSteps()
        {
            tutorialSteps = new LinkedList<TutorialStep>();

            TutorialStep step = new TutorialStep("Step2", null);
            step.Highlight = new Highlight(InsertionHelpers.GetExportIconWidth(), 77);

            // The box sits directly above the contribution icon, shifted right by the export icon
            // offset. The message starts 13 above the box, just past its right edge. For example,
            // with the icon at (500, 300), an offset of 40 and a 60 by 77 border, the box goes to
            // (540, 223) and the message to (600, 210).
            step.SetHighlightPosition = delegate(TutorialStep s)
            {
                var iconPosition = InsertionHelpers.GetContributionIconPosition();
                s.Highlight.Left = iconPosition.Left + InsertionHelpers.GetExportIconLeftPosition();
                s.Highlight.Top = iconPosition.Top - s.Highlight.border.Height; 
                s.StepMessage.Top = s.Highlight.Top - 13;
                s.StepMessage.Left = s.Highlight.Left + s.Highlight.border.Width;
            };

            step.StepMessage = new TutorialStepMessage(Tutorials.ExportToPowerPointStep2Header,
                Tutorials.ExportToPowerPointStep2Description);
            // With Next collapsed, this step shows no Next button.
            step.StepMessage.Next.Visibility = Visibility.Collapsed;
            step.StepMessage.ShouldAnimateWindow = true;
            
            step.StepCustomAction = delegate(TutorialStep s)
            {
                ChartHelpers.GetActiveExcelWorksheet().Range["H8"].Select();
            };

            step.StepCompleteAction = delegate(TutorialStep s)
            {
                Complete();
            };

            tutorialSteps.AddLast(step);

            step = new TutorialStep("Step3", null);
            TutorialStepMessage message = new TutorialStepMessage(Tutorials.ExportToPowerPointStep3Header,
                Tutorials.ExportToPowerPointStep3Description);
            // Step3 has no highlight. Its message sits 315 right of the contribution icon, at a
            // fixed width of 237, and appears without animation.
            var position = InsertionHelpers.GetContributionIconPosition();
            message.Left = position.Left + 315;
            message.Top = position.Top;
            message.MainWindowBorder.Width = 237;
            message.ShouldAnimateWindow = false;
            step.StepMessage = message;
            tutorialSteps.AddLast(step);
        }
    }
}
