/*
 * Configures the shared two-step tutorial flow for the report settings button of a
 * ReportSettingsButtons window. Unlike the chart tutorials, the first step's callout is placed
 * above and left of the button, clamped to the screen origin. The second step uses a fixed
 * highlight offset from the opened ReportSettings window. Completion and skipping are recorded on
 * gettingStarted. The tutorial is never offered on workbook activation.
 */
using System;
using System.Linq;
using System.Windows;
using RalteTra.Forms;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.ReportSettings;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Localizations;

namespace RalteTra.GettingStarted.Tutorials
{
    public class ReportSettingsTutorial : TwoStepTutorial
    {
        public ReportSettingsTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
            // Completion is recorded directly on gettingStarted, with no extra check.
            CompleteTutorialDelegate = gettingStarted.CompleteReportSettingsTutorial;
        }

        public override bool ShouldPerform()
        {
            return gettingStarted.ShouldShowReportSettingsTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            // Never started on workbook activation.
            return false;
        }

        public override void Skip()
        {
            gettingStarted.SkipReportSettingsTutorial();
        }

        protected override TutorialStep1 GetFirstStep()
        {
            // The true flag shows the first step's bottom arrows.
            return new TutorialStep1(this, true);
        }

        protected override TutorialStep2 GetSecondStep()
        {
            return new TutorialStep2(this, 256);
        }

        protected override TutorialCongratulate GetCongratulate()
        {
            return new TutorialCongratulate(this);
        }

        public override string GetStep1Header()
        {
            return Localizations.Tutorials.ReportSettingsStep1Header;
        }

        public override string GetStep2Header()
        {
            return Localizations.Tutorials.ReportSettingsStep2Header;
        }

        public override string GetStep1Description()
        {
            return Localizations.Tutorials.ReportSettingsStep1Description;
        }

        public override string GetStep2Description()
        {
            return Localizations.Tutorials.ReportSettingsStep2Description;
        }

        public override string GetCongratulationsDescription()
        {
            return Localizations.Tutorials.ReportSettingsCongratulationsDescription;
        }

        public override string GetCongratulationsHeader()
        {
            return Localizations.Tutorials.ReportSettingsCongratulationsHeader;
        }
        
        public override Position GetStep1Position(Window settingsWindow)
        {
            // Moves the callout up and left of the button, clamped at zero: a button at (100, 300)
            // gives (82, 179), and one at (10, 50) gives (0, 0).
            var buttonPosition = GetReportSettingsPosition(settingsWindow);
            return new Position()
            {
                Left = Math.Max(0, buttonPosition.Left - 18),
                Top = Math.Max(0, buttonPosition.Top - 121)
            };
        }
        
        public override Highlight GetStep1Highlight()
        {
            return GetButtonHighlight();
        }

        public override Highlight GetStep2Highlight()
        {
            // Fixed box size for the second step; SetStep2HighlightPosition sets its location.
            return new Highlight(240, 30, 300);
        }

        public override void SetStep1HighlightPosition(Highlight highlight, Window settingsWindow)
        {
            var buttonPosition = GetReportSettingsPosition(settingsWindow);
            AdjustHighlightPositionForButton(highlight, buttonPosition); 
        }

        Position GetReportSettingsPosition(Window window)
        {
            // The window must be a ReportSettingsButtons; otherwise the as cast is null and the
            // call throws.
            return (window as ReportSettingsButtons).GetSettingsPosition(); 
        }

        public override void SetStep2HighlightPosition(Highlight highlight, Position position)
        {
            // Example: a window at (200, 100) puts the highlight at (210, 163).
            highlight.Left = position.Left + 10;
            highlight.Top = position.Top + 63;
        }

        protected override bool SenderCanHideStep1Highlight<T>(object sender)
        {
            // Only a sender accepted by IsReportSettingsButton can hide the first-step highlight.
            return IsReportSettingsButton(sender);
        }

        public override bool IsCorrectTutorialForClickedWindow(IReturnPosition window)
        {
            // The second step applies only to the ReportSettings window.
            return window is ReportSettings;
        }

    }
}
