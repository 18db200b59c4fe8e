namespace RalteTra.ExcelHandlers.EventHandlers
{
    /// <summary>
    /// Handles the closing of the File (backstage) view: the active chart's settings buttons are
    /// shown again. The report settings buttons come back with the next command bars update.
    /// </summary>
    internal class BackstageOnHideHandler
    {
        public static void Handle()
        {
            EventHandlerHelpers.ReshowChartSettingsFormsIfNeeded();
        }
    }
}
