// Stands in for AddinExpress.MSO.ADXKeyboardShortcut (Add-in Express): a keyboard shortcut the module handles.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a keyboard shortcut.</summary>
    public class ADXKeyboardShortcut : Component
    {
        public ADXKeyboardShortcut()
        {
        }

        public ADXKeyboardShortcut(IContainer container)
        {
            container?.Add(this);
        }

        public ADXOfficeHostApp SupportedApps { get; set; }

        public string ShortcutText { get; set; }

        public event ADXAction_EventHandler Action;
    }
}
