/*
 * Configures the shared two-step tutorial flow for the chart styles button. It provides the
 * localized texts, places the first step's callout and highlight against the styles button of a
 * ChartSettingsButtons window, and sizes and offsets a fixed highlight for the second step
 * relative to the opened window. Completion and skipping are recorded on gettingStarted. The
 * second step matches only a ChartStyles window, and this tutorial is never started on workbook
 * activation.
 */
using System.Windows;
using RalteTra.Forms;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Localizations;

namespace RalteTra.GettingStarted.Tutorials
{
    class ChartStylesTutorial : TwoStepTutorial
    {
        public ChartStylesTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
            // Completion is delegated to gettingStarted without any extra check.
            CompleteTutorialDelegate = gettingStarted.CompleteChartStylesTutorial;
        }

        public override bool ShouldPerform()
        {
            return gettingStarted.ShouldShowChartStylesTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            // Never offered on workbook activation; only ShouldPerform can start it.
            return false;
        }

        protected override TutorialStep1 GetFirstStep()
        {
            return new TutorialStep1(this);
        }

        protected override TutorialStep2 GetSecondStep()
        {
            return new TutorialStep2(this);
        }

        protected override TutorialCongratulate GetCongratulate()
        {
            return new TutorialCongratulate(this);
        }
     
        public override string GetStep1Header()
        {
            return Localizations.Tutorials.ChartStylesStep1Header;
        }

        public override string GetStep2Header()
        {
            return Localizations.Tutorials.ChartStylesStep2Header;
        }

        public override string GetStep1Description()
        {
            return Localizations.Tutorials.ChartStylesStep1Description;
        }
        public override string GetStep2Description()
        {
            return Localizations.Tutorials.ChartStylesStep2Description;
        }

        public override string GetCongratulationsDescription()
        {
            return Localizations.Tutorials.ChartStylesCongratulationsDescription;
        }

        public override string GetCongratulationsHeader()
        {
            return Localizations.Tutorials.ChartStylesCongratulationsHeader;
        }

        public override Position GetStep1Position(Window settingsWindow)
        {
            // Callout placed to the right of the styles button position.
            return GetRightButtonPosition(GetStylesButtonPosition(settingsWindow));
        }
        
        public override Highlight GetStep1Highlight()
        {
            return GetButtonHighlight();
        }

        public override Highlight GetStep2Highlight()
        {
            // Fixed box dimensions for the second step; its location comes from
            // SetStep2HighlightPosition.
            return new Highlight(178, 202, 100);
        }

        public override void SetStep1HighlightPosition(Highlight highlight, Window settingsWindow)
        {
            var buttonPosition = GetStylesButtonPosition(settingsWindow);
            AdjustHighlightPositionForButton(highlight, buttonPosition);
        }

        static Position GetStylesButtonPosition(Window settingsWindow)
        {
            // Requires a ChartSettingsButtons window; any other type makes the as cast null and
            // the call throws.
            return (settingsWindow as ChartSettingsButtons).GetStylesPosition();
        }

        public override void SetStep2HighlightPosition(Highlight highlight, Position position)
        {
            // Example: a window at (300, 150) puts the highlight at (306, 185).
            highlight.Left = position.Left + 6;
            highlight.Top = position.Top + 35;
        }

        protected override bool SenderCanHideStep1Highlight<T>(object sender)
        {
            // Only a sender recognised by IsChartStylesButton can hide the first-step highlight.
            return IsChartStylesButton(sender);
        }

        public override void Skip()
        {
            gettingStarted.SkipChartStylesTutorial();
        }

        public override bool IsCorrectTutorialForClickedWindow(IReturnPosition window)
        {
            // The second step is valid only for the ChartStyles window.
            return window is ChartStyles;
        }

    }
}
