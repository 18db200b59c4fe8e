/*
 * When the add-in is active, releases chart event hooks, loaded charts and reports, and stops the
 * tutorial if needed. It then either completes a close flagged by WorkbookBeforeCloseHandler or
 * probes the last activated worksheet; if the probe fails, the worksheet counts as moved.
 */
using System;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Reporting;

namespace RalteTra.ExcelHandlers.EventHandlers
{
    internal class WorkbookDeactivateHandler
    {
        public static void Handle()
        {
            if (Helpers.Helpers.ZebraInactive())
                return;

            EventHandlerHelpers.UnhookChartEvents();
            ChartHelpers.ReleaseCurrentlyLoadedCharts();
            ReportHelpers.ReleaseCurrentlyLoadedReports();

            EventHandlerHelpers.StopTutorialIfNeeded();

            if (AddinModule.CurrentInstance.BeforeClose)
            {
                LogHelper.Write(DebugLogger.LogOutput.Events, "Workbook close");

                // Cleared here so a later deactivation is not taken for a close.
                AddinModule.CurrentInstance.BeforeClose = false;
                EventHandlerHelpers.CloseFullscreenModeIfNeeded();
            }
            else
            {
                Worksheet lastWorksheet = AddinModule.CurrentInstance.LastActivatedWorksheet;
                try
                {
                    if (lastWorksheet != null)
                    {
                        // Reading Name is only a probe: if the COM object no longer answers, the
                        // catch below deletes names from LastActiveWorkbook and sets
                        // WorksheetMoved.
                        string name = lastWorksheet.Name;
                    }
                }
                catch (Exception)
                {
                    LogHelper.Write(DebugLogger.LogOutput.Events, "Worksheet moved");
                    EventHandlerHelpers.DeleteWorkbookNamesFromTheWorkbook(AddinModule.CurrentInstance.LastActiveWorkbook);
                    AddinModule.CurrentInstance.WorksheetMoved = true;
                }
            }
        }
    }
}
