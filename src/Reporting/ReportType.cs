namespace RalteTra.Reporting
{
    /// <summary>
    /// The kinds of report: charts kept on one common scale where they stand, or charts laid out
    /// in a grid of small multiples on one common scale.
    /// </summary>
    public enum ReportType
    {
        ScaleGroup,
        SmallMultiples
    }
}
