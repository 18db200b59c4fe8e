namespace RalteTra.ExcelHandlers.EventHandlers
{
    /// <summary>
    /// Handles the opening of the File (backstage) view: the floating chart and report settings
    /// windows would stay on top of it, so they are hidden.
    /// </summary>
    internal class BackStageOnShowHandler
    {
        public static void Handle()
        {
            EventHandlerHelpers.HideReportSettingsFormsIfNeeded();
            EventHandlerHelpers.HideChartSettingsFormsIfNeeded();
        }
    }
}
