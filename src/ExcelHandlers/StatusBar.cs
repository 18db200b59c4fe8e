/*
 * Forces Excel's status bar to be visible while it shows a message, remembering the earlier
 * visibility so RestoreStatusBar can put it back; callers must call RestoreStatusBar themselves.
 */
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.ExcelHandlers
{
    internal class StatusBar
    {
        private readonly bool displayStatusBar;

        public StatusBar()
        {
            displayStatusBar = AddinModule.CurrentInstance.ExcelApp.DisplayStatusBar;
            
            AddinModule.CurrentInstance.ExcelApp.DisplayStatusBar = true;
        }

        public StatusBar(string message) : this()
        {
            SetMessage(message);
        }

        public void SetMessage(string message)
        {
            AddinModule.CurrentInstance.ExcelApp.StatusBar = message;
        }

        public void RestoreStatusBar()
        {
            AddinModule.CurrentInstance.ExcelApp.DisplayStatusBar = displayStatusBar;
            // Assigning false hands the status bar text back to Excel's default.
            AddinModule.CurrentInstance.ExcelApp.StatusBar = false;
        }
    }
}
