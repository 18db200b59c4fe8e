namespace RalteTra.Forms
{
    /// <summary>
    /// Converts worksheet positions in points to the screen positions of WPF windows, which are
    /// in units of 1/96 inch.
    /// </summary>
    public static class DpiHelpers
    {
        /// <summary>
        /// The screen position of a point of the active window's worksheet, e.g. a range's Left and Top.
        /// </summary>
        public static Position PointsToScreenPixels(double left, double top)
        {
            var addin = AddinModule.CurrentInstance;
            var window = addin.ExcelApp.ActiveWindow;
            try
            {
                return new Position
                {
                    Left = (int)(window.PointsToScreenPixelsX((int)left) * 96.0 / addin.dpiX),
                    Top = (int)(window.PointsToScreenPixelsY((int)top) * 96.0 / addin.dpiY)
                };
            }
            finally
            {
                Helpers.Helpers.ReleaseComObject(window);
            }
        }

        /// <summary>
        /// A length in points as a length in WPF units (72 points make 96 units).
        /// </summary>
        public static double ConvertFromPointsToPixels(int points)
        {
            return points * 96.0 / 72.0;
        }
    }
}
