using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;

namespace RalteTra.ExcelHandlers.WorksheetCopy
{
    /// <summary>
    /// Recognises, when a sheet is activated, a worksheet copied within its workbook: it has the
    /// id of another sheet of the workbook, or refers to the add-in's names of another sheet.
    /// </summary>
    public class SameWorkbookCopy : WorksheetCopier
    {
        private Worksheet original;
        private Worksheet copy;

        public bool WasWorksheetCopied()
        {
            copy = WorksheetHelpers.GetActiveWorksheet();
            if (copy == null)
                return false;

            original = FindSheetWithTheSameId(copy, (Workbook)copy.Parent);
            if (original != null || HasForeignReferences(copy))
                return true;

            SetIdIfMissing(copy);
            return false;
        }

        public void UpdateTheCopiedWorksheets()
        {
            UpdateChartsAndPropertes(original ?? copy, copy, CopyType.CopyInTheSameWorkbook);
        }
    }
}
