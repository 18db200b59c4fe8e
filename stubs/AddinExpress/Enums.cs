// Stands in for the Add-in Express enums (AddinExpress.MSO): ribbons, host applications, control size, task pane docking.
using System;

namespace AddinExpress.MSO
{
    [Flags]
    public enum ADXRibbons
    {
        msrNone = 0,
        msrExcelWorkbook = 1
    }

    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaNone = 0,
        ohaExcel = 1
    }

    public enum ADXRibbonXControlSize
    {
        Regular = 0,
        Large = 1
    }

    public enum ADXCTPDockPosition
    {
        ctpDockPositionLeft = 0,
        ctpDockPositionTop = 1,
        ctpDockPositionRight = 2,
        ctpDockPositionBottom = 3,
        ctpDockPositionFloating = 4
    }

    public enum ADXCTPDockPositionRestrict
    {
        ctpDockPositionRestrictNone = 0,
        ctpDockPositionRestrictNoChange = 1,
        ctpDockPositionRestrictNoHorizontal = 2,
        ctpDockPositionRestrictNoVertical = 3
    }

    [Flags]
    public enum ADXCTPOutlookWindow
    {
        None = 0
    }
}
