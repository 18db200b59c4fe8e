/*
 * Wraps the first-chart tutorial form. StartTutorial creates the form for the active chart and the
 * controller, Stop hides, closes and forgets it, and Complete records completion on
 * gettingStarted. The tutorial is offered only once the first chart insertion has been completed,
 * and never on workbook activation.
 */
using System.Windows;
using RalteTra.Forms.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;

namespace RalteTra.GettingStarted.Tutorials
{
    public class FirstChartTutorial : Tutorial
    {
        private Forms.GettingStarted.FirstChartTutorial firstChartTutorial;

        public FirstChartTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
        }
        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            // The chart is handed to the form as returned, including null when no chart is active.
            var chart = ChartHelpers.GetActiveChart();
            firstChartTutorial = new Forms.GettingStarted.FirstChartTutorial(this, chart, tutorialController);           
        }

        public override bool ShouldPerform()
        {
            // Both the show flag and InsertFirstChartCompleted must be true.
            return gettingStarted.ShouldShowFirstChartTutorial() && gettingStarted.InsertFirstChartCompleted;
        }
     
        public override bool ShouldPerformOnWorkbookActivate()
        {
            return false;
        }

        /// <summary>
        /// Skipping records nothing on gettingStarted.
        /// </summary>
        public override void Skip()
        {

        }

        public override void Complete()
        {
            gettingStarted.CompleteFirstChartTutorial();
        }

        public override void Stop()
        {
            // Null before StartTutorial or after a previous Stop, so repeated Stop calls do
            // nothing.
            if (firstChartTutorial != null)
            {
                firstChartTutorial.Hide();
                firstChartTutorial.Close();
                firstChartTutorial = null;
            }            
        }
    }
}
