// Stands in for AddinExpress.MSO.ADXRibbonItems (Add-in Express): the items of a ribbon gallery or drop-down.
using System.Collections.ObjectModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for the items of a gallery or drop-down.</summary>
    public class ADXRibbonItems : Collection<ADXRibbonItem>
    {
    }
}
