// Part of the Excel stand-in (Microsoft.Office.Interop.Excel): the COM indexed property Application.International[XlApplicationInternational],
// written as a property whose type has an indexer; the settings come from the current culture.
using System;
using System.Globalization;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Excel's international settings by index.</summary>
    public class IndexedInternational
    {
        public dynamic this[object Index]
        {
            get
            {
                var culture = CultureInfo.CurrentCulture;
                switch ((XlApplicationInternational)Convert.ToInt32(Index))
                {
                    case XlApplicationInternational.xlDecimalSeparator:
                        return culture.NumberFormat.NumberDecimalSeparator;
                    case XlApplicationInternational.xlThousandsSeparator:
                        return culture.NumberFormat.NumberGroupSeparator;
                    case XlApplicationInternational.xlListSeparator:
                        return culture.TextInfo.ListSeparator;
                    case XlApplicationInternational.xlColumnSeparator:
                        return culture.NumberFormat.NumberDecimalSeparator == "," ? "\\" : ",";
                    case XlApplicationInternational.xlRowSeparator:
                        return ";";
                    default:
                        return null;
                }
            }
        }
    }
}
