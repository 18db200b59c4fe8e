// Stands in for AddinExpress.MSO.ADXRibbonSplitButton (Add-in Express): a ribbon split button (a button plus a menu).
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon split button.</summary>
    public class ADXRibbonSplitButton : ADXRibbonComponent
    {
        public ADXRibbonSplitButton()
        {
        }

        public ADXRibbonSplitButton(IContainer container) : base(container)
        {
        }

        public ADXRibbonControls Controls { get; } = new ADXRibbonControls();

        public event ADXRibbonOnAction_EventHandler OnClick;
    }
}
