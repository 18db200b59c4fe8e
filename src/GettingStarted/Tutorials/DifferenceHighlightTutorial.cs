/*
 * Two-step tutorial for the difference highlight feature. Step one points at the
 * difference-highlight button in the chart settings buttons window. When that button's
 * DifferenceHighlightForm opens, step two highlights an area inside the form. Texts come from
 * localized resources, and eligibility, skipping and completion go through GettingStarted.
 */
using System.Windows;
using RalteTra.Forms;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Localizations;

namespace RalteTra.GettingStarted.Tutorials
{
    using Tutorials = RalteTra.Localizations.Tutorials;

    public class DifferenceHighlightTutorial : TwoStepTutorial
    {
        public DifferenceHighlightTutorial(GettingStarted gettingStarted)
            : base(gettingStarted)
        {
            // The base Complete calls this delegate, so GettingStarted records this tutorial as
            // done.
            CompleteTutorialDelegate = gettingStarted.CompleteDifferenceHighlightTutorial;
        }

        public override string GetCongratulationsDescription()
        {
            return Tutorials.DifferenceHighlightCongratulationsDescription;
        }

        public override string GetCongratulationsHeader()
        {
            return Tutorials.DifferenceHighlightCongratulationsHeader;
        }

        public override string GetStep1Description()
        {
            return Tutorials.DifferenceHighlightStep1Description;
        }

        public override string GetStep1Header()
        {
            return Tutorials.DifferenceHighlightStep1Header;
        }

        public override Highlight GetStep1Highlight()
        {
            return GetButtonHighlight();
        }

        /// <summary>
        /// The window must be a ChartSettingsButtons; any other window makes the as-cast null, and
        /// the call then throws.
        /// </summary>
        private static Position GetDifferenceButtonPosition(Window settingsWindow)
        {
            ChartSettingsButtons buttonsWindow = settingsWindow as ChartSettingsButtons;
            
            return buttonsWindow.GetDifferenceHighlightPosition();
        }

        /// <summary>
        /// The message sits 35 right of and 17 above the button position; for example, a button at
        /// (100, 200) gives (135, 183).
        /// </summary>
        public override Position GetStep1Position(Window settingsWindow)
        {
            return GetRightButtonPosition(GetDifferenceButtonPosition(settingsWindow));
        }

        public override string GetStep2Description()
        {
            return Tutorials.DifferenceHighlightStep2Description;
        }

        public override string GetStep2Header()
        {
            return Tutorials.DifferenceHighlightStep2Header;
        }

        /// <summary>
        /// A fixed 118 by 25 box, placed by SetStep2HighlightPosition.
        /// </summary>
        public override Highlight GetStep2Highlight()
        {
            return new Highlight(118, 25);
        }

        public override bool IsCorrectTutorialForClickedWindow(IReturnPosition window)
        {
            return window is DifferenceHighlightForm;
        }

        /// <summary>
        /// The 49 by 49 box starts 7 up and left of the button; for example, a button at (100, 200)
        /// puts the box at (93, 193).
        /// </summary>
        public override void SetStep1HighlightPosition(Highlight highlight, Window settingsWindow)
        {
            Position position = GetDifferenceButtonPosition(settingsWindow);
            AdjustHighlightPositionForButton(highlight, position);
        }

        /// <summary>
        /// Offsets are taken from the form's position; for example, a form at (300, 400) puts the
        /// box at (306, 590).
        /// </summary>
        public override void SetStep2HighlightPosition(Highlight highlight, Position position)
        {
            highlight.Left = position.Left + 6;
            highlight.Top = position.Top + 190;
        }

        public override bool ShouldPerform()
        {
            return gettingStarted.ShouldShowDifferenceHighlightTutorial();
        }

        /// <summary>
        /// Sheet activation never starts this tutorial; it starts only through the chart or report
        /// button paths, StartNextTutorial or NextStep.
        /// </summary>
        public override bool ShouldPerformOnWorkbookActivate()
        {
            return false;
        }

        public override void Skip()
        {
            gettingStarted.SkipDifferenceHighlightTutorial();
        }

        protected override TutorialCongratulate GetCongratulate()
        {
            return new TutorialCongratulate(this);
        }

        protected override TutorialStep1 GetFirstStep()
        {
            return new TutorialStep1(this);
        }

        protected override TutorialStep2 GetSecondStep()
        {
            return new TutorialStep2(this);
        }

        /// <summary>
        /// T is ignored; only a Button named DiffHighlightButton can hide step one.
        /// </summary>
        protected override bool SenderCanHideStep1Highlight<T>(object sender)
        {
            return IsDifferenceHighlightButton(sender);
        }

        /// <summary>
        /// Step two is anchored at the form's own reported position.
        /// </summary>
        public override Position GetStep2Position(IReturnPosition window)
        {
            return window.GetPosition();
        }
    }
}
