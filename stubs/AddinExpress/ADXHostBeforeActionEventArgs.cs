// Stands in for AddinExpress.MSO.ADXHostBeforeActionEventArgs (Add-in Express): arguments of a cancellable host event (WorkbookBeforeClose).
using System;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for the arguments of a cancellable host event.</summary>
    public class ADXHostBeforeActionEventArgs : EventArgs
    {
        public ADXHostBeforeActionEventArgs(object hostObject)
        {
            HostObject = hostObject;
        }

        /// <summary>The host object the event is about (for WorkbookBeforeClose, the workbook).</summary>
        public object HostObject { get; private set; }
    }
}
