/*
 * Shows a general message window for one tutorial step: a header, a description with optional bold
 * spans, optional media, an arrow pointing left or down, and a button. Callers set
 * ShouldAnimateWindow, ShouldRefreshPositionBeforeShow and RefreshPosition, then call ShowMessage,
 * which can move and animate the window before it appears. Unless a custom handler is given, the
 * button runs Next_ClickDefault. That method checks the type and step name of the controller's
 * current tutorial to decide whether to advance a step, stop, restart the chart tutorial, start
 * the next tutorial or go to the next worksheet.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.Logging;
using System.Windows.Controls;
using System.Windows.Documents;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for TutorialStepMessage.xaml
    /// </summary>
    public partial class TutorialStepMessage
    {
        public bool ShouldAnimateWindow { get; set; }
        public bool ShouldRefreshPositionBeforeShow { get; set; }
        private readonly bool hasCloseButton;
        private readonly bool hasBottomArrow;
        /// <summary>
        /// ShowMessage reads this only when ShouldRefreshPositionBeforeShow is true. When it is
        /// null the window keeps its current position.
        /// </summary>
        public Func<Position> RefreshPosition;

        public TutorialStepMessage(string header, string description, bool useCloseButton = false, bool useBottomArrow = true, RoutedEventHandler buttonClickHandler = null)
        {
            InitializeComponent();
            Header.Text = header;
            Description.Text = description;
            // Asterisks mark bold spans, and formatting is applied only when their count is even.
            // "Click *Next* now" splits into "Click ", "Next" and " now", with the middle part
            // bold. With an odd count the plain text, asterisks included, stays as it is.
            if (description != null && description.Contains("*"))
            {
                if (description.Count(c => c == '*') % 2 == 0)
                {
                    SetFormatedDescription(description);
                }
            }

            hasBottomArrow = useBottomArrow;
            SetArrowsVisibility();
            hasCloseButton = useCloseButton;
            if (useCloseButton)
            {
                SetTheCloseButton();
            }

            // A supplied handler fully replaces the default one, so Next_ClickDefault is not
            // attached at all.
            if (buttonClickHandler == null)
            {
                this.Next.Click += this.Next_ClickDefault;
            }
            else
            {
                this.Next.Click += buttonClickHandler;
            }

            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        /// <summary>
        /// Parts alternate between plain and bold, starting with plain, so the parts at odd indexes
        /// come out bold. Any text already in the description is replaced.
        /// </summary>
        public void SetBoldDescription(string[] descriptionParts)
        {
            bool doMakeBold = false;
            Description.Inlines.Clear();
            foreach (var part in descriptionParts)
            {
                var textRun = new Run(part);
                if (doMakeBold)
                {
                    textRun.FontWeight = FontWeights.Bold;
                }
                Description.Inlines.Add(textRun);
                doMakeBold = !doMakeBold;
            }
        }

        public void SetFormatedDescription(string description)
        {
            var descriptionParts = description?.Split('*');
            SetBoldDescription(descriptionParts);
        }

        /// <summary>
        /// Handlers are attached before Source is set. A click on the media always restarts it, and
        /// it loops only when repeat is true.
        /// </summary>
        public void SetMedia(string mediaUri, double? height = null, bool repeat = false)
        {
            Media.Visibility = Visibility.Visible;
            if (height != null)
            {
                Media.Height = (double)height;
            }
            if (repeat)
            {
                Media.MediaEnded += Media_MediaEnded;
            }
            Media.MouseDown += Media_MouseDown;
            Media.Source = new Uri(mediaUri);
        }

        private void Media_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Playback rewinds to the start and plays again. Any exception is logged rather
                // than thrown.
                Media.Position = TimeSpan.Zero;
                Media.Play();
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, ex.FormatExceptionMessage());
            }
        }

        private void Media_MediaEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                Media.Position = TimeSpan.Zero;
                Media.Play();
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, ex.FormatExceptionMessage());
            }
        }

        private void SetTheCloseButton()
        {
            Next.Content = Tutorials.Close;
            Next.Style = this.Resources["VisualizeButtonLabel"] as System.Windows.Style;
        }

        private void SetArrowsVisibility()
        {
            // Exactly one pair of arrows is visible. Hidden keeps the other pair's layout space,
            // so the window size does not change.
            if (hasBottomArrow)
            {
                LeftGreenArrow.Visibility = Visibility.Hidden;
                LeftWhiteArrow.Visibility = Visibility.Hidden;
                BottomGreenArrow.Visibility = Visibility.Visible;
                BottomWhiteArrow.Visibility = Visibility.Visible;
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
            double width = this.ActualWidth == double.NaN ? 350 : this.ActualWidth;
            // With a bottom arrow the window's Top is animated, starting after 0.2 s and lasting
            // 0.6 s, which overrides the helper's own timing. Otherwise the width grows from 0
            // over 2.6 s after a 0.1 s delay.
            if (hasBottomArrow)
            {
                var animation = AnimationHelpers.GetHeightExpandingAnimation(Top, this.ActualHeight);
                animation.BeginTime = TimeSpan.FromSeconds(0.2);
                animation.Duration = new Duration(TimeSpan.FromSeconds(0.6));
                this.BeginAnimation(TopProperty, animation);
            }
            else
            {
                this.Width = 0;
                this.BeginAnimation(WidthProperty, AnimationHelpers.GetWidthExpandingAnimation(0, (int)width, 2.6, 0.1));
            }
            this.BeginAnimation(OpacityProperty, AnimationHelpers.GetFadeInAnimation(0.5, 0.1));
        }

        public void ShowMessage()
        {
            if (ShouldRefreshPositionBeforeShow && RefreshPosition != null)
            {
                var position = RefreshPosition();
                this.Left = position.Left;
                this.Top = position.Top;
            }
            if (ShouldAnimateWindow)
            {
                // Opacity is set to 0 before Show so the window never flashes at full opacity.
                // AnimateWindow runs after Show because it reads ActualWidth and ActualHeight,
                // which are measured once the window is shown.
                this.Opacity = 0;
                Show();
                AnimateWindow();
            }
            else
            {
                Show();
            }
        }

        private void Next_ClickDefault(object sender, RoutedEventArgs e)
        {
            var tutorialController = AddinModule.CurrentInstance.tutorialController;
            // When there is no controller the click does nothing, and the window stays open.
            if (tutorialController == null)
            {
                return;
            }
            var tutorial = tutorialController.GetCurrentTutorial();

            if (tutorial is InsertEmbeddedChartTutorial)
            {
                // At step "Step3.2" of the embedded-chart tutorial the click only advances the
                // step. It does not close the window or touch the chart.
                if ((tutorial as InsertEmbeddedChartTutorial).CurrentStep?.Name == "Step3.2")
                {
                    (tutorial as InsertEmbeddedChartTutorial).NextStep();
                    return;
                }
            }
            if (hasCloseButton)
            {
                tutorialController.StopTutorial();
                Close();
            }
            else
            {
                var chart = ChartHelpers.GetActiveChart();
                if (chart != null)
                {
                    var chartSettingsButtons = chart.chartSettingsButtons;
                    if (chartSettingsButtons != null)
                    {
                        // The chart's popups and highlights are cleared before any of the branches
                        // below runs.
                        chartSettingsButtons.HideAllWindows();
                        chartSettingsButtons.ClearButtonBackgrounds();
                    }
                    // For these three tutorials the window is hidden rather than closed. The
                    // tutorial is marked complete, the current step is finished if the tutorial is
                    // multi-step, and the next worksheet is shown.
                    if (tutorial is SingleHighlightTutorial || tutorial is ExportToPowerPointTutorial || tutorial is WaterfallBreakTutorial)
                    {
                        Hide();
                        tutorial.Complete();
                        (tutorial as MultiStepTutorial)?.CurrentStep.FinishStep(true);
                        WorksheetHelpers.NavigateToNextWorksheet();
                        return;
                    }
                    // The embedded-chart tutorial only advances here, and the window stays open.
                    if (tutorial is InsertEmbeddedChartTutorial)
                    {
                        (tutorial as MultiStepTutorial)?.NextStep();
                        return;
                    }
                    tutorialController.StartChartTutorial(chart);
                    return;
                }

                // When no chart is active the window closes before the tutorial is moved on.
                this.Close();

                ScaleChartsTutorial scaleTutorial = tutorial as ScaleChartsTutorial;

                // The Step12 check below reads CurrentStep after this possible advance from Step9.
                if (scaleTutorial != null && scaleTutorial.CurrentStep.Name == "Step9")
                {
                    scaleTutorial.NextStep();
                }

                // Without an active chart, the update-values and embedded-chart tutorials start
                // the next tutorial. The three single-step tutorials, and scaling at Step12, go to
                // the next worksheet. Any other case only closes the window.
                if (tutorial is RalteTra.GettingStarted.Tutorials.UpdateChartValuesTutorial || tutorial is InsertEmbeddedChartTutorial)
                {
                    tutorialController.StartNextTutorial();
                }
                else if (tutorial is SingleHighlightTutorial || tutorial is ExportToPowerPointTutorial || tutorial is WaterfallBreakTutorial || (scaleTutorial?.CurrentStep?.Name == "Step12"))
                {
                    WorksheetHelpers.NavigateToNextWorksheet();
                }
            }
        }
    }
}
