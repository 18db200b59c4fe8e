/*
 * A window that fades in after a delay whenever it becomes visible, and can be faded out and
 * closed on request. Becoming visible starts DisplayTheHighlight. HideTheHighlight fades the
 * window out and closes it when that animation completes. Both animate Opacity through
 * BeginAnimation, so starting one replaces the one already running.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for Highlight.xaml
    /// </summary>
    public partial class Highlight
    {
        /// <summary>
        /// Milliseconds the window stays fully transparent after becoming visible. The one-second
        /// fade-in starts only after this delay.
        /// </summary>
        private readonly int delayInMiliseconds;

        /// <summary>
        /// This is the ctor.
        /// </summary>
        /// <param name="width">width.</param>
        /// <param name="height">height.</param>
        /// <param name="delayInMiliseconds">delayinMiliseconds.</param>
        public Highlight(double width, double height, int delayInMiliseconds = 300)
        {
            this.delayInMiliseconds = delayInMiliseconds;
            // border is a named element that InitializeComponent creates, so its size can only be
            // set after this call.
            InitializeComponent();
            border.Width = width;
            border.Height = height;
            RalteTra.Helpers.FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void Highlight_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Checks the window's current Visibility rather than the event args. The fade-in
            // replays every time the window becomes visible again.
            if (Visibility == Visibility.Visible)
            {
                DisplayTheHighlight();
            }
        }

        /// <summary>
        /// This method additionally postpones and displays the highlight.
        /// </summary>
        private void DisplayTheHighlight()
        {
            var doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
            EasingDoubleKeyFrame easingDoubleKeyFrame = new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(new
                TimeSpan(0)));
            doubleAnimationUsingKeyFrames.KeyFrames.Add(easingDoubleKeyFrame);
            // Holds opacity at 0 until the delay ends. With the default 300 ms the window is
            // invisible for 300 ms and fully opaque at 1300 ms. With 500 ms it is fully opaque at
            // 1500 ms.
            easingDoubleKeyFrame = new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, delayInMiliseconds)));
            doubleAnimationUsingKeyFrames.KeyFrames.Add(easingDoubleKeyFrame);
            easingDoubleKeyFrame = new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, 1000 + delayInMiliseconds)));
            doubleAnimationUsingKeyFrames.KeyFrames.Add(easingDoubleKeyFrame);
            BeginAnimation(OpacityProperty, doubleAnimationUsingKeyFrames);
        }

        /// <summary>
        /// This method animates the hides highlightWindow and closes it in the end.
        /// </summary>
        public void HideTheHighlight()
        {
            var doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
            // The first key frame is opacity 1 at time zero. If the fade-in is still running, the
            // window jumps to fully opaque and then fades out over 500 ms.
            EasingDoubleKeyFrame easingDoubleKeyFrame = new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(new TimeSpan(0)));
            doubleAnimationUsingKeyFrames.KeyFrames.Add(easingDoubleKeyFrame);
            easingDoubleKeyFrame = new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, 500)));
            doubleAnimationUsingKeyFrames.KeyFrames.Add(easingDoubleKeyFrame);
            // Hiding and closing wait for Completed so the fade-out is seen before the window goes
            // away.
            doubleAnimationUsingKeyFrames.Completed += AnimationOnCompleted;
            BeginAnimation(OpacityProperty, doubleAnimationUsingKeyFrames);
        }

        private void AnimationOnCompleted(object sender, EventArgs eventArgs)
        {
            Hide();
            Close();
        }
    }
}
