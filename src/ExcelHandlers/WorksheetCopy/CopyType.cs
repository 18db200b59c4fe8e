namespace RalteTra.ExcelHandlers.WorksheetCopy
{
    /// <summary>
    /// Where a worksheet was copied to: next to its original, or into another workbook (which is
    /// also how a sheet moved in from another workbook is treated).
    /// </summary>
    public enum CopyType
    {
        CopyInTheSameWorkbook,
        CopyInADifferentWorkbook
    }
}
