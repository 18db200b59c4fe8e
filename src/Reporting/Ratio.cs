namespace RalteTra.Reporting
{
    /// <summary>
    /// A ratio between the charts of the active sheet, loaded with the sheet's reports
    /// (ReportHelpers.LoadRatios). Nothing in the add-in creates one, so none are stored.
    /// </summary>
    public class Ratio
    {
    }
}
