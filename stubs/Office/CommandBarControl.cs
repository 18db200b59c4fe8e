// Stands in for Microsoft.Office.Core.CommandBarControl (Office shared library): a command bar control.
namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for a command bar control.</summary>
    public interface CommandBarControl
    {
        bool Enabled { get; set; }
    }

    /// <summary>The in-memory command bar control.</summary>
    public class CommandBarControlClass : CommandBarControl
    {
        public bool Enabled { get; set; } = true;
    }
}
