/*
 * A small window floats beside the selected small-multiples report and opens or closes that
 * report's settings window. The constructor binds it to the report in the current selection and
 * places it next to the report's group. The settings window is created on the first click and
 * reused for later toggles, and the button turns grey while the settings are visible.
 * RefreshPosition moves the button and any open settings together, and HideForms closes both. When
 * a tutorial controller is given, the tutorial starts on load and moves on when the settings open.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using RalteTra.GettingStarted;
using RalteTra.Helpers;
using RalteTra.Reporting;

namespace RalteTra.Forms.ReportSettings
{
    /// <summary>
    /// The button beside a selected small-multiples report that opens its settings; the
    /// counterpart of a chart's ChartSettingsButtons.
    /// </summary>
    public partial class ReportSettingsButtons : Window
    {
        private readonly TutorialController tutorialController;
        private readonly SmallMultiples report;
        private ReportSettings reportSettings;

        public ReportSettingsButtons(TutorialController tutorialController)
        {
            this.tutorialController = tutorialController;
            InitializeComponent();
            // The report is read once here, so the button stays tied to the report that was
            // selected when it was created.
            report = ReportHelpers.GetActiveReportFromSelection() as SmallMultiples;
            RefreshPosition();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (tutorialController != null && tutorialController.IsGettingStartedDemoWorkbookOpened)
            {
                tutorialController.StartReportTutorial(this);
            }
        }

        private void ShowReportSettings_Click(object sender, RoutedEventArgs e)
        {
            if (reportSettings == null)
            {
                // The settings window is built only once and reused; HideForms closes it and sets
                // it back to null.
                reportSettings = new ReportSettings(this, report, tutorialController);
                reportSettings.IsVisibleChanged += (o, args) =>
                {
                    // The background is grey (216,216,216) while the settings are visible and
                    // white otherwise, so the button shows whether it is toggled; the handler runs
                    // on every visibility change, whatever caused it.
                    ShowReportSettings.Background = new SolidColorBrush((bool)args.NewValue ? Color.FromRgb(216, 216, 216) : Color.FromRgb(255, 255, 255));
                };
            }
            // The button opens and closes the settings.
            if (reportSettings.IsVisible)
            {
                reportSettings.Hide();
                return;
            }
            // The settings are placed again before they are shown, because the button may have
            // moved with the report since they were last open.
            reportSettings.RefreshPosition();
            reportSettings.Show();
            reportSettings.Activate();
            // The tutorial moves on only when the settings open; the hide path returns before
            // this.
            if (Helpers.Helpers.IsTutorialStarted(tutorialController))
            {
                tutorialController.NextStep(reportSettings);
            }
        }

        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Helpers.Helpers.IsTutorialStarted(tutorialController))
            {
                tutorialController.HideHighlight<Tutorial>(sender);
            }
        }

        /// <summary>
        /// Places the button 12 px right of the report's group, 7 px above its top edge, and the
        /// open settings beside it.
        /// </summary>
        public void RefreshPosition()
        {
            // Without a group there is nothing to anchor to, so the window keeps its last
            // position.
            if (report.group == null)
            {
                return;
            }
            var group = report.group;
            // The group's right edge and top are in points and are turned into screen pixels
            // first; a converted point of (500, 200) gives Left 512 and Top 193.
            var position = DpiHelpers.PointsToScreenPixels(group.Left + group.Width, group.Top);
            Left = position.Left + 12;
            Top = position.Top - 7;
            // Only visible settings are moved; hidden ones are placed when they are next shown.
            if (reportSettings != null && reportSettings.IsVisible)
            {
                reportSettings.RefreshPosition();
            }
        }

        public void HideForms()
        {
            if (reportSettings != null)
            {
                reportSettings.Close();
                reportSettings = null;
            }
            Close();
        }

        public Position GetSettingsPosition()
        {
            // The top includes the button's top margin, so the position refers to the button
            // itself and not to the window edge; both values are truncated to int.
            return new Position { Left = (int)Left, Top = (int)(Top + ShowReportSettings.Margin.Top) };
        }
    }
}
