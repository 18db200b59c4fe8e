using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Ties the add-in's WPF windows to Excel's main window.
    /// </summary>
    public static class FormsHelper
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Makes Excel the window's owner, so it stays in front of Excel and centres on it, and
        /// brings Excel back to the front when the window closes.
        /// </summary>
        public static void SetInteropHelperAndClosingEvent(Window window)
        {
            var helper = new WindowInteropHelper(window)
            {
                Owner = new IntPtr(AddinModule.CurrentInstance.ExcelApp.Hwnd)
            };
            window.Closing += (sender, e) => SetForegroundWindow(helper.Owner);
        }
    }
}
