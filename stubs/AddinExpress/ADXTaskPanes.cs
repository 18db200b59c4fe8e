// Stands in for AddinExpress.MSO.ADXTaskPanes (Add-in Express): the module's collection of custom task panes.
using System.Collections.ObjectModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for the module's task pane collection.</summary>
    public class ADXTaskPanes : Collection<ADXTaskPane>
    {
    }
}
