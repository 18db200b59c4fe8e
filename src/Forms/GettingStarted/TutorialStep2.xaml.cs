/*
 * Second callout of a two-step tutorial. Display stores the position source and the controller,
 * fills the text and places the window from the tutorial's step-2 position. It then shows the
 * window transparent and animates Top and opacity. The highlight appears only after the fade-in
 * completes, and only if this window is still visible. GetPositionWindow and GetController return
 * the values Display stored.
 */
using System;
using System.Windows;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for TutorialStep2.xaml
    /// </summary>
    public partial class TutorialStep2
    {
        private TutorialController tutorialController;
        private Highlight highlight;

        private readonly TwoStepTutorial tutorial;
        /// <summary>
        /// Set by Display and returned unchanged by GetPositionWindow.
        /// </summary>
        private IReturnPosition positionWindow;

        public TutorialStep2(TwoStepTutorial tutorial, int? width = null)
        {
            this.tutorial = tutorial;
            InitializeComponent();

            // A given width is applied to the window, OuterGrid and Border so all three stay the
            // same size. Otherwise the XAML sizes are kept.
            if (width != null)
            {
                Width = width.Value;
                OuterGrid.Width = width.Value;
                Border.Width = width.Value;
            }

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
                
                // tutorialController is assigned only in Display, so this relies on Display having
                // run.
                tutorialController.StartChartTutorial(chart);
            }
            Hide();
            Close();
        }

        public void Display(IReturnPosition posWindow, TutorialController controller)
        {
            positionWindow = posWindow;
            tutorialController = controller;
            Header.Text = tutorial.GetStep2Header();
            Description.Text = tutorial.GetStep2Description();
            var pos = tutorial.GetStep2Position(posWindow);

            Left = pos.Left;
            Top = pos.Top;
            highlight = tutorial.GetStep2Highlight();
            // The highlight is placed from the computed callout position pos, not from posWindow
            // directly.
            tutorial.SetStep2HighlightPosition(highlight, pos);
            Opacity = 0;
            Show();
            AnimateWindow(highlight);
        }

        public IReturnPosition GetPositionWindow()
        {
            return positionWindow;
        }
        
        private void AnimateWindow(Highlight highlight)
        {
            // Called after Show, so ActualHeight holds the laid-out height.
            BeginAnimation(TopProperty, AnimationHelpers.GetHeightExpandingAnimation(Top, ActualHeight));
            var fadeInAnimation = AnimationHelpers.GetFadeInAnimation(0.6, 1);
            // The handler uses the highlight passed in, captured at call time, not the field.
            // Checking IsVisible skips showing it if this window was hidden before the fade ended.
            // Owner also requires this window to have been shown.
            fadeInAnimation.Completed += (s, e) =>
            {
                try
                {
                    if (highlight != null && this != null && IsVisible)
                    {
                        highlight.Owner = this;
                        highlight.Show();
                    }
                }
                catch (Exception exception)
                {
                    // Any exception from setting Owner or showing the highlight is logged instead
                    // of escaping the animation callback.
                    LogHelper.Write(Logging.DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
                }
            };
            BeginAnimation(OpacityProperty, fadeInAnimation);
        }

        private void window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Hiding this window closes the highlight at once. Clearing the field makes a later
            // TryToHideHighlight do nothing.
            if (Visibility == Visibility.Hidden && highlight != null)
            {
                highlight.Hide();
                highlight.Close();
                highlight = null;
            }
        }

        private void TryToHideHighlight()
        {
            if (highlight != null)
            {
                // The fade-out closes the highlight itself. Nulling the field keeps
                // window_IsVisibleChanged from closing it mid-fade.
                highlight.HideTheHighlight();
                highlight = null;
            }
        }

        public TutorialController GetController()
        {
            return tutorialController;
        }

        public void HideHighlight()
        {
            TryToHideHighlight();
        }
    }
}
