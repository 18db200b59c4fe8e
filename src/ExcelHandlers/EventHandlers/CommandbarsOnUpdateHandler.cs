/*
 * Keeps the add-in's UI in step with Excel on each command-bar update. It first enables or
 * disables the full-screen button by edit mode, then stops unless a worksheet and workbook are
 * active, the add-in is active and Excel is not editing a cell. After that it shows, moves or
 * hides the report settings buttons, ungroups a scale group that lost the selection, and cancels
 * chart moves. It also deactivates a chart left behind and closes the full-screen toolbar. All
 * state lives on AddinModule.CurrentInstance, and lastSelectedReport is updated only after the
 * form logic, so that logic compares the current selection with the previous one.
 */
using System.Linq;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Standards;
using RalteTra.VisualizationLogic;
using System.Windows.Forms;

namespace RalteTra.ExcelHandlers.EventHandlers
{
    class CommandbarsOnUpdateHandler
    {
        /// <summary>
        /// These static properties forward to fields of AddinModule.CurrentInstance, so every call
        /// of Handle reads and writes the same shared state; triggerChartEvents can only be set
        /// from here.
        /// </summary>
        private static bool triggerChartEvents
        {
            set { AddinModule.CurrentInstance.triggerChartEvents = value; }
        }

        private static ChartMover ChartMover
        {
            get { return AddinModule.CurrentInstance.ChartMover; }
        }

        /// <summary>
        /// Holds the id of the previously selected report, or -1 when none is remembered
        /// (SheetActivateHandler and LoadSettings reset it to -1).
        /// </summary>
        private static int lastSelectedReport
        {
            get { return AddinModule.CurrentInstance.lastSelectedReport; }
            set { AddinModule.CurrentInstance.lastSelectedReport = value; }
        }

        private static Chart lastNonDeactivatedChart
        {
            get { return AddinModule.CurrentInstance.lastNonDeactivatedChart; }
        }

        private static GettingStarted.TutorialController tutorialController
        {
            get { return AddinModule.CurrentInstance.tutorialController; }
        }


        public static void Handle()
        {
            // Runs before the early exit so the button follows edit mode even when the rest of the
            // handler is skipped.
            EnableOrDisablePresentButton();

            if (ShouldNotTriggerCommandbarsEvent())
                return;

            // A pending BeforeClose flag still being set here means the close did not happen, so
            // the remembered workbook is swapped for the current active one and the flag cleared.
            if (AddinModule.CurrentInstance.BeforeClose)
            {
                LogHelper.Write(DebugLogger.LogOutput.Events, "Workbook close canceled");
                Helpers.Helpers.ReleaseComObject(AddinModule.CurrentInstance.LastActiveWorkbook);
                AddinModule.CurrentInstance.LastActiveWorkbook = WorkbookHelpers.GetActiveWorkbook();
                AddinModule.CurrentInstance.BeforeClose = false;
            }

            AddinModule.CurrentInstance.CurrentNumberFormatInfo = FormatHelpers.GetNumberFormatInfo();

            Chart activeChart = ChartHelpers.GetActiveChart();

            // Icons are repositioned only when the chart itself reports that its settings buttons
            // need redrawing.
            if (activeChart != null && activeChart.ShouldRedrawChartSettingsButtonsForm())
                activeChart.RefreshIconPositions();

            if (ShouldDisplayReportSettingsForm())
            {
                // Example: lastSelectedReport is 4 and report 7 is now selected, so the old
                // buttons are hidden, report 4 is ungrouped if it is a ScaleGroup, new buttons are
                // shown, and at the end lastSelectedReport becomes 7.
                if (IsDifferentReportSelected())
                {
                    HideReportSettingsForms();
                    if (WasPreviousGroupScalledGroup())
                        UngroupScalledGroup();
                }

                ShowReportSettingsForms();
            }
            else
            {
                if (ShouldUngroupScaledGroup())
                {
                    UngroupScalledGroup();
                }
                else
                {
                    // Chart event handling is switched off while forms are hidden and deleted
                    // reports are cleaned up, then switched back on.
                    triggerChartEvents = false;
                    HideReportSettingsForms();
                    IfAnyReportWasDeletedCleanUpReportNames();
                    // The active chart is read again here instead of reusing activeChart; with no
                    // active chart any pending chart move is cancelled.
                    if (ChartHelpers.GetActiveChart() == null)
                    {
                        ChartMover.CancelMove();
                    }
                    triggerChartEvents = true;
                }

            }

            // Must come after the form logic above, which relies on lastSelectedReport still
            // naming the previous report.
            if (ShouldUpdateLastSelectedReport())
                lastSelectedReport = ReportHelpers.GetReportId();

            // Covers both another chart and no chart being active; the previous chart's events are
            // deactivated only if it still has settings buttons.
            if (ChartWasNotDeactivated(activeChart))
            {
                if (lastNonDeactivatedChart.chartSettingsButtons != null)
                    lastNonDeactivatedChart.ChartEventsDeactivate();
            }

            if (!AddinModule.CurrentInstance.ExcelApp.DisplayFullScreen)
            {
                EventHandlerHelpers.CloseFullscreenModeIfNeeded();
            }

        }

