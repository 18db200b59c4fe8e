// Stands in for the Add-in Express event delegates (AddinExpress.MSO) that the add-in subscribes to.
using System;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public delegate void ADXRibbonOnActionSelected_EventHandler(object sender, IRibbonControl Control, string selectedId, int selectedIndex);

    public delegate void ADXAction_EventHandler(object sender);

    public delegate void ADXBackstage_EventHandler(object sender, object context);

    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);

    public delegate void ADXExcelSheet_EventHandler(object sender, object sheet, object range);

    public delegate void ADXExcelSheetBeforeDelete_EventHandler(object sender, object sheet);

    public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);

    public delegate void ADXExcelProtectedViewWindowBeforeClose_EventHandler(object sender, ADXExcelProtectedViewWindowBeforeCloseEventArgs e);
}
