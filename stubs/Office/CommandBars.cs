// Stands in for Microsoft.Office.Core.CommandBars (Office shared library): the application's command bars, searched for a control.
namespace Microsoft.Office.Core
{
    /// <summary>Stand-in for the command bars.</summary>
    public interface CommandBars
    {
        CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null);
    }

    /// <summary>The in-memory command bars: every built-in control exists and is enabled (the stand-in has no cell edit mode).</summary>
    public class CommandBarsClass : CommandBars
    {
        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null)
        {
            return new CommandBarControlClass();
        }
    }
}
