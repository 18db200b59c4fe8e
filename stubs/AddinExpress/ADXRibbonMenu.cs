// Stands in for AddinExpress.MSO.ADXRibbonMenu (Add-in Express): a ribbon menu holding other ribbon controls.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon menu.</summary>
    public class ADXRibbonMenu : ADXRibbonComponent
    {
        public ADXRibbonMenu()
        {
        }

        public ADXRibbonMenu(IContainer container) : base(container)
        {
        }

        public ADXRibbonControls Controls { get; } = new ADXRibbonControls();
    }
}
