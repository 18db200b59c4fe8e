// Stands in for AddinExpress.MSO.ADXExcelProtectedViewWindowBeforeCloseEventArgs (Add-in Express): arguments of Excel's ProtectedViewWindowBeforeClose.
using System;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for the arguments of Excel's ProtectedViewWindowBeforeClose event.</summary>
    public class ADXExcelProtectedViewWindowBeforeCloseEventArgs : EventArgs
    {
    }
}
