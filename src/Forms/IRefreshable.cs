namespace RalteTra.Forms
{
    /// <summary>
    /// A chart pop-up window that follows the chart-settings strip when it moves.
    /// </summary>
    public interface IRefreshable
    {
        void RefreshPosition();
    }
}
