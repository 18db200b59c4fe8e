using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.ExcelHandlers.WorksheetCopy
{
    /// <summary>
    /// Gives a template sheet, before it is copied into another workbook, a name that neither
    /// workbook uses, so its references cannot be taken for a sheet of the destination; the copy
    /// gets the template sheet's name back afterwards ("Name (2)" when the destination has it).
    /// </summary>
    public class WorksheetRenamer
    {
        private readonly Worksheet templateSheet;
        private readonly Workbook templateWb;
        private readonly Workbook destinationWb;
        private string originalName;

        public WorksheetRenamer(Worksheet templateSheet, Workbook templateWb, Workbook destinationWb)
        {
            this.templateSheet = templateSheet;
            this.templateWb = templateWb;
            this.destinationWb = destinationWb;
        }

        public void Rename()
        {
            originalName = templateSheet.Name;

            HashSet<string> usedNames = GetSheetNames(templateWb);
            usedNames.UnionWith(GetSheetNames(destinationWb));
            int i = 1;
            while (usedNames.Contains("RalteTra" + i))
                i++;
            templateSheet.Name = "RalteTra" + i;
        }

        public void RestoreName(Worksheet copy)
        {
            HashSet<string> usedNames = GetSheetNames(destinationWb);
            usedNames.Remove(copy.Name);
            string name = originalName;
            int i = 2;
            while (usedNames.Contains(name))
                name = originalName + " (" + i++ + ")";
            copy.Name = name;
        }

        private static HashSet<string> GetSheetNames(Workbook workbook)
        {
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (dynamic sheet in workbook.Sheets)
            {
                names.Add((string)sheet.Name);
            }
            return names;
        }
    }
}
