// Stands in for AddinExpress.MSO.ADXRibbonGallery (Add-in Express): a ribbon gallery of items.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a ribbon gallery.</summary>
    public class ADXRibbonGallery : ADXRibbonComponent
    {
        public ADXRibbonGallery()
        {
        }

        public ADXRibbonGallery(IContainer container) : base(container)
        {
        }

        public ADXRibbonItems Items { get; } = new ADXRibbonItems();
        public int Columns { get; set; }
        public int Rows { get; set; }
        public int ItemHeight { get; set; }
        public int ItemWidth { get; set; }
        public bool ShowItemCaption { get; set; }

        public event ADXRibbonOnActionSelected_EventHandler OnAction;
    }
}
