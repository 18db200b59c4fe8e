// Stands in for Microsoft.Office.Interop.Excel.Worksheet (Excel object model) with an in-memory implementation:
// cells with values (formulas are kept as text, not evaluated), sheet-level names, custom properties, chart objects, shapes.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for an Excel worksheet.</summary>
    public interface Worksheet : _Worksheet
    {
    }

    /// <summary>The in-memory worksheet.</summary>
    public class WorksheetClass : Worksheet
    {
        internal readonly Dictionary<long, object> values = new Dictionary<long, object>();
        internal readonly Dictionary<long, string> formulas = new Dictionary<long, string>();
        internal readonly Dictionary<long, string> numberFormats = new Dictionary<long, string>();
        private string name;

        public WorksheetClass(WorkbookClass workbook, string name)
        {
            Workbook = workbook;
            this.name = name;
            Range = new IndexedRange((cell1, cell2) => GetRange(cell1, cell2));
            Names = new NamesClass(workbook, this);
            CustomProperties = new CustomPropertiesClass();
            Shapes = new ShapesClass(this);
            ChartObjectList = new ChartObjectsClass(this);
        }

        public WorkbookClass Workbook { get; private set; }
        public ChartObjectsClass ChartObjectList { get; private set; }

        public Application Application => Workbook.App;
        public dynamic Parent => Workbook;

        public string Name
        {
            get { return name; }
            set
            {
                // This stub checks only for a duplicate name. Excel also rejects an empty name, a
                // name longer than 31 characters, and the characters : \ / ? * [ ].
                if (Workbook.sheets.Exists(s => s != this && string.Equals(s.name, value, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new COMException("That name is already taken.");
                }
                name = value;
            }
        }

        public int Index => Workbook.sheets.IndexOf(this) + 1;
        public IndexedRange Range { get; private set; }
        public Range Cells => new RangeClass(this, new List<CellBlock> { new CellBlock(1, 1, ExcelReference.MaxRows, ExcelReference.MaxColumns) });
        public Names Names { get; private set; }
        public CustomProperties CustomProperties { get; private set; }
        public Shapes Shapes { get; private set; }
        public bool DisplayPageBreaks { get; set; }
        /// <summary>
        /// Excel's ProtectContents is read-only and changes only through Protect and Unprotect,
        /// while this stub lets it be set directly.
        /// </summary>
        public bool ProtectContents { get; set; }

        public void Activate()
        {
            Workbook.SetActiveSheet(this);
            Workbook.App.ActiveWorkbook = Workbook;
            // This stub always selects A1. Excel restores the selection the sheet had when it was
            // last active.
            Workbook.App.Selection = Cells[1, 1];
        }

        /// <summary>Copies the sheet (cells, formulas, sheet-level names, custom properties) next to Before/After, or into a new workbook when both are missing.</summary>
        public void Copy(object Before = null, object After = null)
        {
            WorkbookClass target;
            int position;
            if (After is WorksheetClass after)
            {
                target = after.Workbook;
                position = target.sheets.IndexOf(after) + 1;
            }
            else if (Before is WorksheetClass before)
            {
                target = before.Workbook;
                position = target.sheets.IndexOf(before);
            }
            else
            {
                target = (WorkbookClass)Workbook.App.Workbooks.Add();
                target.RemoveSheet(target.sheets[0]);
                position = 0;
            }
            string copyName = name;
            int n = 2;
            while (target.sheets.Exists(s => string.Equals(s.name, copyName, StringComparison.OrdinalIgnoreCase)))
            {
                copyName = name + " (" + n++ + ")";
            }
            var copy = target.AddSheet(copyName, position);
            // Number formats are not copied in this stub, unlike Excel, which copies cell
            // formatting along with the sheet.
            foreach (var pair in values) copy.values[pair.Key] = pair.Value;
            foreach (var pair in formulas) copy.formulas[pair.Key] = pair.Value;
            foreach (var property in ((CustomPropertiesClass)CustomProperties).items)
            {
                copy.CustomProperties.Add(property.Name, property.Value);
            }
            foreach (var sheetName in Workbook.names.FindAll(x => x.Sheet == this))
            {
                string refersTo = sheetName.RefersTo;
                refersTo = ExcelReference.RenameSheet(refersTo, name, copyName);
                copy.Names.Add(sheetName.ShortName, refersTo, sheetName.Visible);
            }
            foreach (var chartObject in ChartObjectList.items)
            {
                chartObject.CopyTo(copy, name, copyName);
            }
            copy.Activate();
        }

        public void Delete()
        {
            Workbook.RemoveSheet(this);
        }

        /// <summary>Adds a picture shape, as pasting the clipboard would.</summary>
        public void Paste(object Destination = null, object Link = null)
        {
            ((ShapesClass)Shapes).AddPicture();
        }

        public dynamic ChartObjects(object Index = null)
        {
            if (Index == null || Index == Type.Missing)
            {
                return ChartObjectList;
            }
            return ChartObjectList.Item(Index);
        }

        /// <summary>As Excel: a reference or a name that refers to cells gives the Range; a name holding a constant gives its value
        /// ({1,2;3,4} as a 1-based object[,]). Formulas are not evaluated: anything else gives Excel's #NAME? error value.</summary>
        public dynamic Evaluate(object Name)
        {
            string text = Convert.ToString(Name).Trim();
            if (text.StartsWith("=")) text = text.Substring(1).Trim();
            ExcelReference.SplitSheet(text, out string sheetName, out string cells);
            var sheet = sheetName == null ? this : Workbook.sheets.Find(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase));
            if (sheet != null && ExcelReference.TryParseBlocks(cells, out List<CellBlock> blocks))
            {
                return new RangeClass(sheet, blocks);
            }
            var name = sheet == null ? null : ((NamesClass)sheet.Names).Find(cells) ?? (sheetName == null ? ((NamesClass)Workbook.Names).Find(cells) : null);
            if (name != null)
            {
                return (object)name.TryGetRange() ?? name.Evaluate();
            }
            object value = Workbook.EvaluateReference(text, this);
            return value ?? ErrorName;
        }

        /// <summary>The error value Excel gives for a name it does not know (#NAME?).</summary>
        public const int ErrorName = -2146826259;

        internal static long Key(int row, int column)
        {
            return ((long)row << 16) | (uint)column;
        }

        internal object GetValue(int row, int column)
        {
            values.TryGetValue(Key(row, column), out object value);
            return value;
        }

        internal string GetFormula(int row, int column)
        {
            if (formulas.TryGetValue(Key(row, column), out string formula)) return formula;
            object value = GetValue(row, column);
            return value == null ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Stores a value; a text starting with "=" is stored as an (unevaluated) formula.</summary>
        internal void SetValue(int row, int column, object value, bool asFormula)
        {
            long key = Key(row, column);
            formulas.Remove(key);
            if (asFormula && value is string text && text.StartsWith("="))
            {
                formulas[key] = text;
                values.Remove(key);
                return;
            }
            if (value == null || (value is string s && s.Length == 0))
            {
                values.Remove(key);
            }
            else
            {
                values[key] = value;
            }
            Workbook.Saved = false;
        }

        /// <summary>Range["A1"], Range["A1:B2"], Range["Name"], Range[cell1, cell2].</summary>
        internal Range GetRange(object cell1, object cell2)
        {
            if (cell1 is RangeClass r1 && cell2 is RangeClass r2)
            {
                return new RangeClass(this, new List<CellBlock> { new CellBlock(
                    Math.Min(r1.Blocks[0].Row1, r2.Blocks[0].Row1), Math.Min(r1.Blocks[0].Column1, r2.Blocks[0].Column1),
                    Math.Max(r1.Blocks[0].Row2, r2.Blocks[0].Row2), Math.Max(r1.Blocks[0].Column2, r2.Blocks[0].Column2)) });
            }
            if (cell2 != null && cell2 != Type.Missing)
            {
                return GetRange(GetRange(cell1, null), GetRange(cell2, null));
            }
            if (cell1 is RangeClass r) return r;
            string text = Convert.ToString(cell1);
            ExcelReference.SplitSheet(text, out string sheetName, out string cells);
            var sheet = sheetName == null ? this : Workbook.sheets.Find(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase));
            if (sheet != null && ExcelReference.TryParseBlocks(cells, out List<CellBlock> blocks))
            {
                return new RangeClass(sheet, blocks);
            }
            var nm = ((NamesClass)Names).Find(text) ?? ((NamesClass)Workbook.Names).Find(text);
            if (nm != null)
            {
                return nm.RefersToRange;
            }
            throw new COMException("Exception from HRESULT: 0x800A03EC");
        }
    }
}
