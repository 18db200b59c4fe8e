// Stands in for AddinExpress.MSO.ADXBackstageView (Add-in Express): the Office backstage view (File tab) and its show/hide events.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for the backstage view.</summary>
    public class ADXBackstageView : Component
    {
        public ADXBackstageView()
        {
        }

        public ADXBackstageView(IContainer container)
        {
            container?.Add(this);
        }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }

        public event ADXBackstage_EventHandler OnShow;
        public event ADXBackstage_EventHandler OnHide;
    }
}
