/*
 * Wraps the lollipop chart tutorial form. It is offered only while the active chart is a
 * dot-shaped time-and-structure chart and gettingStarted still wants to show it. StartTutorial
 * creates the form only when a chart is active. Stop hides, closes and drops the form. Skip and
 * Complete record the outcome on gettingStarted.
 */
using System.Windows;
using RalteTra.Forms.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;

namespace RalteTra.GettingStarted.Tutorials
{
    public class LolipopChartTutorial : Tutorial
    {

        private Forms.GettingStarted.LolipopChartTutorial lolipopChartTutorial;

        public LolipopChartTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
        }

        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            var chart = ChartHelpers.GetActiveChart();
            // With no active chart no form is created, and Stop then has nothing to close.
            if (chart != null)
            {
                lolipopChartTutorial = new Forms.GettingStarted.LolipopChartTutorial(this, chart);
            }
            
        }

        public override bool ShouldPerform()
        {
            // The chart shape is checked first, so the gettingStarted flag is read only for a dot
            // chart.
            return IsLolipopChart() && gettingStarted.ShouldShowLolipopTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            return false;
        }
        
        private bool IsLolipopChart() {
            // The ?. operator yields null for a missing chart or one that is not a
            // TimeAndStructureChart; null never equals ChartShape.Dot, so such charts return
            // false.
            return (ChartHelpers.GetActiveChart() as TimeAndStructureChart)?.ChartShape == ChartShape.Dot;
        }

        public override void Skip()
        {
            gettingStarted.SkipLolipopTutorial();
        }

        public override void Complete()
        {
            gettingStarted.CompleteLolipopTutorial();            
        }

        public override void Stop()
        {
            // Null before StartTutorial, after Stop, or when no chart was active, so Stop is then
            // a no-op.
            if (lolipopChartTutorial != null)
            {
                lolipopChartTutorial.Hide();
                lolipopChartTutorial.Close();
                lolipopChartTutorial = null;
            }            
        }
    }
}
