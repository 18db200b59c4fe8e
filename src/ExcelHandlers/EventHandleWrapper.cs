using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.ExcelHandlers
{
    /// <summary>
    /// Includes Event Logging function, 
    /// checks for ActiveWorkbook availability,
    /// and the actual handle call 
    /// </summary>
    internal class EventHandleWrapper
    { 
        /// <summary>
        /// <param name="handle">Function to be called.</param>
        /// <param name="shouldHaveActiveWorkbook">Is ActiveWorkbook required for the event to run?</param>
        /// <param name="eventText">Informative text in the log.</param>
        /// </summary>
        public static void HandleEvent(Handle handle, bool shouldHaveActiveWorkbook, string eventText, bool shouldLog = true)
        {
            // All exceptions are caught and logged, so a failing handler never propagates into
            // Excel's event call.
            try
            {
                if(shouldLog)
                    LogHelper.Write(DebugLogger.LogOutput.Events, eventText + " entered");

                Workbook activeWorkbook = WorkbookHelpers.GetActiveWorkbook();
                // When a workbook is required and none is active, the handler is skipped, and the
                // exit is still logged.
                if (shouldHaveActiveWorkbook && activeWorkbook == null)
                {
                    LogHelper.Write(DebugLogger.LogOutput.Events, "Active Workbook not available.");
                }
                else
                {
                    handle();
                }

                if (shouldLog)
                    LogHelper.Write(DebugLogger.LogOutput.Events, eventText + " exited");
            }
            catch (System.Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }
        }
    }
}
