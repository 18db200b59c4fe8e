/*
 * A floating window that lists the add-in's chart styles and sits next to the chart settings
 * buttons. Each time it becomes visible it rebuilds the list from
 * AddinModule.CurrentInstance.Styles and selects the active chart's current style, which it
 * remembers in selectedStyle. Hovering an item previews that style on the active chart, and
 * leaving the item puts the remembered style back. Releasing the mouse commits the selected style
 * to the chart alone or to its whole report. doNothide is true while each handler is changing the
 * chart.
 */
using System;
using System.Windows;
using System.Windows.Input;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Standards;
using Style = RalteTra.Standards.Style;

namespace RalteTra.Forms.VisualizationSettings.CommonForms
{
    public partial class ChartStyles : IRefreshable, IReturnPosition
    {
        public bool doNothide = false;
        private Style selectedStyle;
        private readonly ChartSettingsButtons chartSettingsButtons;
        private readonly TutorialController tutorialController;

        public ChartStyles(ChartSettingsButtons chartSettingsButtons, TutorialController tutorialController)
        {
            this.tutorialController = tutorialController;
            this.chartSettingsButtons = chartSettingsButtons;
            InitializeComponent();

            // Runs after InitializeComponent so that Width and Height come from the loaded layout.
            RefreshPosition();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        public void RefreshPosition()
        {
            var position = chartSettingsButtons.GetStylesPosition();
            bool left = chartSettingsButtons?.IsShownOnTheLeft ?? false;
            // Example: with the styles button at Left 1000 and a Width of 300, the left side gives
            // 1000 - 300 - 5 = 695 and the right side gives 1040.
            Left = left ? position.Left - Width - 5 : position.Left + 40;
            Top = position.Top;
            // Height is NaN when it is sized automatically, so the clamp is skipped. Example:
            // Height 400 and Top 800 on a 1080 screen gives 1200 > 1030, so Top becomes 630.
            if (!Double.IsNaN(Height) && Top + Height > SystemParameters.VirtualScreenHeight - 50)
            {
                Top = SystemParameters.VirtualScreenHeight - Height - 50;
            }
        }

        private void StylesListBox_LeftMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A release over the list's empty area or scroll bar with no style selected applies
            // nothing.
            if (StylesListBox.SelectedIndex < 0)
                return;

            doNothide = true;
            var chart = ChartHelpers.GetActiveChart();
            // The list index maps straight onto Styles because the items are added in that same
            // order when the window is shown.
            selectedStyle = AddinModule.CurrentInstance.Styles[StylesListBox.SelectedIndex];
            // A standalone chart has no report, so the style always goes to the chart. Otherwise
            // the ApplyToChart choice decides.
            if (chart.IsStandaloneChart || ApplyToChart.IsChecked == true)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, $"Apply style {selectedStyle?.Name}", chart);
                chart.Style = selectedStyle;
                // The tutorial completes only when a style is applied to a single chart.
                tutorialController?.CompleteTutorial<ChartStylesTutorial>();
            }
            else
            {
                var report = ReportHelpers.GetReportFromId(chart.ReportId);
                LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, $"Apply style {selectedStyle?.Name}", report);
                report?.ApplyStyle(selectedStyle);
            }
            doNothide = false;
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Visibility == Visibility.Visible)
            {
                var chart = ChartHelpers.GetActiveChart();
                // Remembered so the mouse-leave handler can undo a hover preview.
                this.selectedStyle = chart.Style;

                // Cleared so items do not pile up each time the window is shown again.
                StylesListBox.Items.Clear();
                foreach (var style in AddinModule.CurrentInstance.Styles)
                {
                    var listBoxItem = new System.Windows.Controls.ListBoxItem { Content = style.Name };
                    listBoxItem.MouseEnter += ListboxOnMouseEnter;
                    listBoxItem.MouseLeave += ListboxOnMouseLeave;
                    StylesListBox.Items.Add(listBoxItem);

                    // Matched by name, not by reference, to find the item to preselect.
                    if (selectedStyle.Name == style.Name)
                    {
                        StylesListBox.SelectedIndex = StylesListBox.Items.Count-1;
                    }
                }

                if (chart.IsStandaloneChart)
                {
                    ApplyToStackPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ApplyToStackPanel.Visibility = Visibility.Visible;
                    ApplyToReport.IsEnabled = true;
                    // Each time the window is shown, the choice resets to applying to the whole
                    // report.
                    ApplyToReport.IsChecked = true;
                    ApplyToChart.IsEnabled = true;
                }
            }

        }

        private void ListboxOnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            doNothide = true;
            var chart = ChartHelpers.GetActiveChart();
            if (chart == null)
            {
                doNothide = false;
                return;
            }
            // Restores the style that was current when the window opened, or the one committed
            // last.
            if (selectedStyle != null && chart.Style != selectedStyle)
            {
                chart.Style = selectedStyle;
            }
            doNothide = false;
        }

        private void ListboxOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            doNothide = true;
            var chart = ChartHelpers.GetActiveChart();
            if (chart == null)
            {
                doNothide = false;
                return;
            }
            var listboxItem = sender as System.Windows.Controls.ListBoxItem;
            // If several styles share the hovered name, the last one in the list is applied.
            if (chart.Style.Name != (string)listboxItem.Content)
            {
                foreach (var style in AddinModule.CurrentInstance.Styles)
                {
                    if (style.Name == ((string)listboxItem.Content))
                    {
                        chart.Style = style;
                    }
                }
            }
            doNothide = false;
        }

        private void Title_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        public Position GetPosition()
        {
            // Left and Top are truncated to whole pixels.
            return new Position()
            {
                Left = (int)Left,
                Top = (int)Top
            };
        }

        private void StylesListBox_MouseEnter(object sender, MouseEventArgs e)
        {
            // The highlight is hidden only while a tutorial is running.
            if (Helpers.Helpers.IsTutorialStarted(tutorialController)) { 
                tutorialController.HideHighlight<ChartStylesTutorial>(sender);
            }
        }
    }
}
