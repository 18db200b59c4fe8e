/*
 * Settings window for the active part-to-whole chart, covering absolute and relative number
 * formats, small-label suppression, the apply-to scope and first or last point legends. The
 * constructor finds the chart, fills the controls from it and only then sets triggerEvents, which
 * the legend handlers check so that setting their radio buttons from chart state does not apply a
 * change. Each handler sends its change either to the chart alone, when it is standalone or the
 * ApplyTo chart button is checked, or to the report found by the chart's ReportId. Each time the
 * window becomes visible, the legend and relative format controls are filled again from the chart.
 */
using System.Windows;
using System.Windows.Controls;
using RalteTra.ExcelHandlers;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.VisualizationLogic;
using RalteTra.VisualizationLogic.DifferenceHighlight;

namespace RalteTra.Forms.VisualizationSettings.ChartSpecificForms
{
    public partial class PartToWholeSettings : IRefreshable, IReturnPosition
    {
        /// <summary>
        /// False during construction, and while the legend radio buttons are refilled on a new
        /// show, so checking them there does not apply their handlers.
        /// </summary>
        private bool triggerEvents;
        private readonly PartToWholeChart partToWholeChart;
        private readonly ChartSettingsButtons chartSettingsButtons;
        private readonly TutorialController tutorialController;
        /// <summary>
        /// True while either format control has set its own DoNotHide, such as while RelativeFormat
        /// is applying a format.
        /// </summary>
        public bool DoNotHide => AbsoluteFormat.DoNotHide || RelativeFormat.DoNotHide;

        public PartToWholeSettings(ChartSettingsButtons chartSettingsButtons, TutorialController tutorialController)
        {
            triggerEvents = false;
            this.tutorialController = tutorialController;
            this.chartSettingsButtons = chartSettingsButtons;
            InitializeComponent();
            RefreshPosition();

            // A missing or non part-to-whole active chart gives null; the window then closes, and
            // the rest of setup, including triggerEvents = true, is skipped.
            partToWholeChart = ChartHelpers.GetActiveChart() as PartToWholeChart;

            if (partToWholeChart == null)
            {
                Close();
                return;
            }

            // SetLegendPosition checks the legend radio buttons while triggerEvents is still
            // false, so their Checked handlers return at once instead of adding legends.
            SetAbsoluteFormat();
            SetRelativeFormat();
            SetSupressLabels();
            SetApplyTo();
            SetLegendPosition();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
            triggerEvents = true;
        }

        /// <summary>
        /// Reads the position from the buttons, then picks a side: the window's right edge sits 5
        /// pixels left of it when the buttons are shown on the left, otherwise its left edge is 40
        /// pixels right of it; the bottom is kept 50 pixels above the virtual screen height.
        /// </summary>
        public void RefreshPosition()
        {
            Position position = chartSettingsButtons.GetSettingsPosition();

            bool isShownOnTheLeft = chartSettingsButtons?.IsShownOnTheLeft ?? false;
            Left = isShownOnTheLeft ? position.Left - Width - 5 : position.Left + 40;
            Top = position.Top;

            if (!double.IsNaN(Height) && Top + Height > SystemParameters.VirtualScreenHeight - 50)
            {
                Top = SystemParameters.VirtualScreenHeight - Height - 50;
            }
        }

        private void SetApplyTo()
        {
            if (partToWholeChart == null)
            {
                Close();
            }

            // Standalone charts hide the apply-to choice; otherwise the whole report is the
            // default scope.
            if (partToWholeChart.IsStandaloneChart)
            {
                ApplyTo.Visibility = Visibility.Hidden;
            }
            else
            {
                ApplyTo.Visibility = Visibility.Visible;
                ApplyTo.ApplyToReport.IsChecked = true;
            }
        }

        private void SetSupressLabels()
        {
            if (partToWholeChart == null)
            {
                Close();
            }

            SupressLabels.IsChecked = partToWholeChart.SupressLabels;
        }

        private void SetAbsoluteFormat()
        {
            if (partToWholeChart == null)
            {
                Close();
            }

            AbsoluteFormat.InitializeAbsoluteFormat(partToWholeChart.AbsoluteFormat);
            AbsoluteFormat.ApplyToChart = ApplyTo.ApplyToChart;
            // The absolute format control also gets the tutorial controller, which the relative
            // format control does not.
            AbsoluteFormat.tutorialController = tutorialController;
        }

        private void SetRelativeFormat()
        {
            if (partToWholeChart == null)
            {
                Close();
            }

            var showRelativeFormatLabels = false;

            // Relative format is shown if any difference highlight has ShowLabel set to Relative
            // or Both; with no highlights, or none of those kinds, it stays hidden.
            foreach (DifferenceHighlight differenceHighlight in partToWholeChart.differenceHighlights)
            {
                if (differenceHighlight.ShowLabel == ShowDifferenceLabel.Relative || differenceHighlight.ShowLabel == ShowDifferenceLabel.Both)
                {
                    showRelativeFormatLabels = true;
                }
            }

            if (!showRelativeFormatLabels)
            {
                RelativeFormat.Visibility = Visibility.Hidden;
            }
            else
            {
                RelativeFormat.Visibility = Visibility.Visible;
                // The control is filled from the chart's relative format only when it is shown.
                RelativeFormat.InitializeRelativeFormat(partToWholeChart.RelativeFormat);
                RelativeFormat.ApplyToChart = ApplyTo.ApplyToChart;
            }
        }

