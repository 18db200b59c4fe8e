// Stands in for the common part of the Add-in Express ribbon controls (AddinExpress.MSO): id, ribbons, caption, state, image.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in base of the ribbon controls: the properties every control of the add-in's ribbon sets.</summary>
    public class ADXRibbonComponent : Component
    {
        public ADXRibbonComponent()
        {
        }

        public ADXRibbonComponent(IContainer container)
        {
            container?.Add(this);
        }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public int Image { get; set; } = -1;
        public ImageList ImageList { get; set; }
        public string ImageMso { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbonXControlSize Size { get; set; }
        public bool ShowCaption { get; set; } = true;
    }
}
