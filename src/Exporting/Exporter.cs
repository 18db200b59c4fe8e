/*
 * Sends whatever the user has selected in Excel to an export provider. An active chart takes
 * precedence, then a selected group of shapes, then a cell range; if there is none of these, a
 * notification dialog asks for a selection. Calculation and screen updating are switched off for
 * the duration and switched back on in finally. Exceptions are logged and not rethrown.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.ExcelHandlers;
using RalteTra.Logging;

namespace RalteTra.Exporting
{
    class Exporter
    {
        public static void Export(IExport exportProvider)
        {
            ExcelState state = new ExcelState();
            Excel.Chart chart = null;
            try
            {
                state.DisableCalulationsAndScreenUpdating();
                chart = AddinModule.CurrentInstance.ExcelApp.ActiveChart;
                Excel.Range selection = AddinModule.CurrentInstance.ExcelApp.Selection as Excel.Range;
                Excel.GroupObject group = AddinModule.CurrentInstance.ExcelApp.Selection as Excel.GroupObject;
                // The order of the checks decides which overload of the provider runs when more
                // than one of these objects is present.
                if (chart != null)
                {
                    exportProvider.Export(chart);
                }
                else if (group != null)
                {
                    exportProvider.Export(group);
                }
                else if (selection != null)
                {
                    exportProvider.Export(selection);
                }
                else
                {
                    new Forms.MessageBox(Localizations.Notifications.SelectVisualizationOrReportToExport).ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // The caller sees no failure; only the log records it.
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
                return;
            }
            finally
            {
                // Runs on every path, including the early return from catch, so Excel is never
                // left with updating disabled.
                state.RestoreCalculationsAndScreenUpdating();
                Helpers.Helpers.ReleaseComObject(chart);
            }
        }
    }
}
