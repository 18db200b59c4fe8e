namespace RalteTra.VisualizationLogic
{
    /// <summary>
    /// Used to delimit the intervals to be filled in the cumulative contribution
    /// </summary>
    class ContributionCumulative
    {
        /// <summary>
        /// Minimum value for the slice
        /// </summary>
        public double Min { get; set; }
        /// <summary>
        /// Maximum value for the slice
        /// </summary>
        public double Max { get; set; }
        /// <summary>
        /// True if the base value for the slice is max slice
        /// </summary>
        public bool IsBaseValueMax { get; set; }
    }
}
