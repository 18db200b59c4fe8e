using RalteTra.Helpers;
using Microsoft.Office.Interop.Excel;


namespace RalteTra.ExcelHandlers.EventHandlers
{
    class SheetSelectionChangeHandler
    {
        public static void Handle()
        {
            if (Helpers.Helpers.ZebraInactive())
            {
                return;
            }
            // On any selection change every chart's events are deactivated first.
            foreach (var chart in AddinModule.CurrentInstance.visualizations.Values)
            {
                chart.ChartEventsDeactivate();
            }

            /* Incase the report was just dragged when we call the method charts are already released */
            if (AddinModule.CurrentInstance.ReportMover.MoveInitiated)
                AddinModule.CurrentInstance.ReportMover.MoveReport();
        }
    }
}
