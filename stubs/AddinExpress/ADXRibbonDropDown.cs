// Stands in for AddinExpress.MSO.ADXRibbonDropDown (Add-in Express): a ribbon drop-down list.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon drop-down list.</summary>
    public class ADXRibbonDropDown : ADXRibbonComponent
    {
        public ADXRibbonDropDown()
        {
        }

        public ADXRibbonDropDown(IContainer container) : base(container)
        {
        }

        public ADXRibbonItems Items { get; } = new ADXRibbonItems();
        public int SelectedItemIndex { get; set; } = -1;

        public event ADXRibbonOnActionSelected_EventHandler OnAction;
    }
}
