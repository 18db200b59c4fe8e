/*
 * Shows a small popup centred on a chart, grows and fades it in, and on close hands control to the
 * tutorial controller so the chart tutorial starts for the active chart. The constructor marks the
 * first-chart tutorial complete, positions the window and shows it, so callers only need to
 * construct it. The controller passed in is kept for the close handler.
 */
using System.Windows;
using System.Windows.Media.Animation;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for FirstChartTutorial.xaml
    /// </summary>
    public partial class FirstChartTutorial
    {
        private readonly TutorialController tutorialController;

        public FirstChartTutorial(RalteTra.GettingStarted.Tutorials.FirstChartTutorial firstChartTutorial, Chart chart, TutorialController tutorialController)
        {
            this.tutorialController = tutorialController;
            firstChartTutorial.Complete();
            InitializeComponent();
            // The position depends on this.Height, which only holds its XAML value after
            // InitializeComponent, so this call must stay after it.
            var position = AnimationHelpers.GetMiddleOfChartPosition(chart, this.Height);
            this.Left = position.Left;
            this.Top = position.Top;
            AnimateWindow();
            Show();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void AnimateWindow()
        {
            const int width = 247;
            const double growthDurationInSeconds = 0.6;
            const double beginDelayInSeconds = 0.2;
            // Width and Opacity are forced to 0 so the window starts collapsed and invisible. It
            // then grows to 247 wide over 0.6 s, starting after a 0.2 s delay, while it fades in.
            this.Width = 0;
            this.BeginAnimation(WidthProperty, AnimationHelpers.GetWidthExpandingAnimation(0, width, growthDurationInSeconds, beginDelayInSeconds));
            this.Opacity = 0;
            this.BeginAnimation(OpacityProperty, AnimationHelpers.GetFadeInAnimation(0.3, 0.5));
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            var chart = ChartHelpers.GetActiveChart();
            if (chart != null)
            {
                // The settings popups are hidden and the button highlights cleared before the
                // chart tutorial restarts, so none of them remain from the earlier step.
                var buttons = chart.chartSettingsButtons;
                if (buttons != null)
                {
                    buttons.HideAllWindows();
                    buttons.ClearButtonBackgrounds();
                }
                tutorialController.StartChartTutorial(chart);
            }
            // The window closes whether or not an active chart was found.
            this.Hide();
            this.Close();
        }
    }
}
