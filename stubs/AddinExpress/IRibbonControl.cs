// Stands in for AddinExpress.MSO.IRibbonControl (Add-in Express): the Office ribbon control passed to ribbon callbacks.
namespace AddinExpress.MSO
{
    /// <summary>Stand-in for the ribbon control handed to a ribbon callback.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
    }
}
