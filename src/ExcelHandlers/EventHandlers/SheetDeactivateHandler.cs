/*
 * Leaving a regular worksheet while the add-in is active releases the loaded charts and reports
 * and stops a running tutorial; SheetActivateHandler loads them again for the next sheet.
 */
using RalteTra.Helpers;
using Microsoft.Office.Interop.Excel;
using RalteTra.Standards;


namespace RalteTra.ExcelHandlers.EventHandlers
{
    class SheetDeactivateHandler
    {
        public static void Handle()
        {
            if (Helpers.Helpers.ZebraInactive() || WorksheetHelpers.IsNotRegularWorksheet())
                return;

            ChartHelpers.ReleaseCurrentlyLoadedCharts();
            ReportHelpers.ReleaseCurrentlyLoadedReports();
            EventHandlerHelpers.StopTutorialIfNeeded();
        }
    }
}
