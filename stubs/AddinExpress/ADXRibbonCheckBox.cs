// Stands in for AddinExpress.MSO.ADXRibbonCheckBox (Add-in Express): a ribbon check box.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon check box.</summary>
    public class ADXRibbonCheckBox : ADXRibbonComponent
    {
        public ADXRibbonCheckBox()
        {
        }

        public ADXRibbonCheckBox(IContainer container) : base(container)
        {
        }

        public bool Pressed { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;
    }
}
