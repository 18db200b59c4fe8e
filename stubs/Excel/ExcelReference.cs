// Part of the Excel stand-in (Microsoft.Office.Interop.Excel): reads and writes A1-style references
// ("A1", "$A$1:$B$2", "'Sheet 1'!$A$1", "A1,C3") for the in-memory ranges and names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A1 reference parsing and formatting for the in-memory Excel stand-in.</summary>
    public static class ExcelReference
    {
        public const int MaxRows = 1048576;
        public const int MaxColumns = 16384;

        public static string ColumnName(int column)
        {
            var sb = new StringBuilder();
            while (column > 0)
            {
                int m = (column - 1) % 26;
                sb.Insert(0, (char)('A' + m));
                column = (column - 1) / 26;
            }
            return sb.ToString();
        }

        public static string Address(CellBlock b, bool absolute = true)
        {
            string d = absolute ? "$" : string.Empty;
            if (b.Column1 == 1 && b.Column2 == MaxColumns)
            {
                return d + b.Row1.ToString(CultureInfo.InvariantCulture) + ":" + d + b.Row2.ToString(CultureInfo.InvariantCulture);
            }
            if (b.Row1 == 1 && b.Row2 == MaxRows)
            {
                return d + ColumnName(b.Column1) + ":" + d + ColumnName(b.Column2);
            }
            string first = d + ColumnName(b.Column1) + d + b.Row1.ToString(CultureInfo.InvariantCulture);
            if (b.Rows == 1 && b.Columns == 1)
            {
                return first;
            }
            return first + ":" + d + ColumnName(b.Column2) + d + b.Row2.ToString(CultureInfo.InvariantCulture);
        }

        public static string QuoteSheetName(string sheetName)
        {
            return "'" + sheetName.Replace("'", "''") + "'";
        }

        /// <summary>"Sheet1!" or, where Excel quotes the name (spaces, signs, a leading digit), "'My Sheet'!".</summary>
        public static string SheetPrefix(string sheetName)
        {
            // A name that reads as a cell reference, such as "A1", stays unquoted here, though
            // Excel quotes it.
            bool plain = sheetName.Length > 0 && !char.IsDigit(sheetName[0]);
            foreach (char ch in sheetName)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '.') plain = false;
            }
            return (plain ? sheetName : QuoteSheetName(sheetName)) + "!";
        }

        /// <summary>A formula's references to one sheet ("Sheet1!", "'Sheet1'!") turned into references to another.</summary>
        public static string RenameSheet(string formula, string oldSheetName, string newSheetName)
        {
            return formula.Replace(QuoteSheetName(oldSheetName) + "!", SheetPrefix(newSheetName)).Replace(SheetPrefix(oldSheetName), SheetPrefix(newSheetName));
        }

        /// <summary>Splits "Sheet!A1:B2" into the sheet name (null when absent) and the cell part.</summary>
        public static void SplitSheet(string reference, out string sheetName, out string cells)
        {
            reference = reference.Trim();
            if (reference.StartsWith("="))
            {
                reference = reference.Substring(1).Trim();
            }
            sheetName = null;
            cells = reference;
            int bang = reference.LastIndexOf('!');
            if (bang < 0)
            {
                return;
            }
            string sheet = reference.Substring(0, bang);
            cells = reference.Substring(bang + 1);
            if (sheet.StartsWith("'") && sheet.EndsWith("'") && sheet.Length >= 2)
            {
                sheet = sheet.Substring(1, sheet.Length - 2).Replace("''", "'");
            }
            int bracket = sheet.LastIndexOf(']');
            if (bracket >= 0)
            {
                sheet = sheet.Substring(bracket + 1);
            }
            sheetName = sheet;
        }

        /// <summary>Parses "A1", "$A$1:$B$2", "A:B", "1:2" and comma-separated lists of these; false when the text is no cell reference.</summary>
        public static bool TryParseBlocks(string cells, out List<CellBlock> blocks)
        {
            blocks = new List<CellBlock>();
            foreach (string part in cells.Split(','))
            {
                string[] ends = part.Trim().Split(':');
                if (ends.Length == 1)
                {
                    if (!TryParseCell(ends[0], out int r, out int c) || r == 0 || c == 0)
                    {
                        return false;
                    }
                    blocks.Add(new CellBlock(r, c, r, c));
                }
                else if (ends.Length == 2)
                {
                    if (!TryParseCell(ends[0], out int r1, out int c1) || !TryParseCell(ends[1], out int r2, out int c2))
                    {
                        return false;
                    }
                    if ((r1 == 0) != (r2 == 0) || (c1 == 0) != (c2 == 0) || (r1 == 0 && c1 == 0))
                    {
                        return false;
                    }
                    if (r1 == 0)
                    {
                        r1 = 1;
                        r2 = MaxRows;
                    }
                    if (c1 == 0)
                    {
                        c1 = 1;
                        c2 = MaxColumns;
                    }
                    blocks.Add(new CellBlock(r1, c1, r2, c2));
                }
                else
                {
                    return false;
                }
            }
            return blocks.Count > 0;
        }

        /// <summary>Parses "$B$3", "B", "3"; a missing part is 0.</summary>
        private static bool TryParseCell(string text, out int row, out int column)
        {
            row = 0;
            column = 0;
            int i = 0;
            text = text.Trim().ToUpperInvariant();
            if (text.Length == 0)
            {
                return false;
            }
            if (i < text.Length && text[i] == '$') i++;
            int start = i;
            while (i < text.Length && text[i] >= 'A' && text[i] <= 'Z')
            {
                column = column * 26 + (text[i] - 'A' + 1);
                i++;
            }
            if (i - start > 3 || column > MaxColumns)
            {
                return false;
            }
            if (i < text.Length && text[i] == '$') i++;
            start = i;
            while (i < text.Length && char.IsDigit(text[i]))
            {
                row = row * 10 + (text[i] - '0');
                i++;
                if (row > MaxRows) return false;
            }
            return i == text.Length && (row > 0 || column > 0);
        }

        /// <summary>Reads an array constant "{1,2;3,4}" (rows split by ';') into a 1-based object[,].</summary>
        public static bool TryParseArrayConstant(string text, out object[,] values)
        {
            values = null;
            text = text.Trim();
            if (text.StartsWith("="))
            {
                text = text.Substring(1).Trim();
            }
            if (!text.StartsWith("{") || !text.EndsWith("}"))
            {
                return false;
            }
            string body = text.Substring(1, text.Length - 2);
            var rows = new List<List<object>>();
            foreach (string row in SplitOutsideQuotes(body, ';'))
            {
                var items = new List<object>();
                foreach (string item in SplitOutsideQuotes(row, ','))
                {
                    items.Add(ParseConstant(item));
                }
                rows.Add(items);
            }
            // The first row sets the width: shorter rows leave nulls and longer ones are cut,
            // whereas Excel rejects array constants whose rows differ in length.
            int columns = rows[0].Count;
            values = NewArray(rows.Count, columns);
            for (int r = 0; r < rows.Count; r++)
            {
                for (int c = 0; c < columns && c < rows[r].Count; c++)
                {
                    values[r + 1, c + 1] = rows[r][c];
                }
            }
            return true;
        }

        /// <summary>A constant as Excel stores it: number as double, "text" as string, TRUE/FALSE as bool.</summary>
        public static object ParseConstant(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\""))
            {
                return text.Substring(1, text.Length - 2).Replace("\"\"", "\"");
            }
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
            {
                return d;
            }
            if (string.Equals(text, "TRUE", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(text, "FALSE", StringComparison.OrdinalIgnoreCase)) return false;
            return text;
        }

        /// <summary>A 1-based two-dimensional array, as Excel hands out the values of a block.</summary>
        public static object[,] NewArray(int rows, int columns)
        {
            return (object[,])Array.CreateInstance(typeof(object), new[] { rows, columns }, new[] { 1, 1 });
        }

        private static IEnumerable<string> SplitOutsideQuotes(string text, char separator)
        {
            var sb = new StringBuilder();
            bool quoted = false;
            foreach (char ch in text)
            {
                if (ch == '"') quoted = !quoted;
                if (ch == separator && !quoted)
                {
                    yield return sb.ToString();
                    sb.Clear();
                }
                else
                {
                    sb.Append(ch);
                }
            }
            yield return sb.ToString();
        }
    }
}
