/*
 * Runs when a workbook becomes active. It first clears chart selection and chart-move state left
 * over from the previously active workbook. Then, with the add-in's event sink off, it classifies
 * the newly active document; for an ordinary one it runs demo-workbook detection, cross-workbook
 * copy updates, version migration and the settings load. The previous LastActiveWorkbook reference
 * is released and replaced with the active one, which DeselectChartInLastActiveWorkbook reads on
 * the next activation. The notice panes are shown or hidden last, after events are back on.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.ExcelHandlers.WorksheetCopy;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Migration;
using RalteTra.SharePoint;

namespace RalteTra.ExcelHandlers.EventHandlers
{
    internal class WorkbookActivateHandler
    {
        public static void Handle()
        {
            AddinModule.CurrentInstance.calculationEngineChecker.Check();

            // Runs while LastActiveWorkbook still refers to the workbook being left; that
            // reference is replaced only near the end of Handle.
            DeselectChartInLastActiveWorkbook();
            AddinModule.CurrentInstance.ChartMover.CancelMove();
            
            // Reset so the last selected report and last chart from the previous workbook are not
            // carried into this one.
            AddinModule.CurrentInstance.lastSelectedReport = -1;
            AddinModule.CurrentInstance.lastNonDeactivatedChart = null;
            
            // The add-in's own event sink stays off until the end of the method, so worksheet
            // activation and selection changes made here are not handled as user actions.
            AddinModule.CurrentInstance.ExcelEvents.Enabled = false;
            // A pending ProtectedViewDisabled flag is used up once here: it is cleared first, then
            // names that belong to the deleted worksheet are removed.
            if (AddinModule.CurrentInstance.ProtectedViewDisabled) 
            {
                AddinModule.CurrentInstance.ProtectedViewDisabled = false;
                EventHandlerHelpers.DeleteWorkbookNamesFromTheDeletedWorksheet();
            }
            
            Workbook workbook;
            Microsoft.Office.Interop.Excel._Worksheet worksheet;
            // When migrations cannot be applied, all document handling is skipped, and only the
            // workbook reference, chart settings forms and panes below are updated.
            if (Migrations.CanApplyMigrations(out worksheet, out workbook))
            {
                // Set before the check runs; the conditions and panes below read whatever the flag
                // holds after the check.
                AddinModule.CurrentInstance.IsNewerDocument = true;
                EventHandlerHelpers.CheckForNewerVersionSharePointStaticFileAndFullscreen(workbook);
                
                if (AddinModule.CurrentInstance.IsSharePointDocument)
                {
                    // The SharePoint import happens before the settings load further down.
                    SharePointImporter.ImportWorkbook();
                }
                
                // Newer-version and static-export documents are only shown with their notice pane;
                // no tutorial, copy handling, migration or settings load runs for them, nor while
                // the add-in is inactive.
                if (!AddinModule.CurrentInstance.IsNewerDocument &&
                    !AddinModule.CurrentInstance.IsStaticExportDocument &&
                    !Helpers.Helpers.ZebraInactive())
                {
                    // The final false argument stands where WorkbookOpenHandler passes true for
                    // the same check.
                    if (AddinModule.CurrentInstance.tutorialController != null)
                    {
                       LogHelper.Write(DebugLogger.LogOutput.Events, "Checking for demo workbook in workbook activate.");
                        AddinModule.CurrentInstance.tutorialController.CheckIfDemoWorkbook(workbook, worksheet, AddinModule.CurrentInstance.ExcelEvents, false);
                    }
                    
                    // Worksheets copied in from another workbook are detected and updated before
                    // migration runs on this workbook.
                    DifferentWorkbookCopy differentWorkbookCopy = new DifferentWorkbookCopy();
                    if (differentWorkbookCopy.WasWorksheetCopied())
                    {
                        LogHelper.Write(DebugLogger.LogOutput.Events, "Worksheet copied to a new workbook.");
                        differentWorkbookCopy.UpdateTheCopiedWorksheets();
                    }
                    
                    // Captured before migration, so the user's selection can be selected again
                    // once the migration is done.
                    dynamic previousSelection = AddinModule.CurrentInstance.ExcelApp.Selection;

                    Migrations migration = new Migrations();
                    if (migration.MigrationNeeded(workbook))
                    {
                        ExcelState state = new ExcelState();
                        try
                        {
                            // Calculation and screen updating stay off while the migration edits
                            // the workbook, and the finally block turns them back on even if it
                            // throws.
                            state.DisableCalulationsAndScreenUpdating();
                            migration.MigrateToCurrentVersion(workbook);

                            // With a worksheet from CanApplyMigrations, that sheet is activated
                            // and the saved selection is selected again.
                            if (worksheet != null)
                            {
                                worksheet.Activate();
                                previousSelection.Select();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A migration failure is logged and not rethrown, so the settings
                            // still load.
                            Helpers.LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
                        }
                        finally
                        {
                            state.RestoreCalculationsAndScreenUpdating();
                        }
                    }

                    EventHandlerHelpers.LoadSettings();

                    if (AddinModule.CurrentInstance.IsSharePointDocument)
                    {
                        // For SharePoint documents, every loaded report recalculates once the
                        // settings are in place.
                        foreach (RalteTra.Reporting.Report report in AddinModule.CurrentInstance.reports.Values)
                        {
                            report.RedoCalculations();
                        }
                    }
                }
            }
            
            // The old COM reference is released before it is overwritten, so it is not left held.
            Helpers.Helpers.ReleaseComObject(AddinModule.CurrentInstance.LastActiveWorkbook);
            AddinModule.CurrentInstance.LastActiveWorkbook = WorkbookHelpers.GetActiveWorkbook();

            // Runs while ExcelEvents is still off.
            EventHandlerHelpers.ReshowChartSettingsFormsIfNeeded();

            AddinModule.CurrentInstance.ExcelEvents.Enabled = true;

            if (AddinModule.CurrentInstance.IsNewerDocument)
            {
                AddinModule.CurrentInstance.notificationPane.Height = Helpers.Helpers.GetExcelNotificationHeight();
            }
            // Visible follows the flag both ways, so a pane left open for another workbook is
            // hidden; its height is only refreshed when the pane is shown.
            AddinModule.CurrentInstance.notificationPane.Visible = AddinModule.CurrentInstance.IsNewerDocument;
            
            if (AddinModule.CurrentInstance.IsStaticExportDocument)
            {
                AddinModule.CurrentInstance.staticExportPane.Height = Helpers.Helpers.GetExcelNotificationHeight();
            }
            AddinModule.CurrentInstance.staticExportPane.Visible = AddinModule.CurrentInstance.IsStaticExportDocument;
        }
        
        private static void DeselectChartInLastActiveWorkbook()
        {
            // There is nothing to deselect on the first activation, or after
            // WorkbookBeforeCloseHandler has cleared the reference.
            if (AddinModule.CurrentInstance.LastActiveWorkbook == null)
                return;

            Microsoft.Office.Interop.Excel.Chart chart = null;
            Microsoft.Office.Interop.Excel.Worksheet chartSheet =  null, activeWorksheet = null;
            Range range = null;
            ExcelState state = new ExcelState();
            try
            {
                chart = AddinModule.CurrentInstance.LastActiveWorkbook.ActiveChart;
                chartSheet = AddinModule.CurrentInstance.LastActiveWorkbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;

                // Returns before touching calculation state when there is no active chart, when
                // GetChartId gives -1 for it, or when the active sheet is not a worksheet.
                if (chart == null || ChartHelpers.GetChartId(chart) == -1 || chartSheet == null)
                    return;

                state.DisableCalulationsAndScreenUpdating();

                // The application's current active sheet is saved so it can be activated again
                // after the temporary switch.
                activeWorksheet = AddinModule.CurrentInstance.ExcelApp.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                
                // Excel's own events are off around each Activate, so the temporary sheet switches
                // raise no sheet-activation events.
                AddinModule.CurrentInstance.ExcelApp.EnableEvents = false;
                chartSheet.Activate();
                AddinModule.CurrentInstance.ExcelApp.EnableEvents = true;
                
                // Selecting A1 moves the selection off the chart; a failure here is logged, and
                // the saved sheet is still activated again.
                try
                {
                    range = chartSheet.Range["A1"];
                    range.Select();
                    Helpers.LogHelper.Write(DebugLogger.LogOutput.CurrentDevelopment, "Deselecting the currently selected chart");
                }
                catch (Exception ex)
                {
                    Helpers.LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
                }
                
                AddinModule.CurrentInstance.ExcelApp.EnableEvents = false;
                if(activeWorksheet != null)
                    activeWorksheet.Activate();
                AddinModule.CurrentInstance.ExcelApp.EnableEvents = true;
            }
            catch (Exception ex)
            {
                Helpers.LogHelper.Write (DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }
            finally
            {
                // Events, calculation and screen updating come back even when an activation
                // threw; the restore does nothing on the early return, which changed neither.
                AddinModule.CurrentInstance.ExcelApp.EnableEvents = true;
                state.RestoreCalculationsAndScreenUpdating();
                Helpers.Helpers.ReleaseComObject(chart);
                Helpers.Helpers.ReleaseComObject(chartSheet);
                Helpers.Helpers.ReleaseComObject(activeWorksheet);
                Helpers.Helpers.ReleaseComObject(range);
            }
        }
    }
}
