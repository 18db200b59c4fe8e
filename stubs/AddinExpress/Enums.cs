// Stands in for the Add-in Express enums (AddinExpress.MSO): ribbons, host applications, control size, task pane docking.
using System;

namespace AddinExpress.MSO
{
    [Flags]
    public enum ADXRibbons
    {
        msrExcelWorkbook = 1
    }

    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaExcel = 1
    }

    public enum ADXRibbonXControlSize
    {
        Regular = 0,
        Large = 1
    }

    public enum ADXCTPDockPosition
    {
        ctpDockPositionTop = 1,
    }

    public enum ADXCTPDockPositionRestrict
    {
        ctpDockPositionRestrictNoChange = 1,
    }

    [Flags]
    public enum ADXCTPOutlookWindow
    {
        None = 0
    }
}
