// Stands in for AddinExpress.MSO.ADXXLLModule (Add-in Express): the module that publishes worksheet functions (an XLL add-in).
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for the XLL module: a component whose public static methods are the worksheet functions.</summary>
    public class ADXXLLModule : Component
    {
        public ADXXLLModule()
        {
        }

        /// <summary>The container of the module's components (overridden by the module: src/UDFs.cs).</summary>
        public virtual IContainer GetContainer()
        {
            return null;
        }
    }
}
