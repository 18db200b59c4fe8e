using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;

namespace RalteTra.ExcelHandlers.WorksheetCopy
{
    /// <summary>
    /// Recognises, when a workbook is activated, a worksheet copied in from another workbook: it
    /// has the id of a sheet of the workbook that was active before, or refers to the add-in's
    /// names of another sheet or workbook. AddPage uses UpdateChartsAndPropertes directly for the
    /// template sheet it copies.
    /// </summary>
    public class DifferentWorkbookCopy : WorksheetCopier
    {
        private Worksheet source;
        private Worksheet copy;

        public bool WasWorksheetCopied()
        {
            copy = WorksheetHelpers.GetActiveWorksheet();
            if (copy == null)
                return false;

            Workbook previousWorkbook = AddinModule.CurrentInstance.LastActiveWorkbook;
            if (previousWorkbook != null)
                source = FindSheetWithTheSameId(copy, previousWorkbook);

            return source != null || HasForeignReferences(copy);
        }

        public void UpdateTheCopiedWorksheets()
        {
            UpdateChartsAndPropertes(source ?? copy, copy, CopyType.CopyInADifferentWorkbook);
        }
    }
}
