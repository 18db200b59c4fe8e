using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.ExcelHandlers.WorksheetCopy
{
    /// <summary>
    /// What the copy and move handlers share. Every name, chart series and custom property of the
    /// add-in on a worksheet refers to that worksheet's own chart ("VI&lt;id&gt;_") and report
    /// ("RE&lt;id&gt;_") names, qualified with the worksheet's name. On a copied or moved sheet
    /// such references can still name the original sheet or workbook, and the sheet carries the
    /// id of its original (the hidden "ZebraID" name that WorksheetHelpers.GetWorksheetID reads).
    /// </summary>
    public abstract class WorksheetCopier
    {
        /// <summary>
        /// A sheet qualifier ('Sheet 1', Sheet1, [Book1.xlsx]Sheet1, 'C:\[Book 1.xlsx]Sheet1',
        /// Book1.xlsx) in front of one of the add-in's names.
        /// </summary>
        private static readonly Regex AddinReference = new Regex(@"(?<sheet>'(?:[^']|'')+'|[\w.\[\]]+)!(?=(?:VI|RE)\d+_)", RegexOptions.IgnoreCase);

        private static readonly Regex AddinPropertyName = new Regex(@"^(?:VI|RE)\d+", RegexOptions.IgnoreCase);

        /// <summary>
        /// Points the copy's names, chart series and custom properties at the copy itself and gives
        /// it an id of its own when it shares one with another sheet of its workbook. A copy in
        /// another workbook also gets the custom properties of its source that it lacks, and always
        /// a new id, so it is not taken for a copy again on the next switch between the workbooks.
        /// </summary>
        public void UpdateChartsAndPropertes(Worksheet source, Worksheet copy, CopyType copyType)
        {
            WorksheetCopyInfo sourceInfo = new WorksheetCopyInfo(source);
            LogHelper.Write(DebugLogger.LogOutput.Events, "Updating the copy of worksheet " + sourceInfo.name + " (" + copyType + ")");

            if (copyType == CopyType.CopyInADifferentWorkbook)
            {
                WorksheetCopyInfo copyInfo = new WorksheetCopyInfo(copy);
                foreach (var property in sourceInfo.customProperties.Where(p => !copyInfo.customProperties.ContainsKey(p.Key)))
                {
                    copy.CustomProperties.Add(property.Key, property.Value);
                }
            }

            string sheetName = copy.Name;
            foreach (CustomProperty property in copy.CustomProperties)
            {
                string value = Convert.ToString(property.Value);
                if (HasForeignReference(value, sheetName))
                    property.Value = Repoint(value, sheetName);
            }

            foreach (Name name in copy.Names)
            {
                string refersTo = Convert.ToString(name.RefersTo);
                if (HasForeignReference(refersTo, sheetName))
                    name.RefersTo = Repoint(refersTo, sheetName);
            }

            foreach (Series series in GetSeries(copy))
            {
                if (HasForeignReference(series.Formula, sheetName))
                    series.Formula = Repoint(series.Formula, sheetName);
            }

            Workbook workbook = (Workbook)copy.Parent;
            if (copyType == CopyType.CopyInADifferentWorkbook || GetId(copy) == null || FindSheetWithTheSameId(copy, workbook) != null)
                SetNewId(copy);
        }

        /// <summary>
        /// The other worksheet of <paramref name="workbook"/> that has the id of
        /// <paramref name="worksheet"/>; null when there is none or the worksheet has no id.
        /// </summary>
        internal static Worksheet FindSheetWithTheSameId(Worksheet worksheet, Workbook workbook)
        {
            string id = GetId(worksheet);
            if (id == null)
                return null;

            bool sameWorkbook = ((Workbook)worksheet.Parent).FullName == workbook.FullName;
            foreach (object sheet in workbook.Worksheets)
            {
                Worksheet other = sheet as Worksheet;
                if (other == null || (sameWorkbook && other.Name == worksheet.Name))
                    continue;
                if (GetId(other) == id)
                    return other;
            }
            return null;
        }

        /// <summary>
        /// True when one of the worksheet's names or chart series refers to the add-in's names of
        /// another sheet or workbook.
        /// </summary>
        internal static bool HasForeignReferences(Worksheet worksheet)
        {
            string sheetName = worksheet.Name;
            foreach (Name name in worksheet.Names)
            {
                if (HasForeignReference(Convert.ToString(name.RefersTo), sheetName))
                    return true;
            }

            return GetSeries(worksheet).Any(series => HasForeignReference(series.Formula, sheetName));
        }

        /// <summary>
        /// Gives a worksheet with the add-in's charts or reports an id when it has none yet, so a
        /// later copy of it can be told from the original.
        /// </summary>
        internal static void SetIdIfMissing(Worksheet worksheet)
        {
            if (GetId(worksheet) != null)
                return;

            foreach (CustomProperty property in worksheet.CustomProperties)
            {
                if (AddinPropertyName.IsMatch(property.Name))
                {
                    SetNewId(worksheet);
                    return;
                }
            }
        }

        private static List<Series> GetSeries(Worksheet worksheet)
        {
            List<Series> series = new List<Series>();
            foreach (ChartObject chartObject in (IEnumerable)worksheet.ChartObjects())
            {
                series.AddRange(((IEnumerable)chartObject.Chart.SeriesCollection()).Cast<Series>());
            }
            return series;
        }

        private static string GetId(Worksheet worksheet)
        {
            return WorksheetHelpers.GetWorksheetID(worksheet)?.Value;
        }

        private static void SetNewId(Worksheet worksheet)
        {
            worksheet.Names.Add(WorksheetHelpers.WorksheetIdName, "=\"" + Guid.NewGuid().ToString("N") + "\"", false);
        }

        private static bool HasForeignReference(string formula, string sheetName)
        {
            return formula != null && AddinReference.Matches(formula).Cast<Match>().Any(m => !IsSheet(m.Groups["sheet"].Value, sheetName));
        }

        private static string Repoint(string formula, string sheetName)
        {
            return AddinReference.Replace(formula, m => IsSheet(m.Groups["sheet"].Value, sheetName) ? m.Value : "'" + sheetName.Replace("'", "''") + "'!");
        }

        private static bool IsSheet(string qualifier, string sheetName)
        {
            if (qualifier.StartsWith("'"))
                qualifier = qualifier.Substring(1, qualifier.Length - 2).Replace("''", "'");
            return string.Equals(qualifier, sheetName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
