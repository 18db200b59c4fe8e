// Stands in for Microsoft.Office.Interop.Excel.Names (Excel object model) with an in-memory implementation:
// a workbook's names (all of them) or a sheet's names (its sheet-level ones).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a collection of defined names.</summary>
    public interface Names : IEnumerable
    {
        int Count { get; }
        Name Item(object Index = null, object IndexLocal = null, object RefersTo = null);
        Name Add(object Name = null, object RefersTo = null, object Visible = null, object MacroType = null, object ShortcutKey = null, object Category = null, object NameLocal = null, object RefersToLocal = null, object CategoryLocal = null, object RefersToR1C1 = null, object RefersToR1C1Local = null);
    }

    /// <summary>The in-memory names of a workbook (sheet null) or of a sheet.</summary>
    public class NamesClass : Names
    {
        private readonly WorkbookClass workbook;
        private readonly WorksheetClass sheet;

        public NamesClass(WorkbookClass workbook, WorksheetClass sheet)
        {
            this.workbook = workbook;
            this.sheet = sheet;
        }

        private List<NameClass> Items => sheet == null ? new List<NameClass>(workbook.names) : workbook.names.FindAll(n => n.Sheet == sheet);

        public int Count => Items.Count;

        /// <summary>By 1-based index or by name; throws when there is no such name.</summary>
        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            object key = Given(Index) ?? Given(IndexLocal);
            if (key is string text)
            {
                var found = Find(text);
                if (found == null) throw new COMException("Exception from HRESULT: 0x800A03EC");
                return found;
            }
            var items = Items;
            int i = Convert.ToInt32(key);
            if (i < 1 || i > items.Count) throw new COMException("Exception from HRESULT: 0x800A03EC");
            return items[i - 1];
        }

        /// <summary>Adds a name (or changes what an existing one of the same scope refers to). "Sheet1!x" on a workbook's names makes a sheet-level name.</summary>
        public Name Add(object Name = null, object RefersTo = null, object Visible = null, object MacroType = null, object ShortcutKey = null, object Category = null, object NameLocal = null, object RefersToLocal = null, object CategoryLocal = null, object RefersToR1C1 = null, object RefersToR1C1Local = null)
        {
            string text = Convert.ToString(Given(Name) ?? Given(NameLocal));
            WorksheetClass scope = sheet;
            int bang = text.LastIndexOf('!');
            if (bang >= 0)
            {
                ExcelReference.SplitSheet(text, out string sheetName, out string shortName);
                scope = workbook.sheets.Find(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase));
                if (scope == null) throw new COMException("Exception from HRESULT: 0x800A03EC");
                text = shortName;
            }
            if (text.Length == 0 || char.IsDigit(text[0]) || text.IndexOfAny(new[] { ' ', '!', ',', ';', '(', ')' }) >= 0)
            {
                throw new COMException("The syntax of this name isn't correct.");
            }
            object refersTo = Given(RefersTo) ?? Given(RefersToLocal) ?? "=#REF!";
            bool visible = !(Visible is bool v && !v);
            var existing = workbook.names.Find(n => n.Sheet == scope && string.Equals(n.ShortName, text, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                existing.RefersTo = refersTo;
                existing.Visible = visible;
                return existing;
            }
            var name = new NameClass(workbook, scope, text, refersTo, visible);
            workbook.names.Add(name);
            workbook.Saved = false;
            return name;
        }

        /// <summary>Finds a name by its full name ("Sheet1!x") or short name: in this sheet's scope, else workbook-level, else the active sheet's.</summary>
        public NameClass Find(string text)
        {
            var items = Items;
            var found = items.Find(n => string.Equals(n.Name, text, StringComparison.OrdinalIgnoreCase));
            if (found != null) return found;
            if (sheet != null)
            {
                return items.Find(n => string.Equals(n.ShortName, text, StringComparison.OrdinalIgnoreCase));
            }
            found = items.Find(n => n.Sheet == null && string.Equals(n.ShortName, text, StringComparison.OrdinalIgnoreCase));
            if (found != null) return found;
            var active = workbook.ActiveSheet as WorksheetClass;
            return items.Find(n => n.Sheet == active && string.Equals(n.ShortName, text, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>An optional COM argument: null when left out (null or Type.Missing).</summary>
        private static object Given(object argument)
        {
            return argument == Type.Missing ? null : argument;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
