using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Access to the active worksheet and to the add-in's names on it. The add-in keeps its chart
    /// data in worksheet-scoped names such as "VI3_Max"; they are hidden unless the add-in is set
    /// to show them.
    /// </summary>
    public static class WorksheetHelpers
    {
        /// <summary>
        /// The worksheet-scoped name that holds a worksheet's id.
        /// </summary>
        internal const string WorksheetIdName = "ZebraID";

        /// <summary>
        /// Id of the "New" command of the worksheet menu; Excel disables it while a cell is edited.
        /// </summary>
        private const int NewCommandId = 18;

        /// <summary>
        /// The active sheet when it is a worksheet; null for a chart sheet or when no workbook is open.
        /// </summary>
        public static Worksheet GetActiveWorksheet()
        {
            try
            {
                return AddinModule.CurrentInstance.ExcelApp.ActiveSheet as Worksheet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetActiveWorksheetName()
        {
            return GetActiveWorksheet()?.Name;
        }

        /// <summary>
        /// True when the active sheet is not a worksheet (e.g. a chart sheet), or there is none.
        /// </summary>
        public static bool IsNotRegularWorksheet()
        {
            return GetActiveWorksheet() == null;
        }

        /// <summary>
        /// A cheap check, run on every command-bars update, whether a cell is being edited.
        /// </summary>
        public static bool IsExcelInEditModeCheckViaMenu()
        {
            var control = AddinModule.CurrentInstance.ExcelApp.CommandBars.FindControl(Type.Missing, NewCommandId);
            return control != null && !control.Enabled;
        }

        /// <summary>
        /// Activates the sheet after the active one, if there is one.
        /// </summary>
        public static void NavigateToNextWorksheet()
        {
            var worksheet = GetActiveWorksheet();
            var workbook = worksheet?.Parent as Workbook;
            if (workbook != null && worksheet.Index < workbook.Sheets.Count)
            {
                ((Worksheet)workbook.Sheets[worksheet.Index + 1]).Activate();
            }
        }

        /// <summary>
        /// The name holding the worksheet's id, or null when the worksheet has none.
        /// </summary>
        public static Name GetWorksheetID(Worksheet worksheet)
        {
            return GetName(worksheet, WorksheetIdName);
        }

        public static string GetWorksheetName(Worksheet worksheet)
        {
            return worksheet.Name;
        }

        /// <summary>
        /// The active worksheet's name, e.g. "VI3_Max" or "'Sheet 1'!VI3_Max"; null when absent.
        /// </summary>
        public static Name GetNameFromActiveWorksheet(string name)
        {
            var worksheet = GetActiveWorksheet();
            return worksheet == null ? null : GetName(worksheet, name);
        }

        /// <summary>
        /// Adds (or changes) a name on the active worksheet. The formula is written in English, or,
        /// with <paramref name="refersToLocal"/>, in the user's language and separators; a missing
        /// "=" is added.
        /// </summary>
        public static Name AddNameToActiveWorksheet(string name, string formula, bool refersToLocal = false)
        {
            var names = GetActiveWorksheet().Names;
            var refersTo = formula.StartsWith("=") ? formula : "=" + formula;
            return refersToLocal
                ? names.Add(name, Type.Missing, IsNameVisible(), RefersToLocal: refersTo)
                : names.Add(name, refersTo, IsNameVisible());
        }

        /// <summary>
        /// Adds (or changes) a name on the active worksheet that refers to the cells of a range.
        /// </summary>
        public static Name AddRangeNameToActiveWorksheet(string name, Range range)
        {
            return GetActiveWorksheet().Names.Add(name, range, IsNameVisible());
        }

        /// <summary>
        /// Adds (or changes) a name on the active worksheet that calls one of the add-in's worksheet
        /// functions: name = function(arg1,arg2,...) followed by <paramref name="postfix"/>.
        /// </summary>
        public static Name AddUdfNameOnActiveWorksheet(string name, string function, List<string> args, string postfix)
        {
            return AddNameToActiveWorksheet(name, "=" + function + "(" + string.Join(",", args) + ")" + postfix);
        }

        /// <summary>
        /// Deletes a name of the active worksheet; a name that does not exist is ignored.
        /// </summary>
        public static void DeleteNameFromActiveWorksheet(string name)
        {
            GetNameFromActiveWorksheet(name)?.Delete();
        }

        /// <summary>
        /// The values of a name: one value, or a 1-based array for several cells or an array
        /// constant; null when the name is missing or gives an error. With
        /// <paramref name="evaluate"/> the name's formula is calculated, otherwise the cells it
        /// refers to are read.
        /// </summary>
        public static object GetValuesFromNamedRange(string name, bool evaluate = true)
        {
            try
            {
                object values;
                if (evaluate)
                {
                    values = GetActiveWorksheet().Evaluate(name);
                }
                else
                {
                    values = GetNameFromActiveWorksheet(name)?.RefersToRange;
                }
                var range = values as Range;
                if (range != null)
                {
                    values = range.Value2;
                }
                // Excel gives an error value (e.g. #NAME?) as an Int32 error code.
                return values is int ? null : values;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The values of the chart's or report's name <paramref name="prefix"/> +
        /// <paramref name="suffix"/>, e.g. "VI3_" + "CategoriesColumn".
        /// </summary>
        public static object GetValuesFromNamedRange(string prefix, string suffix)
        {
            return GetValuesFromNamedRange(prefix + suffix);
        }

        /// <summary>
        /// The number held by the name <paramref name="prefix"/> + <paramref name="suffix"/> (the
        /// first one when it holds several); 0 when it holds no number.
        /// </summary>
        public static double GetValueFromNamedRange(string prefix, string suffix)
        {
            var value = GetValuesFromNamedRange(prefix, suffix);
            var array = value as Array;
            if (array != null)
            {
                value = array.Cast<object>().FirstOrDefault();
            }
            return value is double ? (double)value : 0;
        }

        private static Name GetName(Worksheet worksheet, string name)
        {
            // A name given with its sheet ("'Sheet 1'!VI3_Max") is looked up by its own part.
            var shortName = name.Substring(name.LastIndexOf('!') + 1);
            try
            {
                return worksheet.Names.Item(shortName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static bool IsNameVisible()
        {
            return AddinModule.CurrentInstance.showNamedRanges;
        }
    }
}
