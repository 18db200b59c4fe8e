// Stands in for AddinExpress.MSO.ADXTaskPane (Add-in Express): an Office custom task pane hosting an ActiveX control by ProgID.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a custom task pane: keeps the settings the module gives it.</summary>
    public class ADXTaskPane : Component
    {
        public ADXTaskPane()
        {
        }

        public ADXTaskPane(IContainer container)
        {
            container?.Add(this);
        }

        public string Title { get; set; }
        public string ControlProgID { get; set; }
        public ADXCTPDockPosition DockPosition { get; set; }
        public ADXCTPDockPositionRestrict DockPositionRestrict { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public ADXCTPOutlookWindow OutlookWindows { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public bool Visible { get; set; }
    }
}
