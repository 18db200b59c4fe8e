// Stands in for the chart event delegates of the Excel object model (Microsoft.Office.Interop.Excel.ChartEvents_*).
namespace Microsoft.Office.Interop.Excel
{
    public delegate void ChartEvents_DeactivateEventHandler();

    public delegate void ChartEvents_ResizeEventHandler();

    public delegate void ChartEvents_MouseDownEventHandler(int Button, int Shift, int x, int y);

    public delegate void ChartEvents_MouseMoveEventHandler(int Button, int Shift, int x, int y);
}
