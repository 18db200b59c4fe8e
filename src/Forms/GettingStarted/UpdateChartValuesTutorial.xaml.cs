/*
 * Shows a callout and a Highlight around a region given in points by the tutorial object's Left,
 * Top, Width and Height. The constructor converts the region to screen pixels, places both
 * windows, starts the callout animation and shows both. Stop closes the highlight and then the
 * callout. Stop runs from the close button and whenever the window's Visibility becomes Hidden.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Tutorials;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for UpdateChartValuesTutorial.xaml
    /// </summary>
    public partial class UpdateChartValuesTutorial
    {
        private readonly RalteTra.GettingStarted.Tutorials.UpdateChartValuesTutorial updateChartValuesTutorial;
        private Highlight highlight;

        public UpdateChartValuesTutorial(Range range, RalteTra.GettingStarted.Tutorials.UpdateChartValuesTutorial updateChartValuesTutorial)
        {
            this.updateChartValuesTutorial = updateChartValuesTutorial;
            InitializeComponent();

            // The callout is anchored at the region's top-right corner (Left + Width, Top) and the
            // highlight at its top-left (Left, Top).
            var messagePosition = DpiHelpers.PointsToScreenPixels(updateChartValuesTutorial.Left + updateChartValuesTutorial.Width, updateChartValuesTutorial.Top);
            var highLightPosition = DpiHelpers.PointsToScreenPixels(updateChartValuesTutorial.Left, updateChartValuesTutorial.Top);
            // The callout is offset 7 right and 26 up from the top-right corner.
            Left = messagePosition.Left + 7;
            Top = messagePosition.Top - 26;
            // The highlight is 24 wider and 18 taller than the region and starts 6 left and 6 up
            // from its corner. A 500 ms delay means it reaches full opacity 1500 ms after showing.
            highlight = new Highlight(updateChartValuesTutorial.Width + 24, updateChartValuesTutorial.Height + 18, 500) { Left = highLightPosition.Left - 6, Top = highLightPosition.Top - 6 };
            AnimateWindow();
            highlight.Show();
            Show();
            RalteTra.Helpers.FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void AnimateWindow()
        {
            Width = 0;
            BeginAnimation(WidthProperty, AnimationHelpers.GetWidthExpandingAnimation(0, 247, 0.6, 0.2));
            Opacity = 0;
            BeginAnimation(OpacityProperty, AnimationHelpers.GetFadeInAnimation(0.3, 0.5));
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // Marks the tutorial skipped before tearing down both windows.
            updateChartValuesTutorial.Skip();
            Stop();
        }

        private void Border_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Checks the window's own Visibility, so the Hide inside Stop also reaches this
            // handler.
            if (Visibility == Visibility.Hidden)
            {
                Stop();
            }
        }

        public void Stop()
        {
            HideHighlight();
            Hide();
            Close();
        }

        private void HideHighlight()
        {
            if (highlight != null)
            {
                // Closes the highlight immediately without its fade-out. Clearing the field makes
                // repeated calls harmless.
                highlight.Hide();
                highlight.Close();
                highlight = null;
            }
        }

    }
}
