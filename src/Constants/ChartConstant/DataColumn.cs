namespace RalteTra.Constants.ChartConstant
{
    /// <summary>
    /// The data columns of a chart that a difference highlight can compare. Each value's name is
    /// the suffix of the chart's worksheet name for that column, e.g. Segment2 for "VI3_Segment2".
    /// </summary>
    public enum DataColumn
    {
        BaseColumn,
        ComparisonColumn1,
        ComparisonColumn2,
        ComparisonColumn3,
        Segment1,
        Segment2,
        Segment3,
        Segment4
    }
}
