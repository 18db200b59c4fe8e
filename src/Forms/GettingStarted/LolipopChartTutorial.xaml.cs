/*
 * Shows a popup centred on a chart that marks the lollipop-chart tutorial complete as soon as it
 * is built. Its header includes the Office name when one is available, and the window animates in.
 * On close, if a tutorial has started and the current one is the embedded-chart tutorial, it
 * clicks the active chart's settings button in code and advances that tutorial one step.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for LolipopChartTutorial.xaml
    /// </summary>
    public partial class LolipopChartTutorial
    {
        public LolipopChartTutorial(RalteTra.GettingStarted.Tutorials.LolipopChartTutorial lolipopChartTutorial, Chart chart)
        {
            InitializeComponent();
            lolipopChartTutorial.Complete();
            var position = AnimationHelpers.GetMiddleOfChartPosition(chart, this.Height);
            this.Left = position.Left;
            this.Top = position.Top;
            var officeName = AnimationHelpers.GetOfficeName();
            // The header format receives either an empty string or a space followed by the name. A
            // name X gives " X", and a missing name leaves no stray space.
            Header.Text = string.IsNullOrEmpty(officeName) ? string.Format(Tutorials.LolipopChartHeader, string.Empty) : string.Format(Tutorials.LolipopChartHeader, " " + officeName);
            AnimateWindow();
            Show();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }
        private void AnimateWindow()
        {
            const int width = 300;
            const double growthDurationInSeconds = 0.6;
            const double beginDelayInSeconds = 0.2;
            // The window starts at zero width and zero opacity. It then widens to 300 over 0.6 s
            // after a 0.2 s delay.
            this.Width = 0;
            this.BeginAnimation(WidthProperty, AnimationHelpers.GetWidthExpandingAnimation(0, width, growthDurationInSeconds, beginDelayInSeconds));
            this.Opacity = 0;
            this.BeginAnimation(OpacityProperty, AnimationHelpers.GetFadeInAnimation(0.3, 0.5));
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // The window is closed before the controller is consulted, so it is gone even when
            // none of the later steps apply.
            this.Hide();
            this.Close();

            var controller = AddinModule.CurrentInstance.tutorialController;
            if (Helpers.Helpers.IsTutorialStarted(controller))
            {
                var tutorial = controller.GetCurrentTutorial();
                if (tutorial is InsertEmbeddedChartTutorial)
                {
                    var chart = ChartHelpers.GetActiveChart();
                    if (chart != null)
                    {
                        // Raising ClickEvent in code runs the settings button's click handlers as
                        // if the user had clicked it. When no chart is active this is skipped, but
                        // NextStep still runs.
                        chart.chartSettingsButtons.ChartSettingsButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                    }
                    (tutorial as InsertEmbeddedChartTutorial).NextStep();
                }
            }
        }
    }
}