        private void SetLegendPosition()
        {
            if (partToWholeChart == null)
            {
                Close();
            }

            // Vertical charts and charts with no legend get no legend position choice; the control
            // is also disabled, so it takes no input while hidden.
            if (partToWholeChart.IsVerticalChart() || partToWholeChart.HasNoLegend)
            {
                LegendPosition.Visibility = Visibility.Hidden;
                LegendPosition.IsEnabled = false;
            }
            else
            {
                LegendPosition.IsEnabled = true;
                LegendPosition.Visibility = Visibility.Visible;
                LegendLast.IsChecked = partToWholeChart.HasLastPointLegend;
                // The last-point option is disabled while the chart has a difference highlight,
                // though its checked state still mirrors the chart.
                LegendLast.IsEnabled = !partToWholeChart.hasDifferenceHighlight;
                LegendFirst.IsChecked = partToWholeChart.HasFirstPointLegend;
            }
        }

        /// <summary>
        /// DragMove is called only with the left button down, as WPF requires for a drag.
        /// </summary>
        private void Title_OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                DragMove();
        }

        private void SupressLabels_OnClick(object sender, RoutedEventArgs e)
        {
            if (partToWholeChart == null)
            {
                Close();
            }

            // Chart scope flips the chart's flag and reapplies its format; report scope passes the
            // chart's current, unflipped value to the report's toggle.
            if (partToWholeChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, $"Set supress labels to: {!partToWholeChart.SupressLabels}", partToWholeChart);
                partToWholeChart.SupressLabels = !partToWholeChart.SupressLabels;
                partToWholeChart.SetFormat();
            }
            else
            {
                var report = ReportHelpers.GetReportFromId(partToWholeChart.ReportId);
                report.ToggleSuppressSmallLabels(partToWholeChart.SupressLabels);

            }
        }

        private void SupressLabels_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Helpers.Helpers.IsTutorialStarted(tutorialController);
        }

        /// <summary>
        /// Adds a first-point legend to this chart or, in report scope, to the whole report;
        /// SmallMultiples reports are laid out again afterwards.
        /// </summary>
        private void LegendFirst_Checked(object sender, RoutedEventArgs e)
        {
            if (triggerEvents)
            {
                if (partToWholeChart == null)
                {
                    Close();
                }

                // Chart events are turned off so the legend changes do not fire the add-in's own
                // chart handlers; they are turned back on after, also when the report branch
                // throws.
                AddinModule.CurrentInstance.triggerChartEvents = false;

                if (partToWholeChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
                {
                    // ExcelState pauses calculation and screen updating around the legend change
                    // and restores them in finally, even when AddFirstPointLegend throws; such
                    // exceptions are logged and not rethrown.
                    var excelState = new ExcelState();
                    try
                    {
                        LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set part whole chart first point legend", partToWholeChart);
                        excelState.DisableCalulationsAndScreenUpdating();
                        partToWholeChart.AddFirstPointLegend();
                    }
                    catch (System.Exception ex)
                    {
                        LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
                    }
                    finally
                    {
                        excelState.RestoreCalculationsAndScreenUpdating();
                    }
                }
                else
                {
                    try
                    {
                        var report = ReportHelpers.GetReportFromId(partToWholeChart.ReportId);
                        LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set part whole chart first point legend to whole report", report);
                        report.AddFirstPointLegend();
                        (report as RalteTra.Reporting.SmallMultiples)?.Layout();
                    }
                    finally
                    {
                        AddinModule.CurrentInstance.triggerChartEvents = true;
                    }
                }
                
                // Reached after either branch, so chart events end enabled whichever scope was
                // used.
                AddinModule.CurrentInstance.triggerChartEvents = true;
            }
        }

        /// <summary>
        /// Same flow as LegendFirst_Checked, for the last-point legend: events off, then either a
        /// chart change wrapped in ExcelState with logged exceptions, or a report change followed
        /// by a SmallMultiples layout.
        /// </summary>
        private void LegendLast_Checked(object sender, RoutedEventArgs e)
        {
            if (triggerEvents)
            {
                if (partToWholeChart == null)
                {
                    Close();
                }

                AddinModule.CurrentInstance.triggerChartEvents = false;

                if (partToWholeChart.IsStandaloneChart || ApplyTo.ApplyToChart.IsChecked == true)
                {
                    var excelState = new ExcelState();
                    try
                    {
                        LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set part whole chart last point legend", partToWholeChart);
                        excelState.DisableCalulationsAndScreenUpdating();
                        partToWholeChart.AddLastPointLegend();
                    }
                    catch (System.Exception ex)
                    {
                        LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
                    }
                    finally
                    {
                        excelState.RestoreCalculationsAndScreenUpdating();
                    }
                }
                else
                {
                    try
                    {
                        var report = ReportHelpers.GetReportFromId(partToWholeChart.ReportId);
                        LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set part whole chart last point legend to whole report", report);
                        report.AddLastPointLegend();
                        (report as RalteTra.Reporting.SmallMultiples)?.Layout();
                    }
                    finally
                    {
                        AddinModule.CurrentInstance.triggerChartEvents = true;
                    }
                }
                
                AddinModule.CurrentInstance.triggerChartEvents = true;
            }
        }

        /// <summary>
        /// Casting truncates the window's double coordinates, e.g. Left 840.7 becomes 840.
        /// </summary>
        public Position GetPosition()
        {
            return new Position { Left = (int)Left, Top = (int)Top };
        }

        /// <summary>
        /// Acts only when Visibility is Visible after the change; hiding the window refills
        /// nothing.
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Visibility == Visibility.Visible)
            {
                // Checking the legend buttons here only shows the chart's state; it must not add
                // the legend again.
                triggerEvents = false;
                SetLegendPosition();
                triggerEvents = true;
                // Called after triggerEvents is back on, since it sets no legend radio buttons; it
                // rereads the chart's difference highlights on each show.
                SetRelativeFormat();
            }
        }
    }
}
