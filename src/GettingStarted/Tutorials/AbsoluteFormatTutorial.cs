/*
 * Configures the shared two-step tutorial flow for the chart settings button. It supplies the
 * localized texts, the placement of the first step's callout and highlight next to the settings
 * button of a ChartSettingsButtons window, and a fixed-size highlight box offset from the opened
 * window for the second step. Completion is recorded on gettingStarted through the
 * CompleteTutorialDelegate set in the constructor, and skipping through
 * SkipAbsoluteFormatTutorial. The second step applies only when the clicked window is a variance,
 * part-to-whole or time-and-structure settings window.
 */
using System.Windows;
using RalteTra.Forms;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.VisualizationSettings.ChartSpecificForms;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;

namespace RalteTra.GettingStarted.Tutorials
{
    class AbsoluteFormatTutorial : TwoStepTutorial
    {
        public AbsoluteFormatTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
            // Completion goes straight to gettingStarted, with no check before the tutorial is
            // marked complete, unlike MoveChartTutorial.
            CompleteTutorialDelegate = gettingStarted.CompleteAbsoluteFormatTutorial;
        }

        public override bool ShouldPerform()
        {
            return gettingStarted.ShouldShowAbsoluteFormatTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            // Unlike ShouldPerform, workbook activation also requires an active chart; with none,
            // the tutorial is not offered.
            return gettingStarted.ShouldShowAbsoluteFormatTutorial() && ChartHelpers.GetActiveChart() != null;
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
            return Localizations.Tutorials.AbsoluteFormatStep1Header;
        }

        public override string GetStep2Header()
        {
            return Localizations.Tutorials.AbsoluteFormatStep2Header;
        }

        public override string GetStep1Description()
        {
            return Localizations.Tutorials.AbsoluteFormatStep1Description;
        }
        public override string GetStep2Description()
        {
            return Localizations.Tutorials.AbsoluteFormatStep2Description;
        }

        public override string GetCongratulationsDescription()
        {
            return Localizations.Tutorials.AbsoluteFormatCongratulations;
        }

        public override string GetCongratulationsHeader()
        {
            return Localizations.Tutorials.AbsoluteFormatCongratulationsHeader;
        }

        public override Position GetStep1Position(Window settingsWindow)
        {
            // The callout sits to the right of the settings button, via the base helper
            // GetRightButtonPosition.
            return GetRightButtonPosition(GetSettingsButtonPosition(settingsWindow));
        }
        
        public override Highlight GetStep1Highlight()
        {
            return GetButtonHighlight();
        }

        public override Highlight GetStep2Highlight()
        {
            // Fixed box size for the second step; SetStep2HighlightPosition places it afterwards.
            return new Highlight(118, 41, 100);
        }

        public override void SetStep1HighlightPosition(Highlight highlight, Window settingsWindow)
        {
            var buttonPosition = GetSettingsButtonPosition(settingsWindow);
            AdjustHighlightPositionForButton(highlight, buttonPosition);
        }

        static Position GetSettingsButtonPosition(Window settingsWindow)
        {
            // settingsWindow must be a ChartSettingsButtons: any other window makes the as cast
            // null and this call throws NullReferenceException.
            return (settingsWindow as ChartSettingsButtons).GetSettingsPosition();
        }

        public override void SetStep2HighlightPosition(Highlight highlight, Position position)
        {
            // Offsets the box from the window's position, e.g. a window at (400, 200) puts the
            // highlight at (459, 269).
            highlight.Left = position.Left + 59;
            highlight.Top = position.Top + 69;
        }

        protected override bool SenderCanHideStep1Highlight<T>(object sender)
        {
            // Only a sender accepted by IsChartSettingsButton may hide the first-step highlight; T
            // is not used.
            return IsChartSettingsButton(sender);
        }

        public override void Skip()
        {
            gettingStarted.SkipAbsoluteFormatTutorial();
        }

        public override bool IsCorrectTutorialForClickedWindow(IReturnPosition window)
        {
            // Any of the three settings window types qualifies; every other window returns false.
            return window is VarianceSettings || window is PartToWholeSettings || window is TimeAndStructureSettings;
        }
    }
}
