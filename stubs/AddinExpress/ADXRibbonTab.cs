// Stands in for AddinExpress.MSO.ADXRibbonTab (Add-in Express): a ribbon tab holding other ribbon controls.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon tab.</summary>
    public class ADXRibbonTab : ADXRibbonComponent
    {
        public ADXRibbonTab()
        {
        }

        public ADXRibbonTab(IContainer container) : base(container)
        {
        }

        public ADXRibbonControls Controls { get; } = new ADXRibbonControls();
    }
}
