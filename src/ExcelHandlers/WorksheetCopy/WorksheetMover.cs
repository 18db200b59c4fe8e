using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;

namespace RalteTra.ExcelHandlers.WorksheetCopy
{
    /// <summary>
    /// Updates a worksheet moved in from another workbook (WorkbookDeactivateHandler notices the
    /// move): its references to the add-in's names in the old workbook are pointed at the sheet,
    /// and it gets a new id.
    /// </summary>
    public class WorksheetMover : WorksheetCopier
    {
        public void UpdateTheMovedWorksheet()
        {
            Worksheet worksheet = WorksheetHelpers.GetActiveWorksheet();
            UpdateChartsAndPropertes(worksheet, worksheet, CopyType.CopyInADifferentWorkbook);
        }
    }
}
