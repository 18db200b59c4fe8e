/*
 * Builds a workbook with a header row and three months of PY and AC values, then creates the
 * add-in module by its ProgID and starts it with that Excel application. The workbook open,
 * workbook activate and sheet activate events go out through the module's single Excel events
 * component, in the order a user opening the workbook would cause. It then prints the ribbon tab,
 * the visible groups and the enabled visible buttons. Last, it shuts the module down and prints
 * only the log lines written since the run began.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    /// <summary>
    /// Does Excel's part and the Add-in Express loader's part for the add-in: an Excel stand-in
    /// with a workbook holding a small table, the add-in module created by its ProgID and started,
    /// the workbook opened and activated so the add-in's events fire, and what came back printed.
    /// </summary>
    internal static class Program
    {
        private static readonly string LogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RalteTra", "Debug.log");

        private static void Main()
        {
            var excel = new ApplicationClass();
            Workbook workbook = excel.Workbooks.Add();
            Worksheet sheet = workbook.ActiveSheet;
            // The 4x3 array matches A1:C4 row by row: one header row, then one row per month.
            sheet.Range["A1:C4"].Value2 = new object[,] { { "Month", "PY", "AC" }, { "Jan", 100.0, 110.0 }, { "Feb", 120.0, 115.0 }, { "Mar", 90.0, 105.0 } };
            Console.WriteLine("Excel: " + workbook.Name + " holds a table in " + sheet.Name + "!A1:C4.");

            // The log's length before the module exists marks where this run's lines begin, or 0
            // when there is no log yet.
            long logStart = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
            ADXAddinModule addin;
            try
            {
                addin = ADXAddinModule.CreateInstance("RalteTra.AddinModule", "RalteTra");
            }
            catch (Exception e)
            {
                Console.WriteLine("RalteTra.AddinModule could not be created: " + e.GetType().FullName + ": " + e.Message);
                Console.WriteLine("The module holds WPF windows (report settings buttons, full-screen toolbar), and WPF is not part of Mono: under Mono the start ends here.");
                return;
            }

            addin.StartUp(excel);
            // Single throws unless the container holds exactly one events component, so a missing
            // or doubled component stops the run here.
            ADXExcelAppEvents events = addin.GetContainer().Components.OfType<ADXExcelAppEvents>().Single();
            events.RaiseWorkbookOpen(workbook);
            events.RaiseWorkbookActivate(workbook);
            events.RaiseSheetActivate(sheet);

            ComponentCollection components = addin.GetContainer().Components;
            Console.WriteLine("Ribbon tab: " + components.OfType<ADXRibbonTab>().Single().Caption);
            foreach (ADXRibbonGroup group in components.OfType<ADXRibbonGroup>().Where(g => g.Visible))
            {
                Console.WriteLine("  group " + group.Caption);
            }
            // Counts are over visible buttons only, e.g. 5 visible with 3 enabled prints "3 of 5"
            // followed by the three captions.
            var buttons = components.OfType<ADXRibbonButton>().Where(b => b.Visible).ToList();
            Console.WriteLine("Enabled buttons: " + buttons.Count(b => b.Enabled) + " of " + buttons.Count + " (" + string.Join(", ", buttons.Where(b => b.Enabled).Select(b => b.Caption)) + ")");

            // Shutting down before the log is read means lines written during shutdown are already
            // in the file.
            addin.ShutDown();
            Console.WriteLine("Log lines:");
            if (File.Exists(LogFile))
            {
                using (var reader = new StreamReader(LogFile))
                {
                    // Seeking to the saved length skips lines from earlier runs.
                    reader.BaseStream.Seek(logStart, SeekOrigin.Begin);
                    Console.Write(reader.ReadToEnd());
                }
            }
        }
    }
}
