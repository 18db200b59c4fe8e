/*
 * Shows the welcome dialog modally and records completion on gettingStarted once it returns,
 * however the dialog was closed. It is offered on workbook activation under exactly the same
 * condition as ShouldPerform. Skip records nothing, and Stop hides, closes and forgets the form.
 */
using System.Windows;
using RalteTra.Forms.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.VisualizationLogic;

namespace RalteTra.GettingStarted.Tutorials
{
    public class WelcomeTutorial : Tutorial
    {
        private Forms.GettingStarted.WelcomeTutorial welcomeTutorial;

        public WelcomeTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
        }

        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            welcomeTutorial = new Forms.GettingStarted.WelcomeTutorial(this);
            // ShowDialog blocks until the window closes, so the completion call below follows
            // every way of closing it.
            welcomeTutorial.ShowDialog();
            gettingStarted.CompleteWelcomeTutorial();
        }

        public override bool ShouldPerform()
        {
            return gettingStarted.ShouldShowWelcomeTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            // The same show flag governs both normal starts and workbook activation.
            return ShouldPerform();            
        }

        public override void Skip()
        {
            
        }

        public override void Complete()
        {
            gettingStarted.CompleteWelcomeTutorial();            
        }

        public override void Stop()
        {
            // Null before StartTutorial or after a previous Stop, so repeated Stop calls do
            // nothing.
            if (welcomeTutorial != null)
            {
                welcomeTutorial.Hide();
                welcomeTutorial.Close();
                welcomeTutorial = null;
            }            
        }
    }
}
