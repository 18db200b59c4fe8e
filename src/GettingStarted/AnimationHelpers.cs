/*
 * Builds WPF DoubleAnimation timelines for fading and resizing, computes a screen-pixel point just
 * above the horizontal middle of a chart, and reads the first name of the Excel user. All members
 * are static and keep no state. The returned timelines carry no target, so callers must bind them
 * to a property before they run. The position helper goes through DpiHelpers to convert chart
 * points to screen pixels.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using RalteTra.Forms;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;
using MSForms = System.Windows.Forms;
using RalteTra.Logging;
using DebugLogger = RalteTra.Logging.DebugLogger;


namespace RalteTra.GettingStarted
{
    class AnimationHelpers
    {
        /// <summary>
        /// Animates from 0 to 1 over duration seconds after a beginTime-second delay; for example
        /// (0.5, 1) fades in between 1 s and 1.5 s after the storyboard starts.
        /// </summary>
        public static AnimationTimeline GetFadeInAnimation(double duration, double beginTime)
        {
            return new DoubleAnimation
            {
                From = 0,
                To = 1,
                Duration = new Duration(TimeSpan.FromSeconds(duration)),
                BeginTime = TimeSpan.FromSeconds(beginTime)
            };
        }

        /// <summary>
        /// The int widths widen to double for From and To, and an endingWidth below startingWidth
        /// gives a shrinking animation instead.
        /// </summary>
        public static AnimationTimeline GetWidthExpandingAnimation(int startingWidth, int endingWidth, double duration, double beginTime)
        {
            return new DoubleAnimation
            {
                From = startingWidth,
                To = endingWidth,
                Duration = new Duration(TimeSpan.FromSeconds(duration)),
                BeginTime = TimeSpan.FromSeconds(beginTime)
            };
        }

        /// <summary>
        /// Runs from start down to start - height with a fixed 0.8 s duration after a 0.6 s delay;
        /// for example start 400 and height 150 animate the value from 400 to 250.
        /// </summary>
        public static DoubleAnimation GetHeightExpandingAnimation(double start, double height)
        {
            return new DoubleAnimation
            {
                From = start,
                To = start - height,
                Duration = new Duration(TimeSpan.FromSeconds(.8)),
                BeginTime = TimeSpan.FromSeconds(.6)
            };
        }

        /// <summary>
        /// Uses the horizontal centre and top edge of the chart's bounding box, then moves 35 px
        /// left and height up, clamping each at 0. For example, pixel point (500, 300) with height
        /// 120 gives Left 465 and Top 180, while (20, 50) gives (0, 0); Top is cast to int only
        /// after clamping.
        /// </summary>
        public static Position GetMiddleOfChartPosition(Chart chart, double height = 0)
        {
            var bBox = chart.GetBoundingBox();
            var pos = DpiHelpers.PointsToScreenPixels(bBox.Left + bBox.Width / 2, bBox.Top);

            //center arrow x by arrow width
            return new Position
            {
                Left = Math.Max(0, pos.Left - 35), //do not allow point in -x space so that window isn't cut off
                Top = (int)Math.Max(0, pos.Top - height) //do not allow point in -y space so that window isn't cut off
            };
        }

        public static string GetOfficeName()
        {
            var app = AddinModule.CurrentInstance.ExcelApp;
            try
            {
                // Keeps the text before the first space, so "Ann Lee" yields "Ann", and a null or
                // empty name yields an empty string; exceptions thrown inside the try are logged
                // and also yield an empty string.
                var userName = app.UserName;
                if (string.IsNullOrEmpty(userName))
                {
                    return string.Empty;
                }
                if (userName.Contains(" "))
                {
                    var firstName = userName.Split(' ')[0];
                    return firstName;
                }
                return userName;
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Problem with office name." + ex.FormatExceptionMessage());
                return string.Empty;
            }
        }
    }
}
