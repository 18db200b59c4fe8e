/*
 * Shows a full-screen welcome window whose header includes the Office name, with its content
 * fading in. Closing it marks the welcome tutorial complete, activates the add-in's ribbon tab and
 * starts the next tutorial through the add-in's controller.
 */
using System.Windows;
using RalteTra.GettingStarted;
using RalteTra.Helpers;
using RalteTra.Localizations;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for WelcomeTutorial.xaml
    /// </summary>
    public partial class WelcomeTutorial
    {
        private readonly RalteTra.GettingStarted.Tutorials.WelcomeTutorial welcomeTutorial;
        public WelcomeTutorial(RalteTra.GettingStarted.Tutorials.WelcomeTutorial welcomeTutorial)
        {
            this.welcomeTutorial = welcomeTutorial;
            InitializeComponent();
            var officeName = AnimationHelpers.GetOfficeName();
            this.WelcomeHeader.Text = string.Format(Tutorials.WelcomeHeader, officeName);
            // Maximising waits for SourceInitialized, when the native window exists.
            this.SourceInitialized += (snd, arg) => { this.WindowState = System.Windows.WindowState.Maximized; };
            // Before that, the window is shifted left by half its XAML width.
            Left = Left - this.Width / 2;
            AnimateWindow();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void AnimateWindow()
        {
            Container.Opacity = 0;
            // Only Container fades in; the window's own opacity is not changed.
            Container.BeginAnimation(OpacityProperty, AnimationHelpers.GetFadeInAnimation(1, 0));
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            welcomeTutorial.Complete();
            this.Hide();
            this.Close();
            AddinModule.CurrentInstance.ActivateRibbonTab(AddinModule.CurrentInstance.RalteTraRibbon.Id);
            AddinModule.CurrentInstance.tutorialController.StartNextTutorial();
        }
    }
}
