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
        /// Recalculates all formulas and names of the open workbooks, so the add-in's charts
        /// show their values again before they are loaded.
        /// </summary>
        public static void ImportWorkbook()
        {
            AddinModule.CurrentInstance.ExcelApp.CalculateFull();
        }

        internal static bool IsWebAddress(string fullName)
        {
            return fullName.StartsWith(Uri.UriSchemeHttp + "://", StringComparison.OrdinalIgnoreCase) ||
                   fullName.StartsWith(Uri.UriSchemeHttps + "://", StringComparison.OrdinalIgnoreCase);
        }
    }
}
