using System.Runtime.InteropServices;
using System.Windows.Forms;
using RalteTra.Localizations;

namespace RalteTra.Forms
{
    /// <summary>
    /// The notice shown in a task pane above a document made by a newer version of the add-in,
    /// while the add-in is switched off for it. Office creates it by its ProgID.
    /// </summary>
    [ComVisible(true), ProgId("RalteTra.Forms.Notification"), Guid("6A0E3C52-9B1D-4F57-8C3E-2D7B5E1F4A90")]
    public class Notification : UserControl
    {
        public Notification()
        {
            Controls.Add(new Label { Text = Notifications.NewerDocumentNotice, Dock = DockStyle.Fill, Padding = new Padding(8) });
        }
    }
}
