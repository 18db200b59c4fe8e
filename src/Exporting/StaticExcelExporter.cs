using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using RalteTra.ExcelHandlers;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.Exporting
{
    /// <summary>
    /// Saves a copy of the active workbook whose charts no longer need the add-in: every name of
    /// a chart or report (VI&lt;id&gt;_…, RE&lt;id&gt;_…) that is not a plain cell reference is
    /// replaced by its current value. The copy carries a hidden workbook name that marks it, so
    /// the add-in stays off when it is opened.
    /// </summary>
    public static class StaticExcelExporter
    {
        public const string StaticExportName = "RalteTraStaticExport";

        private static readonly Regex AddinName = new Regex(@"^(VI|RE)\d+_");

        public static void Export()
        {
            var workbook = WorkbookHelpers.GetActiveWorkbook();
            if (workbook == null)
            {
                return;
            }
            var extension = Path.GetExtension(workbook.Name);
            if (extension.Length == 0)
            {
                // A workbook never saved ("Book1") has no extension yet; its format is Excel's default workbook.
                extension = ".xlsx";
            }
            var fileName = PDFExporter.AskForFileName(Path.GetFileNameWithoutExtension(workbook.Name) + " (static)" + extension, "Excel|*" + extension);
            if (fileName == null)
            {
                return;
            }
            var state = new ExcelState();
            var enableEvents = AddinModule.CurrentInstance.ExcelApp.EnableEvents;
            Workbook copy = null;
            try
            {
                state.DisableCalulationsAndScreenUpdating();
                // The copy is opened without the add-in's event handlers, which would treat it
                // as a document of their own.
                AddinModule.CurrentInstance.ExcelApp.EnableEvents = false;
                workbook.SaveCopyAs(fileName);
                copy = AddinModule.CurrentInstance.ExcelApp.Workbooks.Open(fileName);
                MakeStatic(copy);
                copy.Close(true);
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                AddinModule.CurrentInstance.ExcelApp.EnableEvents = enableEvents;
                state.RestoreCalculationsAndScreenUpdating();
                Helpers.Helpers.ReleaseComObject(copy);
                Helpers.Helpers.ReleaseComObject(workbook);
            }
        }

        /// <summary>
        /// Replaces the add-in's calculated names by their values and marks the workbook.
        /// </summary>
        internal static void MakeStatic(Workbook workbook)
        {
            foreach (Worksheet worksheet in workbook.Worksheets)
            {
                var names = worksheet.Names.Cast<Name>().ToList();
                foreach (var name in names)
                {
                    // Sheet names come as "Sheet1!VI3_Max".
                    var localName = name.Name.Substring(name.Name.IndexOf('!') + 1);
                    if (!AddinName.IsMatch(localName))
                    {
                        continue;
                    }
                    object value = worksheet.Evaluate(localName);
                    if (!(value is Range))
                    {
                        name.RefersTo = "=" + ToConstant(value);
                    }
                }
            }
            workbook.Names.Add(StaticExportName, "=TRUE", false);
        }

        public static bool IsStaticExportDocument(Workbook workbook)
        {
            try
            {
                return workbook?.Names.Item(StaticExportName) != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A value as a formula constant: numbers in invariant form, quoted text, TRUE/FALSE,
        /// #N/A for an error, and {a,b;c,d} for an array (rows split by ";").
        /// </summary>
        public static string ToConstant(object value)
        {
            var array = value as object[,];
            if (array != null)
            {
                var rows = new List<string>();
                for (var row = array.GetLowerBound(0); row <= array.GetUpperBound(0); row++)
                {
                    var columns = new List<string>();
                    for (var column = array.GetLowerBound(1); column <= array.GetUpperBound(1); column++)
                    {
                        columns.Add(ToConstant(array[row, column]));
                    }
                    rows.Add(string.Join(",", columns));
                }
                return "{" + string.Join(";", rows) + "}";
            }
            if (value is double)
            {
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToOADate().ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? "TRUE" : "FALSE";
            }
            if (value is string)
            {
                return "\"" + ((string)value).Replace("\"", "\"\"") + "\"";
            }
            // Excel hands back an error (#N/A, #VALUE!…) as an Int32 code; empty cells as null.
            return value == null ? "0" : "#N/A";
        }
    }
}
