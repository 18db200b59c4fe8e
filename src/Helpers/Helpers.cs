using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using RalteTra.ExcelHandlers.EventHandlers;
using RalteTra.GettingStarted;
using RalteTra.Licensing;
using RalteTra.Logging;

namespace RalteTra.Helpers
{
    /// <summary>
    /// General helpers of the add-in: exception text, COM release, the add-in's on/off state,
    /// version and language, Excel's version and international settings, zoom and pivot tables.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Height in pixels, at 96 DPI, of the notice panes shown at the top of a workbook.
        /// </summary>
        private const int NotificationHeight = 40;

        /// <summary>
        /// The exception's type, message and stack trace, followed by those of its inner exceptions.
        /// </summary>
        public static string FormatExceptionMessage(this Exception exception)
        {
            var message = exception.GetType().FullName + ": " + exception.Message + Environment.NewLine + exception.StackTrace;
            if (exception.InnerException != null)
            {
                message += Environment.NewLine + "Inner exception: " + FormatExceptionMessage(exception.InnerException);
            }
            return message;
        }

        /// <summary>
        /// Releases a COM object. Null and objects that are not COM objects are ignored.
        /// </summary>
        public static void ReleaseComObject(object comObject)
        {
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                Marshal.ReleaseComObject(comObject);
            }
        }

        /// <summary>
        /// True while the add-in is switched off: the licence is not valid, or the active document
        /// was made by a newer version or is a static export.
        /// </summary>
        public static bool ZebraInactive()
        {
            var addin = AddinModule.CurrentInstance;
            return addin.license == null || !LicenseHandler.IsValidLicense(addin.license) ||
                   addin.IsNewerDocument || addin.IsStaticExportDocument;
        }

        /// <summary>
        /// The add-in's version, e.g. "1.2.0".
        /// </summary>
        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
        }

        /// <summary>
        /// Stores the language (a culture name such as "de-DE") in the user settings; the ribbon
        /// reads it from there when it is localized.
        /// </summary>
        public static void SetLanguage(string languageCode)
        {
            AddinModule.CurrentInstance.userSettings.Language = languageCode;
        }

        /// <summary>
        /// True while a demo workbook with tutorials is open. A missing controller gives false.
        /// </summary>
        public static bool IsTutorialStarted(TutorialController tutorialController)
        {
            return tutorialController != null && tutorialController.DemoWorkbookOpened;
        }

        /// <summary>
        /// Whether the name is one of the add-in's names, by the rule of EventHandlerHelpers.IsZebraName.
        /// </summary>
        public static bool IsZebraName(Name name)
        {
            return EventHandlerHelpers.IsZebraName(name);
        }

        /// <summary>
        /// The separator of rows in Excel's array constants, e.g. ";" in {1;2;3}. It follows
        /// Excel's international settings, as formulas given in the local language do.
        /// </summary>
        public static string GetExcelRowSeparator()
        {
            return (string)AddinModule.CurrentInstance.ExcelApp.International[XlApplicationInternational.xlRowSeparator];
        }

        /// <summary>
        /// Warns when Excel's decimal separator and thousands separator are the same, because then
        /// the numbers in the charts' labels and formats cannot be told apart.
        /// </summary>
        public static void CheckIfSeparatorsAreTheSame()
        {
            var excelApp = AddinModule.CurrentInstance.ExcelApp;
            var decimalSeparator = (string)excelApp.International[XlApplicationInternational.xlDecimalSeparator];
            var thousandsSeparator = (string)excelApp.International[XlApplicationInternational.xlThousandsSeparator];
            if (decimalSeparator == thousandsSeparator)
            {
                new Forms.MessageBox(Localizations.Notifications.SeparatorsAreTheSame).ShowDialog();
            }
        }

        /// <summary>
        /// The zoom of the active window as a ratio: 1 at 100 %, 1.5 at 150 %.
        /// </summary>
        public static double GetZoomRatio()
        {
            var window = AddinModule.CurrentInstance.ExcelApp.ActiveWindow;
            try
            {
                return Convert.ToDouble(window.Zoom, CultureInfo.InvariantCulture) / 100.0;
            }
            finally
            {
                ReleaseComObject(window);
            }
        }

        /// <summary>
        /// When the active cell is inside a pivot table, selects the cell right of the table, so a
        /// chart inserted now is a normal chart and not a pivot chart.
        /// </summary>
        public static void JumpOutsideOfPivotTableIfNeeded()
        {
            Range activeCell = null;
            try
            {
                activeCell = AddinModule.CurrentInstance.ExcelApp.ActiveCell;
                if (activeCell == null)
                {
                    return;
                }
                PivotTable pivotTable;
                try
                {
                    pivotTable = activeCell.PivotTable;
                }
                catch (COMException)
                {
                    // Excel throws when the cell is not in a pivot table.
                    return;
                }
                Range table = pivotTable.TableRange2;
                table.Offset[0, table.Columns.Count].Resize[1, 1].Select();
                ReleaseComObject(table);
                ReleaseComObject(pivotTable);
            }
            finally
            {
                ReleaseComObject(activeCell);
            }
        }

        /// <summary>
        /// Switches "plot visible cells only" off and on again, which makes Excel redraw the chart
        /// with its new series. A protected sheet refuses the change; that is logged and ignored.
        /// </summary>
        public static void SafelyTogglePlotVisibleOnly(Microsoft.Office.Interop.Excel.Chart chart)
        {
            try
            {
                chart.PlotVisibleOnly = !chart.PlotVisibleOnly;
                chart.PlotVisibleOnly = !chart.PlotVisibleOnly;
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, FormatExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Height in screen pixels of the notice panes at the top of a workbook.
        /// </summary>
        public static int GetExcelNotificationHeight()
        {
            return (int)Math.Round(NotificationHeight * AddinModule.CurrentInstance.dpiY / 96.0);
        }

        /// <summary>
        /// The number typed into an input box, read with Excel's separators; null when the text is
        /// no number. A number Excel gives back already is returned as it is.
        /// </summary>
        public static double? GetNumberFromUserInput(object input)
        {
            if (input is double)
            {
                return (double)input;
            }
            double number;
            if (input != null && double.TryParse(input.ToString().Trim(), NumberStyles.Float | NumberStyles.AllowThousands,
                    AddinModule.CurrentInstance.CurrentNumberFormatInfo, out number))
            {
                return number;
            }
            return null;
        }

        public static bool IsExcel2010()
        {
            return AddinModule.CurrentInstance.ExcelVersion == 14;
        }

        public static bool IsExcel2013()
        {
            return AddinModule.CurrentInstance.ExcelVersion == 15;
        }

        public static bool IsExcel2016()
        {
            return AddinModule.CurrentInstance.ExcelVersion == 16;
        }
    }
}