        /// <summary>
        /// Writes Enabled only when its value has to change.
        /// </summary>
        private static void EnableOrDisablePresentButton()
        {
            if (WorksheetHelpers.IsExcelInEditModeCheckViaMenu())
            {
                if (AddinModule.CurrentInstance.FullScreen.Enabled == true)
                    AddinModule.CurrentInstance.FullScreen.Enabled = false;
                return;
            }
            else if (AddinModule.CurrentInstance.FullScreen.Enabled == false)
                AddinModule.CurrentInstance.FullScreen.Enabled = true;
        }

        private static bool ShouldNotTriggerCommandbarsEvent()
        {
            return WorksheetHelpers.GetActiveWorksheet() == null || Helpers.Helpers.ZebraInactive() ||
                WorkbookHelpers.GetActiveWorkbook() == null ||
                WorksheetHelpers.IsExcelInEditModeCheckViaMenu();
        }

        private static void ResizeChartsIfNeeded()
        {
        }

        private static bool ShouldUpdateLastSelectedReport()
        {
            // The -1 clause handles the first selection, because IsDifferentReportSelected returns
            // false while nothing is remembered.
            return ReportHelpers.IsReportSelected() && (IsDifferentReportSelected() || lastSelectedReport == -1);
        }

        private static bool ChartWasNotDeactivated(Chart activeChart)
        {
            return lastNonDeactivatedChart != null && lastNonDeactivatedChart != activeChart;
        }

        private static bool ShouldDisplayReportSettingsForm()
        {
            if (!ReportHelpers.IsReportSelected())
                return false;

            Reporting.Report activeReport = ReportHelpers.GetActiveReportFromSelection();
            if (activeReport == null)
                return false;

            return activeReport.ShouldDisplaySettingsForm();
        }

        /// <summary>
        /// Returns true only when both ids are known and differ; for example 3 and -1 give false,
        /// and 3 and 5 give true.
        /// </summary>
        private static bool IsDifferentReportSelected()
        {
            int reportId = ReportHelpers.GetReportId();

            if (reportId == -1 || lastSelectedReport == -1 || reportId == lastSelectedReport)
                return false;

            return true;
        }

        private static bool WasPreviousGroupScalledGroup()
        {
            Reporting.Report previousReport = ReportHelpers.GetReportFromId(lastSelectedReport);
            return previousReport is Reporting.ScaleGroup;
        }

        private static bool ShouldUngroupScaledGroup()
        {
            // With no report selected the group is kept only while the active chart belongs to the
            // previous group; any other state ungroups it.
            if (WasPreviousGroupScalledGroup())
            {
                if (ReportHelpers.IsReportSelected()) // report is not selected if you select a dot of the chart inside scale group
                {
                    if (IsDifferentReportSelected())
                        return true;
                    else
                        return false;
                }
                else
                {
                    Reporting.Report previousReport = ReportHelpers.GetReportFromId(AddinModule.CurrentInstance.lastSelectedReport);
                    Chart currentChart = ChartHelpers.GetActiveChart();
                    if (currentChart != null && currentChart.ReportId == previousReport.id)
                        return false;
                    else
                        return true;
                }
            }
            else
                return false;
        }

        private static void UngroupScalledGroup()
        {
            Reporting.ScaleGroup sg = ReportHelpers.GetReportFromId(lastSelectedReport) as Reporting.ScaleGroup;
            if (sg != null)
                sg.UngroupTheCharts();
        }

        private static void HideReportSettingsForms()
        {
            // The field is cleared even when it was already null, so the next show always builds a
            // new instance.
            if (AddinModule.CurrentInstance.reportSettingsButtons != null)
                AddinModule.CurrentInstance.reportSettingsButtons.HideForms();

            AddinModule.CurrentInstance.reportSettingsButtons = null;
        }

        private static void ShowReportSettingsForms()
        {
            // Any chart move in progress is cancelled before report buttons appear.
            ChartMover.CancelMove();

            if (AddinModule.CurrentInstance.reportSettingsButtons == null)
            {
                AddinModule.CurrentInstance.reportSettingsButtons = new Forms.ReportSettings.ReportSettingsButtons(tutorialController);
                AddinModule.CurrentInstance.reportSettingsButtons.Show();
            }
            else
            {
                // While the buttons are already shown, only a SmallMultiples report whose position
                // changed makes them move.
                Reporting.SmallMultiples sm = ReportHelpers.GetActiveReportFromSelection() as Reporting.SmallMultiples;
                if (sm != null && sm.HasPositionChanged())
                    AddinModule.CurrentInstance.reportSettingsButtons.RefreshPosition();
            }
        }

        private static void IfAnyReportWasDeletedCleanUpReportNames()
        {
            // Iterates over a ToArray snapshot, so the reports dictionary can change during the
            // loop without breaking enumeration.
            foreach (Reporting.Report report in AddinModule.CurrentInstance.reports.Values.ToArray())
            {
                Reporting.SmallMultiples sm = report as Reporting.SmallMultiples;
                if (sm != null)
                    sm.TryToDeleteReport();
            }
        }

    }
}
