using System;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Access to Excel's active workbook.
    /// </summary>
    public static class WorkbookHelpers
    {
        /// <summary>
        /// True when no workbook is open, so a ribbon action has nothing to work on.
        /// </summary>
        public static bool NoWorkbookOpened()
        {
            return GetActiveWorkbook() == null;
        }

        /// <summary>
        /// The active workbook, or null when there is none (or Excel cannot tell, e.g. while a
        /// cell is being edited).
        /// </summary>
        public static Workbook GetActiveWorkbook()
        {
            try
            {
                return AddinModule.CurrentInstance.ExcelApp.ActiveWorkbook;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetActiveWorkbookName()
        {
            return GetActiveWorkbook()?.Name;
        }
    }
}
