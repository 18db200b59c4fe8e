using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.Helpers
{
    /// <summary>
    /// The number formats of the chart labels. A format is an Excel number format built from
    /// three choices of the format controls: the scale (none, thousands ",", millions ",,",
    /// billions ",,," or, for absolute values, percent "%"), the decimal places, and a symbol
    /// written as quoted text after the number, e.g. #,##0.0,," EUR".
    /// </summary>
    public static class FormatHelpers
    {
        /// <summary>
        /// The symbols in the order of the format controls' symbol lists; index 0 is no symbol.
        /// The relative list holds the first three.
        /// </summary>
        private static readonly string[] Symbols = { string.Empty, "%", "pp", "€", "$", "£", "EUR", "USD", "GBP", "CHF" };

        private const int PercentScale = 4;

        /// <summary>
        /// The current culture's number format with Excel's decimal and thousands separators.
        /// </summary>
        public static NumberFormatInfo GetNumberFormatInfo()
        {
            var excelApp = AddinModule.CurrentInstance.ExcelApp;
            var numberFormatInfo = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            numberFormatInfo.NumberDecimalSeparator = (string)excelApp.International[XlApplicationInternational.xlDecimalSeparator];
            numberFormatInfo.NumberGroupSeparator = (string)excelApp.International[XlApplicationInternational.xlThousandsSeparator];
            return numberFormatInfo;
        }

        /// <summary>
        /// The format chosen in a format control: its scale and symbol combos and its decimal places.
        /// </summary>
        public static string GetFormat(System.Windows.Forms.ComboBox scale, System.Windows.Controls.TextBlock decimalPlaces, System.Windows.Forms.ComboBox symbol, bool absolute)
        {
            return BuildFormat(scale.SelectedIndex, int.Parse(decimalPlaces.Text, CultureInfo.InvariantCulture), symbol.SelectedIndex, absolute);
        }

        internal static string BuildFormat(int scale, int decimalPlaces, int symbol, bool absolute)
        {
            var format = "#,##0";
            if (decimalPlaces > 0)
            {
                format += "." + new string('0', decimalPlaces);
            }
            if (absolute && scale == PercentScale)
            {
                format += "%";
            }
            else if (scale > 0)
            {
                format += new string(',', scale);
            }
            if (symbol > 0)
            {
                format += "\"" + (Symbols[symbol] == "%" ? string.Empty : " ") + Symbols[symbol] + "\"";
            }
            return format;
        }

        /// <summary>
        /// The scale of a format as the index of the scale combo: 0 none, 1 thousands, 2 millions,
        /// 3 billions, 4 percent (absolute formats only).
        /// </summary>
        public static int GetScaleFromFormat(this string format, bool absolute)
        {
            var number = RemoveSymbols(GetFirstSection(format));
            if (absolute && number.Contains("%"))
            {
                return PercentScale;
            }
            number = number.TrimEnd('%');
            var scale = number.Length - number.TrimEnd(',').Length;
            return Math.Min(scale, 3);
        }

        /// <summary>
        /// The number of decimal places of a format, e.g. 2 for "#,##0.00,".
        /// </summary>
        public static int GetDecimalPlacesFromFormat(this string format)
        {
            var number = RemoveSymbols(GetFirstSection(format));
            var point = number.IndexOf('.');
            return point < 0 ? 0 : number.Skip(point + 1).TakeWhile(c => c == '0' || c == '#').Count();
        }

        /// <summary>
        /// The symbol of a format as the index of the symbol combo; 0 when it has none.
        /// </summary>
        public static int GetSymbolFromFormat(this string format)
        {
            var match = Regex.Match(GetFirstSection(format), "\"([^\"]*)\"");
            var index = match.Success ? Array.IndexOf(Symbols, match.Groups[1].Value.Trim()) : 0;
            return Math.Max(index, 0);
        }

        /// <summary>
        /// The format without its quoted or escaped text, so that only the number part is left;
        /// e.g. #,##0.0" EUR" gives #,##0.0.
        /// </summary>
        public static string RemoveSymbols(string format)
        {
            return Regex.Replace(format ?? string.Empty, "\"[^\"]*\"|\\\\.", string.Empty).Trim();
        }

        /// <summary>
        /// The relative format as the quoted format argument of the DifferenceLabel worksheet
        /// function. The function writes the percent sign itself, so the symbols are left out.
        /// </summary>
        public static string GetDiffereceHighlightRelativeFormat(string relativeFormat)
        {
            return "\"" + RemoveSymbols(relativeFormat) + "\"";
        }

        private static string GetFirstSection(string format)
        {
            return (format ?? string.Empty).Split(';')[0];
        }
    }
}
