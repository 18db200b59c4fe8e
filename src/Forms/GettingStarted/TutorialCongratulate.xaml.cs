/*
 * Shows a congratulations window for a two-step tutorial, taking its header and text from that
 * tutorial. The constructor only prepares the window. Display must be called afterwards to supply
 * the controller and place the window, either at a given point or centred on the chart. The button
 * then either stops the whole tutorial in close-button mode, or moves on: into the chart tutorial
 * when a chart is active, or else to the next tutorial.
 */
using System.Windows;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for TutorialCongratulate.xaml
    /// </summary>
    public partial class TutorialCongratulate
    {
        /// <summary>
        /// This field is only set in Display, so Next_OnClick depends on Display having run first.
        /// </summary>
        private TutorialController tutorialController;
        private readonly bool useCloseButton;
        private readonly Chart chart;

        public TutorialCongratulate(TwoStepTutorial tutorial, bool useCloseButton = false, Chart chart = null)
        {
            this.chart = chart;
            this.useCloseButton = useCloseButton;
            InitializeComponent();
            Header.Text = tutorial.GetCongratulationsHeader();
            Description.Text = tutorial.GetCongratulationsDescription();
            if (useCloseButton)
            {
                SetTheButton();
            }
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void SetTheButton()
        {
            Next.Content = Tutorials.Close;
            Next.Style = this.Resources["VisualizeButtonLabel"] as System.Windows.Style;
        }

        public void Display(IReturnPosition positionWindow, TutorialController controller)
        {
            tutorialController = controller;
            // The window is placed at the supplied point only when no chart was given and a
            // position source exists. Otherwise it is centred on the chart.
            var showUnderMouse = chart == null && positionWindow != null;
            // The window is shown while transparent so that ActualHeight is measured before
            // positioning. It is then raised by that height so it sits above the point. For
            // example, Top 500 with a height of 120 gives Top 380.
            this.Opacity = 0;
            Show();
            var position = showUnderMouse ? positionWindow.GetPosition() : AnimationHelpers.GetMiddleOfChartPosition(chart, this.Height);
            Left = position.Left;
            Top = showUnderMouse ? position.Top - this.ActualHeight : position.Top;
            this.Opacity = 1;
        }

        private void Next_OnClick(object sender, RoutedEventArgs e)
        {
            // This is the chart that is active now, not the chart field passed to the constructor.
            var chart = ChartHelpers.GetActiveChart();

            if (useCloseButton)
            {
                tutorialController.StopTutorial();
                Close();
                return;
            }

            if (chart != null)
            {
                // This branch leaves the window open.
                tutorialController.StartChartTutorial(chart);
            }
            else
            {
                Close();
                tutorialController.StartNextTutorial();
            }
        }
    }
}
