// Stands in for the application-level enums of the Excel object model (Microsoft.Office.Interop.Excel), with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlBuiltInDialog
    {
        xlDialogPrint = 8
    }

    /// <summary>
    /// Excel also has xlCalculationSemiautomatic (2), which this stub leaves out.
    /// </summary>
    public enum XlCalculation
    {
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135,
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
    }

    public enum XlPictureAppearance
    {
        xlScreen = 1,
    }

    public enum XlCopyPictureFormat
    {
        xlPicture = -4147
    }

    public enum XlReferenceStyle
    {
        xlA1 = 1,
    }

    public enum XlWindowState
    {
        xlNormal = -4143
    }
}
