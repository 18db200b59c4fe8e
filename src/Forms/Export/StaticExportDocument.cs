using System.Runtime.InteropServices;
using System.Windows.Forms;
using RalteTra.Localizations;

namespace RalteTra.Forms.Export
{
    /// <summary>
    /// The notice shown in a task pane above a static export of a workbook, while the add-in is
    /// switched off for it. Office creates it by its ProgID.
    /// </summary>
    [ComVisible(true), ProgId("RalteTra.Forms.Export.StaticExportDocument"), Guid("C4F1B8A7-3E26-4D0B-9A51-7F8E2C6D1B34")]
    public class StaticExportDocument : UserControl
    {
        public StaticExportDocument()
        {
            Controls.Add(new Label { Text = Notifications.StaticExportNotice, Dock = DockStyle.Fill, Padding = new Padding(8) });
        }
    }
}
