/*
 * Before a workbook closes, stops a running tutorial and marks the active workbook as saved, then
 * drops LastActiveWorkbook and sets BeforeClose for WorkbookDeactivateHandler.
 */
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.ExcelHandlers.EventHandlers
{
    internal class WorkbookBeforeCloseHandler
    {
        public static void Handle()
        {
            if (Helpers.Helpers.IsTutorialStarted(AddinModule.CurrentInstance.tutorialController))
            {
                AddinModule.CurrentInstance.tutorialController.StopTutorial();

                var workbook = WorkbookHelpers.GetActiveWorkbook();
                if (workbook != null)
                {
                    // Marking it saved keeps Excel from prompting to save the tutorial's changes.
                    workbook.Saved = true;
                }
                Helpers.Helpers.ReleaseComObject(workbook);
            }
            Helpers.Helpers.ReleaseComObject(AddinModule.CurrentInstance.LastActiveWorkbook);
            AddinModule.CurrentInstance.LastActiveWorkbook = null;
            AddinModule.CurrentInstance.BeforeClose = true;
        }
    }
}
