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

        public void RaiseSheetActivate(object sheet)
        {
            if (On) SheetActivate?.Invoke(this, sheet);
        }

        public void RaiseWorkbookOpen(object workbook)
        {
            if (On) WorkbookOpen?.Invoke(this, workbook);
        }

        public void RaiseWorkbookActivate(object workbook)
        {
            if (On) WorkbookActivate?.Invoke(this, workbook);
        }
    }
}
