/*
 * Runs when a workbook is opened. It refreshes the version and tab caption and checks the
 * calculation engine, then stops if ZebraInactive reports the add-in inactive. Otherwise it clears
 * chart event hooks, stale names and chart and selection state, and records the active worksheet.
 * With the event sink off, it classifies the document, migrates ordinary documents, resets the
 * getting-started state and runs demo-workbook detection. The notice panes are set from the
 * classification last.
 */
using System;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Migration;

namespace RalteTra.ExcelHandlers.EventHandlers
{
    internal class WorkbookOpenHandler
    {
        public static void Handle()
        {
            // Both calls run before the inactive check, so they happen even when the rest is
            // skipped.
            AfterStartupCompleteHandler.SetVersionAndTabCaption();
            AddinModule.CurrentInstance.calculationEngineChecker.Check();

            if (Helpers.Helpers.ZebraInactive())
                return;
            
            EventHandlerHelpers.UnhookChartEvents();

            EventHandlerHelpers.DeleteWorkbookNamesFromTheDeletedWorksheet();
            
            Helpers.Helpers.CheckIfSeparatorsAreTheSame();

            AddinModule.CurrentInstance.ChartMover.CancelMove();

            AddinModule.CurrentInstance.lastSelectedReport = -1;
            AddinModule.CurrentInstance.lastNonDeactivatedChart = null;
            
            // The previous worksheet reference is released before being replaced;
            // WorkbookDeactivateHandler later probes this reference.
            Helpers.Helpers.ReleaseComObject(AddinModule.CurrentInstance.LastActivatedWorksheet);
            AddinModule.CurrentInstance.LastActivatedWorksheet = WorksheetHelpers.GetActiveWorksheet();
            // Captured before migration, so the selection can be selected again after it.
            dynamic previousSelection = AddinModule.CurrentInstance.ExcelApp.Selection;

            try
            {
                // Turned off inside the try, so the finally below always turns it back on.
                AddinModule.CurrentInstance.ExcelEvents.Enabled = false;
                
                Workbook workbook;
                Microsoft.Office.Interop.Excel._Worksheet worksheet;
                if (Migrations.CanApplyMigrations(out worksheet, out workbook))
                {
                    AddinModule.CurrentInstance.IsNewerDocument = true;
                    EventHandlerHelpers.CheckForNewerVersionSharePointStaticFileAndFullscreen(workbook);

                    Migrations migration = new Migrations();
                    // Migration, the getting-started reset and demo detection run only for
                    // documents that are neither newer-version nor static exports.
                    if (!AddinModule.CurrentInstance.IsNewerDocument &&
                        !AddinModule.CurrentInstance.IsStaticExportDocument)
                    {
                        if (migration.MigrationNeeded(workbook))
                        {
                            ExcelState state = new ExcelState();
                            // Defaults to true, so if reading EnableEvents throws, the finally
                            // turns Excel events on.
                            bool oldEnableEvents = true;
                            try
                            {
                                oldEnableEvents = AddinModule.CurrentInstance.ExcelApp.EnableEvents;
                                // Excel's own events stay off during migration; the finally puts
                                // back the earlier value rather than forcing true.
                                AddinModule.CurrentInstance.ExcelApp.EnableEvents = false;

                                state.DisableCalulationsAndScreenUpdating();
                                migration.MigrateToCurrentVersion(workbook);

                                if (worksheet != null)
                                {
                                    worksheet.Activate();
                                    previousSelection.Select();
                                }
                            }
                            catch (Exception ex)
                            {
                                Helpers.LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
                            }
                            finally
                            {
                                AddinModule.CurrentInstance.ExcelApp.EnableEvents = oldEnableEvents;
                                state.RestoreCalculationsAndScreenUpdating();
                            }
                        }

                        // Without userSettings, the getting-started state is left as it is.
                        if (AddinModule.CurrentInstance.userSettings != null)
                        {
                            AddinModule.CurrentInstance.userSettings.ResetGettingStarted();
                            AddinModule.CurrentInstance.tutorialController.SetGettingStarted(AddinModule.CurrentInstance.userSettings.gettingStarted);
                        }
            
                        // Passes true where WorkbookActivateHandler passes false for the same
                        // check.
                        AddinModule.CurrentInstance.tutorialController.CheckIfDemoWorkbook(workbook, worksheet, AddinModule.CurrentInstance.ExcelEvents, true);
                    }
                    
                    // Sits outside the classification check, so names are deleted for
                    // newer-version and static-export documents too.
                    EventHandlerHelpers.DeleteWorkbookNamesFromTheWorkbook(workbook);
                }
            }
            catch (Exception ex)
            {
                // Any failure in this block, including one from demo detection, is logged, and the
                // panes below are still updated.
                Helpers.LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Problem with migrations");
                Helpers.LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }
            finally
            {
                // Also after an exception, so the add-in keeps handling Excel events.
                AddinModule.CurrentInstance.ExcelEvents.Enabled = true;
            }

            if (AddinModule.CurrentInstance.IsNewerDocument)
            {
                AddinModule.CurrentInstance.notificationPane.Height = Helpers.Helpers.GetExcelNotificationHeight();
            }
            // Visible follows the flag both ways, so panes from an earlier document are hidden;
            // their height is only refreshed when they are shown.
            AddinModule.CurrentInstance.notificationPane.Visible = AddinModule.CurrentInstance.IsNewerDocument;
            
            if (AddinModule.CurrentInstance.IsStaticExportDocument)
            {
                AddinModule.CurrentInstance.staticExportPane.Height = Helpers.Helpers.GetExcelNotificationHeight();
            }
            AddinModule.CurrentInstance.staticExportPane.Visible = AddinModule.CurrentInstance.IsStaticExportDocument;
        }
    }
}
