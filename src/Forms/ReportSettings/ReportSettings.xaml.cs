/*
 * Lets the user change a small-multiples report's number of grid columns and start or cancel
 * moving the report, from a window placed beside the report settings button. Choosing a column
 * count calls report.SetColumns with calculation, screen updating and the add-in's chart events
 * switched off. It restores them even when SetColumns throws, then places the settings buttons
 * again and completes a running report-settings tutorial. Checking the move option hands the
 * report to the shared ReportMover together with the chosen maintain option; the Resize,
 * MaintainWidth and MaintainHeight handlers pass later changes of that option to the mover.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RalteTra.ExcelHandlers;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Reporting;

namespace RalteTra.Forms.ReportSettings
{
    /// <summary>
    /// The settings of a small-multiples report: the number of columns of its grid, and moving
    /// it onto the cells the user selects next (ReportMover).
    /// </summary>
    public partial class ReportSettings : Window, IReturnPosition, IRefreshable
    {
        private readonly ReportSettingsButtons reportSettingsButtons;
        private readonly SmallMultiples report;
        private readonly TutorialController tutorialController;
        /// <summary>
        /// True only while the constructor fills ColumnsCombo, so that its own setting of
        /// SelectedItem is not handled as a choice by the user.
        /// </summary>
        private bool initializing;

        public ReportSettings(ReportSettingsButtons reportSettingsButtons, SmallMultiples report, TutorialController tutorialController)
        {
            this.reportSettingsButtons = reportSettingsButtons;
            this.report = report;
            this.tutorialController = tutorialController;
            InitializeComponent();
            initializing = true;
            // The choices run from 1 to the number of visualizations; for example, a report of 6
            // charts offers 1 to 6 columns.
            ColumnsCombo.ItemsSource = Enumerable.Range(1, report.NumberOfVisualizations).ToList();
            // This raises SelectionChanged, which returns early because initializing is still
            // true.
            ColumnsCombo.SelectedItem = report.Columns;
            initializing = false;
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        /// <summary>
        /// Beside the report settings button, 40 px to its right.
        /// </summary>
        public void RefreshPosition()
        {
            var buttonPosition = reportSettingsButtons.GetSettingsPosition();
            Left = buttonPosition.Left + 40;
            Top = buttonPosition.Top;
        }

        public Position GetPosition()
        {
            return new Position { Left = (int)Left, Top = (int)Top };
        }

        private void ColumnsCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedItem means nothing is chosen, so there is no column count to apply.
            if (initializing || ColumnsCombo.SelectedItem == null)
            {
                return;
            }
            var columns = (int)ColumnsCombo.SelectedItem;
            LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report columns to " + columns, report);
            var state = new ExcelState();
            // Chart events stay off while SetColumns runs so the add-in's chart handlers do not
            // react to it; the finally block turns them back on whether or not it succeeds.
            AddinModule.CurrentInstance.triggerChartEvents = false;
            try
            {
                state.DisableCalulationsAndScreenUpdating();
                report.SetColumns(columns);
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }
            finally
            {
                state.RestoreCalculationsAndScreenUpdating();
                AddinModule.CurrentInstance.triggerChartEvents = true;
            }
            // Runs even when SetColumns failed, so the settings buttons are always placed again
            // for the report's current layout.
            reportSettingsButtons.RefreshPosition();
            if (Helpers.Helpers.IsTutorialStarted(tutorialController))
            {
                tutorialController.CompleteTutorial<ReportSettingsTutorial>();
            }
        }

        private void MoveReport_Checked(object sender, RoutedEventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Start moving the report", report);
            AddinModule.CurrentInstance.ReportMover.InitializeMove(report);
            // The maintain option is read once when the move starts, because the Checked handlers
            // below only report later changes.
            AddinModule.CurrentInstance.ReportMover.SetMaintain(GetMaintain());
        }

        private void MoveReport_Unchecked(object sender, RoutedEventArgs e)
        {
            AddinModule.CurrentInstance.ReportMover.CancelMove();
        }

        private void Resize_Checked(object sender, RoutedEventArgs e)
        {
            // Resize keeps neither the width nor the height of the report.
            AddinModule.CurrentInstance.ReportMover?.SetMaintain(Maintain.None);
        }

        private void MaintainWidth_Checked(object sender, RoutedEventArgs e)
        {
            AddinModule.CurrentInstance.ReportMover.SetMaintain(Maintain.Width);
        }

        private void MaintainHeight_Checked(object sender, RoutedEventArgs e)
        {
            AddinModule.CurrentInstance.ReportMover.SetMaintain(Maintain.Height);
        }

        private Maintain GetMaintain()
        {
            // Width takes precedence when both are checked; when neither is, the result is None.
            if (MaintainWidth.IsChecked == true)
            {
                return Maintain.Width;
            }
            return MaintainHeight.IsChecked == true ? Maintain.Height : Maintain.None;
        }

        private void Title_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check before dragging the
            // window by its title.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }
    }
}
