using RalteTra.Helpers;

namespace RalteTra.ExcelHandlers.EventHandlers
{
    /// <summary>
    /// Handles the application's after-calculate event: chart titles that come from a cell are
    /// brought up to date with the recalculated cell.
    /// </summary>
    internal class AfterCalculateHandler
    {
        public static void Handle()
        {
            if (Helpers.Helpers.ZebraInactive())
                return;

            foreach (VisualizationLogic.Chart chart in AddinModule.CurrentInstance.visualizations.Values)
            {
                if (chart.ShouldUpdateTitle())
                {
                    chart.UpdateTitle();
                }
            }
        }
    }
}
