/*
 * Removes the add-in's names, as matched by IsZebraName, from a regular worksheet that is about to
 * be deleted. Calculation, screen updating and chart events stay off during the removal and are
 * restored in finally; any error is logged.
 */
using System;
using RalteTra.Helpers;
using Microsoft.Office.Interop.Excel;
using RalteTra.Standards;

using System.Collections.Concurrent;
using RalteTra.Logging;

namespace RalteTra.ExcelHandlers.EventHandlers
{
    class SheetBeforeDeleteHandler
    {
        public static void Handle()
        {
            if (Helpers.Helpers.ZebraInactive() || WorksheetHelpers.IsNotRegularWorksheet())
                return;

            ExcelState excelState = new ExcelState();
            try
            {
                AddinModule.CurrentInstance.triggerChartEvents = false;
                excelState.DisableCalulationsAndScreenUpdating();
                Worksheet worksheet = WorksheetHelpers.GetActiveWorksheet();
                // Counts down from Count to 1 because deleting a name shifts the indexes of the
                // names after it, so counting up would skip names.
                for (int j = worksheet.Names.Count; j > 0; j--)
                {
                    Name name = worksheet.Names.Item(j);
                    if (EventHandlerHelpers.IsZebraName(name))
                        name.Delete();
                }
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Deleting names failed" + Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                excelState.RestoreCalculationsAndScreenUpdating();
                AddinModule.CurrentInstance.triggerChartEvents = true;
            }
        }
    }
}
