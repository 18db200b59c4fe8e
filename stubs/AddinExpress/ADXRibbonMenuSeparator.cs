// Stands in for AddinExpress.MSO.ADXRibbonMenuSeparator (Add-in Express): a separator in a ribbon menu.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a separator in a ribbon menu.</summary>
    public class ADXRibbonMenuSeparator : ADXRibbonComponent
    {
        public ADXRibbonMenuSeparator()
        {
        }

        public ADXRibbonMenuSeparator(IContainer container) : base(container)
        {
        }
    }
}
