// Stands in for AddinExpress.MSO.ADXExcelAppEvents (Add-in Express): Excel application events as a component.
// Raise* methods let a host program or a test fire the events the way Excel would (not while Excel's EnableEvents is off).
using System;
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for the Excel application events component.</summary>
    public class ADXExcelAppEvents : Component
    {
        public ADXExcelAppEvents()
        {
        }

        public ADXExcelAppEvents(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>When false, no event is raised.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>Events reach the handlers while the component is enabled and Excel's EnableEvents is on.</summary>
        private bool On => Enabled && !(ADXAddinModule.CurrentInstance?.HostApplication is Microsoft.Office.Interop.Excel._Application app && !app.EnableEvents);

        public event ADXExcelSheet_EventHandler SheetSelectionChange;
        public event ADXHostActiveObject_EventHandler SheetActivate;
        public event ADXHostActiveObject_EventHandler SheetDeactivate;
        public event ADXHostActiveObject_EventHandler WorkbookOpen;
        public event ADXHostActiveObject_EventHandler WorkbookActivate;
        public event ADXHostActiveObject_EventHandler WorkbookDeactivate;
        public event ADXHostBeforeAction_EventHandler WorkbookBeforeClose;
        public event EventHandler AfterCalculate;
        public event ADXExcelProtectedViewWindowBeforeClose_EventHandler ProtectedViewWindowBeforeClose;
        public event ADXExcelSheetBeforeDelete_EventHandler SheetBeforeDelete;
        public event EventHandler CommandBarsUpdate;

        public void RaiseSheetSelectionChange(object sheet, object range)
        {
            if (On) SheetSelectionChange?.Invoke(this, sheet, range);
        }

        public void RaiseSheetActivate(object sheet)
        {
            if (On) SheetActivate?.Invoke(this, sheet);
        }

        public void RaiseSheetDeactivate(object sheet)
        {
            if (On) SheetDeactivate?.Invoke(this, sheet);
        }

        public void RaiseWorkbookOpen(object workbook)
        {
            if (On) WorkbookOpen?.Invoke(this, workbook);
        }

        public void RaiseWorkbookActivate(object workbook)
        {
            if (On) WorkbookActivate?.Invoke(this, workbook);
        }

        public void RaiseWorkbookDeactivate(object workbook)
        {
            if (On) WorkbookDeactivate?.Invoke(this, workbook);
        }

        /// <summary>Raises WorkbookBeforeClose; returns true when a handler cancelled the close.</summary>
        public bool RaiseWorkbookBeforeClose(object workbook)
        {
            var e = new ADXHostBeforeActionEventArgs(workbook);
            if (On) WorkbookBeforeClose?.Invoke(this, e);
            return e.Cancel;
        }

        public void RaiseAfterCalculate()
        {
            if (On) AfterCalculate?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseProtectedViewWindowBeforeClose(object window)
        {
            if (On) ProtectedViewWindowBeforeClose?.Invoke(this, new ADXExcelProtectedViewWindowBeforeCloseEventArgs(window));
        }

        public void RaiseSheetBeforeDelete(object sheet)
        {
            if (On) SheetBeforeDelete?.Invoke(this, sheet);
        }

        public void RaiseCommandBarsUpdate()
        {
            if (On) CommandBarsUpdate?.Invoke(this, EventArgs.Empty);
        }
    }
}
