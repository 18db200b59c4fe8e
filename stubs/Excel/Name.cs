// Stands in for Microsoft.Office.Interop.Excel.Name (Excel object model) with an in-memory implementation:
// a defined name that keeps its RefersTo text; it gives values when it refers to cells or to a constant ({1,2;3,4}, 5, "text").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a defined name.</summary>
    public interface Name
    {
        dynamic Parent { get; }
        string Name { get; set; }
        bool Visible { get; set; }
        dynamic RefersTo { get; set; }
        dynamic RefersToLocal { get; set; }
        Range RefersToRange { get; }
        dynamic Value { get; set; }
        void Delete();
    }

    /// <summary>The in-memory defined name, workbook-level (Sheet null) or sheet-level.</summary>
    public class NameClass : Name
    {
        private string refersTo;

        public NameClass(WorkbookClass workbook, WorksheetClass sheet, string shortName, object refersTo, bool visible)
        {
            Workbook = workbook;
            Sheet = sheet;
            ShortName = shortName;
            RefersTo = refersTo;
            Visible = visible;
        }

        public WorkbookClass Workbook { get; private set; }
        public WorksheetClass Sheet { get; private set; }
        public string ShortName { get; private set; }

        public dynamic Parent => Sheet != null ? (object)Sheet : Workbook;

        /// <summary>As in Excel: "Name" for a workbook-level name, "Sheet1!Name" ('My Sheet'!Name) for a sheet-level one.</summary>
        public string Name
        {
            get { return Sheet == null ? ShortName : ExcelReference.SheetPrefix(Sheet.Name) + ShortName; }
            set
            {
                int bang = value.LastIndexOf('!');
                ShortName = bang >= 0 ? value.Substring(bang + 1) : value;
            }
        }

        public bool Visible { get; set; }

        /// <summary>The formula text, always starting with "=". A Range is stored as its reference; other text as a constant.</summary>
        public dynamic RefersTo
        {
            get { return refersTo; }
            set { refersTo = ToFormula(value); }
        }

        public dynamic RefersToLocal
        {
            get { return RefersTo; }
            set { RefersTo = value; }
        }

        public dynamic Value
        {
            get { return RefersTo; }
            set { RefersTo = value; }
        }

        /// <summary>The cells the name refers to; throws (as Excel does) when it refers to no cells.</summary>
        public Range RefersToRange
        {
            get
            {
                var range = TryGetRange();
                if (range == null)
                {
                    throw new COMException("Exception from HRESULT: 0x800A03EC");
                }
                return range;
            }
        }

        public void Delete()
        {
            Workbook.names.Remove(this);
        }

        /// <summary>The name's value: the cells' values (one value or a 1-based object[,]), or the constant it holds.</summary>
        public object Evaluate()
        {
            var range = TryGetRange();
            if (range != null)
            {
                return range.Value2;
            }
            string body = refersTo.Substring(1).Trim();
            if (ExcelReference.TryParseArrayConstant(body, out object[,] array))
            {
                return array;
            }
            return ExcelReference.ParseConstant(body);
        }

        internal RangeClass TryGetRange()
        {
            ExcelReference.SplitSheet(refersTo, out string sheetName, out string cells);
            WorksheetClass sheet = Sheet ?? Workbook.ActiveSheet as WorksheetClass;
            if (sheetName != null)
            {
                sheet = Workbook.sheets.Find(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase));
            }
            if (sheet == null || !ExcelReference.TryParseBlocks(cells, out List<CellBlock> blocks))
            {
                return null;
            }
            return new RangeClass(sheet, blocks);
        }

        private static string ToFormula(object value)
        {
            if (value is RangeClass range)
            {
                return "=" + range.ExternalReference();
            }
            if (value is string text)
            {
                if (text.StartsWith("=")) return text;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) return "=" + text;
                return "=\"" + text.Replace("\"", "\"\"") + "\"";
            }
            if (value is bool b)
            {
                return b ? "=TRUE" : "=FALSE";
            }
            return "=" + Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
