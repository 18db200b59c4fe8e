// Stands in for AddinExpress.MSO.ADXRibbonButton (Add-in Express): a ribbon button, optionally a toggle button.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon button.</summary>
    public class ADXRibbonButton : ADXRibbonComponent
    {
        public ADXRibbonButton()
        {
        }

        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public bool ToggleButton { get; set; }
        public bool Pressed { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;
    }
}
