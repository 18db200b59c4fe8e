// Stands in for Microsoft.Office.Interop.Excel.Sheets (Excel object model): a workbook's sheets; items are dynamic as with embedded interop types.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a workbook's sheet collection.</summary>
    public interface Sheets : IEnumerable
    {
        int Count { get; }
        dynamic this[object Index] { get; }
        dynamic Add(object Before = null, object After = null, object Count = null, object Type = null);
    }

    /// <summary>The in-memory sheet collection.</summary>
    public class SheetsClass : Sheets
    {
        private readonly WorkbookClass workbook;

        public SheetsClass(WorkbookClass workbook)
        {
            this.workbook = workbook;
        }

        public int Count => workbook.sheets.Count;

        public dynamic this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    var found = workbook.sheets.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (found == null) throw new COMException("No sheet named " + name + ".");
                    return found;
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > workbook.sheets.Count) throw new COMException("Sheet index out of range.");
                return workbook.sheets[i - 1];
            }
        }

        /// <summary>Adds a new sheet before or after the given one (at the end otherwise) and activates it.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int position = -1;
            if (Before is WorksheetClass before) position = workbook.sheets.IndexOf(before);
            if (After is WorksheetClass after) position = workbook.sheets.IndexOf(after) + 1;
            int n = workbook.sheets.Count + 1;
            while (workbook.sheets.Exists(s => s.Name == "Sheet" + n)) n++;
            var sheet = workbook.AddSheet("Sheet" + n, position);
            sheet.Activate();
            return sheet;
        }

        public IEnumerator GetEnumerator()
        {
            return workbook.sheets.ToArray().GetEnumerator();
        }
    }
}
