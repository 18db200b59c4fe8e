/*
 * First callout of a two-step tutorial. DisplayStart fills the text from the tutorial and
 * positions the callout beside a settings window. It then shows the callout invisibly together
 * with a Highlight it owns, chooses left or bottom arrows, and animates width and opacity. Hiding
 * the callout closes the highlight at once, while HideHighlight fades it out instead. Skip_Click
 * marks the tutorial skipped, resets the active chart's settings buttons and starts the chart
 * tutorial through the stored controller.
 */
using System.Windows;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for TutorialStep1.xaml
    /// </summary>
    public partial class TutorialStep1
    {
        /// <summary>
        /// Assigned only in DisplayStart. Skip_Click uses it whenever a chart is active, so
        /// DisplayStart must already have run with a non-null settings window.
        /// </summary>
        private TutorialController tutorialController;
        /// <summary>
        /// Cleared once the highlight is closed or fading out, so each path closes it at most once.
        /// </summary>
        private Highlight highlight;

        private readonly TwoStepTutorial tutorial;
        private readonly bool bottomArrows;

        public TutorialStep1(TwoStepTutorial tutorial, bool bottomArrows = false)
        {
            this.bottomArrows = bottomArrows;
            this.tutorial = tutorial;
            InitializeComponent();

            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void Skip_Click(object sender, RoutedEventArgs e)
        {
            tutorial.Skip();
            var chart = ChartHelpers.GetActiveChart();
            if (chart != null)
            {
                var settingsButtons = chart.chartSettingsButtons;
                if (settingsButtons != null)
                {
                    settingsButtons.HideAllWindows();
                    settingsButtons.ClearButtonBackgrounds();
                }
                
                tutorialController.StartChartTutorial(chart);
            }
            Hide();
            Close();
        }

        public void DisplayStart(Window settingsWindow, TutorialController controller)
        {
            if (settingsWindow != null)
            {
                tutorialController = controller;
                Description.Text = tutorial.GetStep1Description();
                Header.Text = tutorial.GetStep1Header();
                // For report tutorials the header is a format string, and its placeholder receives
                // the active report's visualization count. With no active report the method
                // returns before positioning or showing anything, although the controller is
                // already stored.
                if (tutorial is ReportSettingsTutorial)
                {
                    var report = ReportHelpers.GetActiveReportFromSelection();
                    if (report != null)
                    {
                        Header.Text = string.Format(Header.Text, report.NumberOfVisualizations);
                    }
                    else
                    {
                        return;
                    }
                }
                var pos = tutorial.GetStep1Position(settingsWindow);

                Left = pos.Left;
                Top = pos.Top;
                highlight = tutorial.GetStep1Highlight();
                tutorial.SetStep1HighlightPosition(highlight, settingsWindow);
                // The window is made transparent before Show so it does not flash at full opacity
                // before AnimateWindow starts.
                Opacity = 0;
                Show();

                // WPF accepts only a window that has already been shown as an Owner, so this must
                // come after Show().
                highlight.Owner = this;
                highlight.Show();
                // Runs after Show because the bottom arrows are placed at
                // MainWindowBorder.ActualHeight, which holds the laid-out height only once the
                // window has been shown. The white arrow sits one unit above the green one.
                SetArrowsVisibility();

                AnimateWindow();
            }
        }

        private void SetArrowsVisibility()
        {
            if (bottomArrows)
            {
                LeftGreenArrow.Visibility = Visibility.Hidden;
                LeftWhiteArrow.Visibility = Visibility.Hidden;
                BottomGreenArrow.Visibility = Visibility.Visible;
                BottomGreenArrow.Margin = new Thickness(24, MainWindowBorder.ActualHeight, 0, 0);
                BottomWhiteArrow.Visibility = Visibility.Visible;
                BottomWhiteArrow.Margin = new Thickness(24, MainWindowBorder.ActualHeight - 1, 0, 0);
            }
            else
            {
                LeftGreenArrow.Visibility = Visibility.Visible;
                LeftWhiteArrow.Visibility = Visibility.Visible;
                BottomGreenArrow.Visibility = Visibility.Hidden;
                BottomWhiteArrow.Visibility = Visibility.Hidden;
            }
        }

        private void AnimateWindow()
        {
            // Width starts at 0 so the window does not show at full width before the width
            // animation begins.
            Width = 0;
            BeginAnimation(WidthProperty, AnimationHelpers.GetWidthExpandingAnimation(0, 247, 0.3, 0.5));
            Opacity = 0;
            BeginAnimation(OpacityProperty, AnimationHelpers.GetFadeInAnimation(0.3, 0.5));
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Hiding this window, as Skip_Click does, closes the highlight immediately without its
            // fade-out.
            if (Visibility == Visibility.Hidden && highlight != null)
            {
                highlight.Hide();
                highlight.Close();
                highlight = null;
            }
        }

        public void HideHighlight()
        {
            TryToHideHighlight();
        }

        private void TryToHideHighlight()
        {
            // Starts the highlight's fade-out; the highlight closes itself when the fade ends.
            // Dropping the reference stops Window_IsVisibleChanged from cutting that fade short.
            if (highlight != null)
            {
                highlight.HideTheHighlight();
                highlight = null;
            }
        }
    }
}
