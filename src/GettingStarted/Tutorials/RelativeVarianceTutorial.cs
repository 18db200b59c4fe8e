/*
 * Runs a two-step tutorial shown only while the active chart is a PlusMinusDotChart and
 * gettingStarted still asks for it, never on workbook activation. Headers and descriptions come
 * from localized tutorial strings. Step 1 is placed and highlighted from the settings button of a
 * ChartSettingsButtons window. Step 2 is placed at fixed offsets from a given position. Completing
 * or skipping the tutorial is reported back to gettingStarted.
 */
using System.Windows;
using RalteTra.Forms;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;
using RalteTra.Localizations;
using RalteTra.Forms.VisualizationSettings.ChartSpecificForms;

namespace RalteTra.GettingStarted.Tutorials {
	class RelativeVarianceTutorial : TwoStepTutorial {
		public RelativeVarianceTutorial(GettingStarted gettingStarted) : base(gettingStarted) {
			// Completion is routed to the GettingStarted instance passed in, so that object
			// records this tutorial as finished.
			CompleteTutorialDelegate = gettingStarted.CompleteRelativeVarianceTutorial;			
		}

		public override bool ShouldPerform() {
			// The chart type is checked first, so gettingStarted is only asked when a
			// PlusMinusDotChart is active.
			return ChartHelpers.GetActiveChart() is PlusMinusDotChart && gettingStarted.ShouldShowRelativeVarianceTutorial();
		}

        public override bool ShouldPerformOnWorkbookActivate()
        {
            return false;
        }

		protected override TutorialStep1 GetFirstStep() {
			return new TutorialStep1(this, false);
		}

		protected override TutorialStep2 GetSecondStep() {
			return new TutorialStep2(this);
		}

		protected override TutorialCongratulate GetCongratulate() {
			return new TutorialCongratulate(this);
		}

		public override string GetStep1Header() {
			return RalteTra.Localizations.Tutorials.RelativeVarianceStep1Header;
		}

		public override string GetStep2Header() {
			return RalteTra.Localizations.Tutorials.RelativeVarianceStep2Header;
		}

		public override string GetStep1Description() {
			return RalteTra.Localizations.Tutorials.RelativeVarianceStep1Description;
		}
		public override string GetStep2Description() {
			return RalteTra.Localizations.Tutorials.RelativeVariancetStep2Description;
		}

		public override string GetCongratulationsDescription() {
			return RalteTra.Localizations.Tutorials.RelativeVarianceCongratulations;
		}

		public override string GetCongratulationsHeader() {
			return RalteTra.Localizations.Tutorials.RelativeVarianceCongratulationsHeader;
		}

		public override Position GetStep1Position(Window settingsWindow) {
			// Step 1 is placed to the right of the settings button rather than over it.
			return GetRightButtonPosition(GetSettingsButtonPosition(settingsWindow));
		}

		public override Highlight GetStep1Highlight() {
			return GetButtonHighlight();
		}

		public override Highlight GetStep2Highlight() {
			// Only the size and shape are fixed here; SetStep2HighlightPosition sets the position
			// later.
			return new Highlight(225,29,100);
		}

		public override void SetStep1HighlightPosition(Highlight highlight, Window settingsWindow) {
			var position = GetSettingsButtonPosition(settingsWindow);
			AdjustHighlightPositionForButton(highlight, position);
		}

		static Position GetSettingsButtonPosition(Window settingsWindow) {
            // The window must be a ChartSettingsButtons; any other window makes the as-cast yield
            // null and this call throw.
            return (settingsWindow as ChartSettingsButtons).GetSettingsPosition();
		}

		public override void SetStep2HighlightPosition(Highlight highlight, Position position) {
			// The highlight sits at a fixed offset from the position, so a position at (10, 20)
			// puts it at (15, 187).
			highlight.Left = position.Left + 5;
            highlight.Top = position.Top + 167;
		}
		protected override bool SenderCanHideStep1Highlight<T>(object sender) {
			// Only a sender that is the chart settings button hides the step 1 highlight.
			return IsChartSettingsButton(sender);
		}

		public override void Skip() {
			gettingStarted.SkipRelativeVarianceTutorial();
		}

		public override bool IsCorrectTutorialForClickedWindow(IReturnPosition window) {
			// Only a VarianceSettings window counts as belonging to this tutorial.
			return window is VarianceSettings;
		}
	}
}
