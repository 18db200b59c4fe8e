// Stands in for Microsoft.Office.Interop.Excel.Workbook (Excel object model) with an in-memory implementation:
// its sheets, names, the active sheet, saved state.
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for an Excel workbook.</summary>
    public interface Workbook
    {
        Application Application { get; }
        string Name { get; }
        string FullName { get; }
        string Path { get; }
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        dynamic ActiveSheet { get; }
        Chart ActiveChart { get; }
        Names Names { get; }
        bool Saved { get; set; }
        Permission Permission { get; }
        OfficeTheme Theme { get; }
        void Activate();
        void SaveCopyAs(object Filename);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    /// <summary>The in-memory workbook.</summary>
    public class WorkbookClass : Workbook
    {
        private readonly ApplicationClass application;
        internal readonly List<WorksheetClass> sheets = new List<WorksheetClass>();
        internal readonly List<NameClass> names = new List<NameClass>();
        private WorksheetClass activeSheet;

        public WorkbookClass(ApplicationClass application, string name, string fullName)
        {
            this.application = application;
            Name = name;
            FullName = fullName ?? name;
            Worksheets = new SheetsClass(this);
            Names = new NamesClass(this, null);
            Permission = new PermissionClass();
            Theme = new OfficeThemeClass();
            Saved = true;
        }

        public ApplicationClass App => application;
        public Application Application => application;
        public string Name { get; private set; }
        public string FullName { get; private set; }
        public string Path => System.IO.Path.GetDirectoryName(FullName) ?? string.Empty;
        public Sheets Worksheets { get; private set; }
        public Sheets Sheets => Worksheets;
        public dynamic ActiveSheet => activeSheet;
        public Chart ActiveChart => application.ActiveWorkbook == this ? application.ActiveChart : null;
        public Names Names { get; private set; }
        public bool Saved { get; set; }
        public Permission Permission { get; private set; }
        public OfficeTheme Theme { get; private set; }

        /// <summary>Appends a new empty sheet (the first one becomes active).</summary>
        public WorksheetClass AddSheet(string name, int position = -1)
        {
            var sheet = new WorksheetClass(this, name);
            if (position < 0 || position > sheets.Count)
            {
                sheets.Add(sheet);
            }
            else
            {
                sheets.Insert(position, sheet);
            }
            if (activeSheet == null)
            {
                activeSheet = sheet;
            }
            Saved = false;
            return sheet;
        }

        internal void SetActiveSheet(WorksheetClass sheet)
        {
            activeSheet = sheet;
        }

        /// <summary>
        /// Excel refuses to delete a workbook's last sheet, but this stub removes it and leaves no
        /// active sheet.
        /// </summary>
        internal void RemoveSheet(WorksheetClass sheet)
        {
            sheet.ChartObjectList.items.ForEach(c => c.IsDeleted = true);
            sheets.Remove(sheet);
            names.RemoveAll(n => n.Sheet == sheet);
            if (activeSheet == sheet)
            {
                activeSheet = sheets.Count > 0 ? sheets[0] : null;
            }
            Saved = false;
        }

        /// <summary>The value of a reference as a formula would see it from the given sheet: cells ('Sheet'!$A$1:$B$2),
        /// a name (workbook-level or sheet-level), or a constant ({1,2;3,4}, 5, "text"). Formulas are not evaluated: null for anything else.</summary>
        public object EvaluateReference(string formula, WorksheetClass context)
        {
            string text = formula.Trim();
            if (text.StartsWith("=")) text = text.Substring(1).Trim();
            if (ExcelReference.TryParseArrayConstant(text, out object[,] array))
            {
                return array;
            }
            ExcelReference.SplitSheet(text, out string sheetName, out string cells);
            WorksheetClass sheet = context ?? activeSheet;
            if (sheetName != null)
            {
                sheet = sheets.Find(x => string.Equals(x.Name, sheetName, System.StringComparison.OrdinalIgnoreCase));
                if (sheet == null) return null;
            }
            if (sheet != null && ExcelReference.TryParseBlocks(cells, out List<CellBlock> blocks))
            {
                return new RangeClass(sheet, blocks).Value2;
            }
            NameClass name = names.Find(n => n.Sheet == sheet && sheet != null && string.Equals(n.ShortName, cells, System.StringComparison.OrdinalIgnoreCase));
            if (name == null && sheetName == null)
            {
                name = names.Find(n => n.Sheet == null && string.Equals(n.ShortName, cells, System.StringComparison.OrdinalIgnoreCase));
            }
            if (name != null)
            {
                return name.Evaluate();
            }
            if (sheetName == null)
            {
                object constant = ExcelReference.ParseConstant(text);
                if (!(constant is string) || text.StartsWith("\"")) return constant;
            }
            return null;
        }

        public void Activate()
        {
            application.ActiveWorkbook = this;
            // This stub always selects A1 of the active sheet. Excel restores the selection the
            // workbook's window last had.
            application.Selection = activeSheet?.Cells[1, 1];
        }

        /// <summary>The stand-in cannot write a workbook file: the copy is not saved.</summary>
        public void SaveCopyAs(object Filename)
        {
        }

        /// <summary>
        /// SaveChanges and Filename are ignored in this stub, so nothing is ever saved. Excel saves
        /// the workbook when SaveChanges is true.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            sheets.ForEach(s => s.ChartObjectList.items.ForEach(c => c.IsDeleted = true));
            ((WorkbooksClass)application.Workbooks).Remove(this);
        }
    }
}
