// Stands in for Microsoft.Office.Interop.PowerPoint.PpPasteDataType (PowerPoint object model): paste formats, with PowerPoint's values.
namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpPasteDataType
    {
        ppPasteDefault = 0,
        ppPasteOLEObject = 10
    }
}
