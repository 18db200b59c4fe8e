namespace RalteTra.Standards
{
    /// <summary>
    /// The shape of a difference highlight. The style editor uses the value as the combo index (Block, ArrowOpen, ArrowTriangle).
    /// </summary>
    public enum DifferenceDeviationShape
    {
        Block,
        ArrowOpen,
        ArrowTriangle,
        Line
    }
}
