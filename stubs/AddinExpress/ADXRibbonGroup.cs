// Stands in for AddinExpress.MSO.ADXRibbonGroup (Add-in Express): a ribbon group holding other ribbon controls.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon group.</summary>
    public class ADXRibbonGroup : ADXRibbonComponent
    {
        public ADXRibbonGroup()
        {
        }

        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }

        public ADXRibbonControls Controls { get; } = new ADXRibbonControls();
    }
}
