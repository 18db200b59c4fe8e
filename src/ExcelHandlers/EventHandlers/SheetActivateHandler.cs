/*
 * Handles a regular worksheet becoming active while the add-in is active. It applies a pending
 * worksheet move, brings copied worksheets up to date, reloads charts, reports and ratios, and
 * records the zoom. On Excel versions below 15 it also detects whether the previously deactivated
 * sheet was deleted. Screen updating and chart events are off for the whole run, and the finally
 * block turns them back on and clears lastNonDeactivatedChart.
 */
using System;
using RalteTra.Helpers;
using Microsoft.Office.Interop.Excel;
using RalteTra.Standards;
using AddinExpress.MSO;
using Microsoft.CSharp;
using System.Collections.Concurrent;
using RalteTra.Logging;
using RalteTra.VisualizationLogic;


namespace RalteTra.ExcelHandlers.EventHandlers
{
    public class SheetActivateHandler
    {
        public static void Handle()
        {
            if (Helpers.Helpers.ZebraInactive() || WorksheetHelpers.IsNotRegularWorksheet())
            {
                return;
            }

            if (AddinModule.CurrentInstance.WorksheetMoved)
            {
                // The flag is cleared before the update so a move is applied only once.
                AddinModule.CurrentInstance.WorksheetMoved = false;
                new WorksheetCopy.WorksheetMover().UpdateTheMovedWorksheet();
            }

            // ChartMover is created on first activation because CancelMove below and
            // CommandbarsOnUpdateHandler both call it.
            if (AddinModule.CurrentInstance.ChartMover == null)
            {
                AddinModule.CurrentInstance.ChartMover = new ChartMover();
            }

            ExcelState excelState = new ExcelState();
            try
            {
                excelState.DisableScreenUpdating();
                AddinModule.CurrentInstance.ChartMover.CancelMove();
                AddinModule.CurrentInstance.triggerChartEvents = false;
                bool wsCopied = false;
                WorksheetCopy.SameWorkbookCopy copy = new WorksheetCopy.SameWorkbookCopy();
                if (copy.WasWorksheetCopied())
                {
                    // wsCopied later skips the deleted-sheet check after a copy.
                    wsCopied = true;
                    copy.UpdateTheCopiedWorksheets();
                }

                AddinModule.CurrentInstance.visualizations = ChartHelpers.LoadCharts(true, true);
                AddinModule.CurrentInstance.lastSelectedReport = -1;
                AddinModule.CurrentInstance.reports = ReportHelpers.LoadReports(true);
                AddinModule.CurrentInstance.ratios = ReportHelpers.LoadRatios();


                AddinModule.CurrentInstance.CurrentZoomRatio = AddinModule.CurrentInstance.ExcelApp.ActiveWindow.Zoom;
                if (AddinModule.CurrentInstance.ExcelVersion < 15)
                {
                    if (AddinModule.CurrentInstance.LastDeactivatedWorksheet != null &&
                        !wsCopied)
                    {
                        // Reading Name is only a probe: if it throws, the remembered sheet is
                        // taken as deleted and its workbook names are removed; the value read is
                        // never used.
                        try
                        {
                            string wsName = AddinModule.CurrentInstance.LastDeactivatedWorksheet.Name;
                        }
                        catch (Exception)
                        {
                            LogHelper.Write(DebugLogger.LogOutput.Events, "Worksheet deleted.");
                            EventHandlerHelpers.DeleteWorkbookNamesFromTheDeletedWorksheet();
                        }
                    }
                }

                // Settings icons of the active chart are rebuilt after the new sheet's charts are
                // loaded.
                EventHandlerHelpers.ReshowChartSettingsFormsIfNeeded();

                if (AddinModule.CurrentInstance.ExcelApp.DisplayFullScreen)
                {
                    if (AddinModule.CurrentInstance.fullScreenToolbar?.IsVisible??false)
                    {
                        AddinModule.CurrentInstance.fullScreenToolbar.SetCurrentWorksheet();
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                excelState.RestoreScreenUpdating();
                // Cleared so CommandbarsOnUpdateHandler does not deactivate a chart from the
                // previous sheet; its check returns false for null.
                AddinModule.CurrentInstance.lastNonDeactivatedChart = null;
                AddinModule.CurrentInstance.triggerChartEvents = true;
            }
        }



    }
}
