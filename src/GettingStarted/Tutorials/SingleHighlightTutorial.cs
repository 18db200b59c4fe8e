using RalteTra.Forms.GettingStarted;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;
using RalteTra.Forms;
using System.IO;
using RalteTra.Helpers;
using System.Windows;
using Application = System.Windows.Application;
using System.Windows.Threading;

namespace RalteTra.GettingStarted.Tutorials
{
    /// <summary>
    /// Represents the tutorial for adding highlights to charts.
    /// </summary>
    public class SingleHighlightTutorial : Tutorial
    {
        private TutorialStepMessage tutorialMessage;
        private Highlight highlight;

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleHighlightTutorial"/> class.
        /// </summary>
        /// <param name="gettingStarted">The getting started.</param>
        public SingleHighlightTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
        }

        /// <summary>
        /// Completes highlight tutorial.
        /// </summary>
        public override void Complete()
        {
            // Completion is recorded by gettingStarted, which ShouldPerform also consults.
            gettingStarted.CompleteSingleHighlightTutorial();
        }

        /// <summary>
        /// Determines whether this instance should perform highlight tutorial.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if it should perform; otherwise, <c>false</c>.
        /// </returns>
        public override bool ShouldPerform()
        {
            return gettingStarted.ShouldShowSingleHighlightTutorial();
        }

        /// <summary>
        /// Determines whether this instance should peform tutorial on Excel workbook activate.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if it should perfort on workbook activate; otherwise, <c>false</c>.
        /// </returns>
        public override bool ShouldPerformOnWorkbookActivate()
        {
            // This tutorial needs an active chart, so it is never started from workbook
            // activation.
            return false;
        }

        /// <summary>
        /// Skip highlight tutorial.
        /// </summary>
        public override void Skip()
        {
        }

        /// <summary>
        /// Starts highlight tutorial for the specified settings window and tutorial controller.
        /// </summary>
        /// <param name="settingsWindow">The settings window.</param>
        /// <param name="tutorialController">The tutorial controller.</param>
        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            // Without an active chart nothing is shown and tutorialMessage stays null, so a later
            // Stop has nothing to close.
            Chart chart = ChartHelpers.GetActiveChart();
            if (chart != null)
            {
                tutorialMessage = new TutorialStepMessage(Localizations.Tutorials.SingleHighlightStep1Header,
                                                           Localizations.Tutorials.SingleHighlightStep1Description, false, true, null);
                // The video path is relative to the install directory, so Media\addHighlight.mp4
                // must ship beside the add-in.
                string mediaFile = "Media" + "\\" + "addHighlight.mp4";
                string pathToMediaFile =
                    Path.Combine(FilesystemHelpers.GetInstallDirectoryPath(), mediaFile);
                tutorialMessage.SetMedia(pathToMediaFile, 100, false);
                tutorialMessage.ShouldAnimateWindow = true;

                // ActualHeight is read before ShowMessage, so it may still be zero when the
                // chart's middle is computed for the window.
                Forms.Position chartMiddlePosition = AnimationHelpers.GetMiddleOfChartPosition(chart, tutorialMessage.ActualHeight);
                // The window is shifted 13 units left of the computed position; the top is used as
                // returned.
                tutorialMessage.Left = chartMiddlePosition.Left - 13;
                tutorialMessage.Top = chartMiddlePosition.Top;

                tutorialMessage.ShowMessage();
            }
        }

        /// <summary>
        /// Stops highlight tutoria.
        /// </summary>
        public override void Stop()
        {
            // Nulling the field after closing makes a second Stop a no-op instead of closing the
            // same window twice.
            if (tutorialMessage != null)
            {
                tutorialMessage.Close();
                tutorialMessage = null;
            }
            if (highlight != null)
                highlight.Close();

            // highlight is cleared even when it was already null, so after Stop neither window is
            // referenced.
            highlight = null;
        }
    }
}
