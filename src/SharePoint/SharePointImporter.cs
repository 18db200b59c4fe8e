using System;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;

namespace RalteTra.SharePoint
{
    /// <summary>
    /// Documents opened from SharePoint, where the add-in publishes workbooks
    /// (Forms.SharePoint.SharePointPublish). They were last calculated where the add-in's worksheet
    /// functions do not run, so their names are calculated again when they are imported.
    /// </summary>
    public static class SharePointImporter
    {
        /// <summary>
        /// True when the active workbook was opened from a web address (a SharePoint library).
        /// </summary>
        public static bool IsSharePointDocument()
        {
            Workbook workbook = WorkbookHelpers.GetActiveWorkbook();
            try
            {
                return workbook != null && IsWebAddress(workbook.FullName);
            }
            finally
            {
                Helpers.Helpers.ReleaseComObject(workbook);
            }
        }

        /// <summary>
        /// Has each chart on each sheet of the active workbook add the names it is missing, then
        /// recalculates all formulas and names of the open workbooks, so the add-in's charts
        /// show their values again before they are loaded.
        /// </summary>
        public static void ImportWorkbook()
        {
            var excelApp = AddinModule.CurrentInstance.ExcelApp;
            Workbook workbook = WorkbookHelpers.GetActiveWorkbook();
            Worksheet activeSheet = WorksheetHelpers.GetActiveWorksheet();
            bool oldEnableEvents = excelApp.EnableEvents;
            try
            {
                // The charts and their names are read from the active sheet, so each sheet is
                // activated in turn, with the add-in's sheet events off.
                excelApp.EnableEvents = false;
                foreach (object sheet in workbook.Worksheets)
                {
                    Worksheet worksheet = sheet as Worksheet;
                    if (worksheet == null)
                        continue;

                    worksheet.Activate();
                    foreach (var chart in ChartHelpers.LoadCharts(false, false).Values)
                    {
                        chart.AddMissingNamesForSharePoint(worksheet);
                        chart.ReleaseObjects();
                    }
                }
                activeSheet?.Activate();
            }
            finally
            {
                excelApp.EnableEvents = oldEnableEvents;
                Helpers.Helpers.ReleaseComObject(workbook);
            }
            excelApp.CalculateFull();
        }

        internal static bool IsWebAddress(string fullName)
        {
            return fullName.StartsWith(Uri.UriSchemeHttp + "://", StringComparison.OrdinalIgnoreCase) ||
                   fullName.StartsWith(Uri.UriSchemeHttps + "://", StringComparison.OrdinalIgnoreCase);
        }
    }
}
