// Stands in for AddinExpress.MSO.ADXRibbonItem (Add-in Express): an item of a ribbon gallery or drop-down.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for an item of a ribbon gallery or drop-down.</summary>
    public class ADXRibbonItem : ADXRibbonComponent
    {
        public ADXRibbonItem()
        {
        }

        public ADXRibbonItem(IContainer container) : base(container)
        {
        }
    }
}
