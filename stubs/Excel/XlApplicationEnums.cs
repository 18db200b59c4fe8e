// Stands in for the application-level enums of the Excel object model (Microsoft.Office.Interop.Excel), with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlBuiltInDialog
    {
        xlDialogPrint = 8
    }

    public enum XlCalculation
    {
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135,
        xlCalculationSemiautomatic = 2
    }

    public enum XlApplicationInternational
    {
        xlDecimalSeparator = 3,
        xlThousandsSeparator = 4,
        xlListSeparator = 5,
        xlColumnSeparator = 14,
        xlRowSeparator = 15
    }

    public enum XlFixedFormatType
    {
        xlTypePDF = 0,
        xlTypeXPS = 1
    }

    public enum XlPictureAppearance
    {
        xlScreen = 1,
        xlPrinter = 2
    }

    public enum XlCopyPictureFormat
    {
        xlBitmap = 2,
        xlPicture = -4147
    }

    public enum XlReferenceStyle
    {
        xlA1 = 1,
        xlR1C1 = -4150
    }

    public enum XlWindowState
    {
        xlMaximized = -4137,
        xlMinimized = -4140,
        xlNormal = -4143
    }
}
