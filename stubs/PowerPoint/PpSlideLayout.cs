// Stands in for Microsoft.Office.Interop.PowerPoint.PpSlideLayout (PowerPoint object model): slide layouts, with PowerPoint's values.
namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSlideLayout
    {
        ppLayoutBlank = 12
    }
}
