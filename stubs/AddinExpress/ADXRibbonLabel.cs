// Stands in for AddinExpress.MSO.ADXRibbonLabel (Add-in Express): a ribbon label.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon label.</summary>
    public class ADXRibbonLabel : ADXRibbonComponent
    {
        public ADXRibbonLabel()
        {
        }

        public ADXRibbonLabel(IContainer container) : base(container)
        {
        }
    }
}
