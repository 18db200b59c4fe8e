namespace RalteTra.Standards
{
    /// <summary>
    /// The shape of the variance bars. The style editor uses the value as the combo index.
    /// </summary>
    public enum DeviationShapes
    {
        PentagonArrow,
        HalfBlock,
        FullBlock
    }
}
