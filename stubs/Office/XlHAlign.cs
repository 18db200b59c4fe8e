// Stands in for Microsoft.Office.Core.XlHAlign (Office shared library): horizontal alignment of chart text, with Office's values.
namespace Microsoft.Office.Core
{
    public enum XlHAlign
    {
        xlHAlignLeft = -4131,
    }
}
