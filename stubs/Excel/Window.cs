// Stands in for Microsoft.Office.Interop.Excel.Window (Excel object model): the workbook window's zoom and position.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for an Excel window.</summary>
    public interface Window
    {
        dynamic Zoom { get; set; }
        double Left { get; set; }
        double Top { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        double UsableWidth { get; }
        int PointsToScreenPixelsX(int Points);
        int PointsToScreenPixelsY(int Points);
    }

    /// <summary>The in-memory window: 100 % zoom, a fixed size.</summary>
    public class WindowClass : Window
    {
        public dynamic Zoom { get; set; } = 100.0;
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; } = 1000;
        public double Height { get; set; } = 600;
        public double UsableWidth => Width - 20;

        /// <summary>Screen pixels at 96 dpi: the window's left edge plus the points scaled by the zoom.</summary>
        public int PointsToScreenPixelsX(int Points)
        {
            return (int)((Left + Points * System.Convert.ToDouble(Zoom) / 100.0) * 96.0 / 72.0);
        }

        public int PointsToScreenPixelsY(int Points)
        {
            return (int)((Top + Points * System.Convert.ToDouble(Zoom) / 100.0) * 96.0 / 72.0);
        }
    }
}
