// Stands in for AddinExpress.MSO.ADXRibbonControls (Add-in Express): the child controls of a ribbon tab, group, menu or split button.
using System.Collections.ObjectModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon container's child controls.</summary>
    public class ADXRibbonControls : Collection<ADXRibbonComponent>
    {
    }
}
