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
        // The formatter's name for Block: a broad bar without an arrowhead.
        Line = Block
    }
}
