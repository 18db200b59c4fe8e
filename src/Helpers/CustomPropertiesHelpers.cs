using System.Collections.Generic;
using System.Globalization;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.Helpers
{
    /// <summary>
    /// The add-in's settings kept as custom properties of the active worksheet: one text per chart
    /// ("VI3"), per chart's data ("VI3_Data"), per difference highlight ("VI3_Difference1") and per
    /// report ("RE1"), and the counter that gives new charts their ids.
    /// </summary>
    public static class CustomPropertiesHelpers
    {
        private const string VisualizationsCountProperty = "VisualizationsCount";

        /// <summary>
        /// The id the next new chart gets; 0 on a worksheet without charts.
        /// </summary>
        public static int GetVizualizationsCount()
        {
            return GetVizualizationsCount(WorksheetHelpers.GetActiveWorksheet());
        }

        public static void IncreaseVisualizationsCount()
        {
            IncreaseVisualizationsCount(WorksheetHelpers.GetActiveWorksheet());
        }

        /// <summary>
        /// The text of a custom property of the active worksheet, or null when it has none.
        /// </summary>
        public static string GetCustomPropertyValue(string name)
        {
            return GetCustomPropertyValue(WorksheetHelpers.GetActiveWorksheet(), name);
        }

        /// <summary>
        /// Sets a custom property of the active worksheet, replacing the one of the same name.
        /// </summary>
        public static void AddCustomProperty(string name, string value)
        {
            AddCustomProperty(WorksheetHelpers.GetActiveWorksheet(), name, value);
        }

        /// <summary>
        /// Deletes a custom property of the active worksheet; a missing one is ignored.
        /// </summary>
        public static void DeleteCustomProperty(string name)
        {
            DeleteCustomProperty(WorksheetHelpers.GetActiveWorksheet(), name);
        }

        /// <summary>
        /// The stored settings ("Key:Value ...") of difference highlight <paramref name="number"/> of
        /// a chart, or null when the chart has none stored.
        /// </summary>
        public static Dictionary<string, string> ParseDifferenceHighlightProperties(int chartId, int number)
        {
            return ChartHelpers.ParseProperties(GetCustomPropertyValue("VI" + chartId + "_Difference" + number));
        }

        internal static int GetVizualizationsCount(Worksheet worksheet)
        {
            int count;
            int.TryParse(GetCustomPropertyValue(worksheet, VisualizationsCountProperty), NumberStyles.Integer, CultureInfo.InvariantCulture, out count);
            return count;
        }

        internal static void IncreaseVisualizationsCount(Worksheet worksheet)
        {
            var count = GetVizualizationsCount(worksheet) + 1;
            AddCustomProperty(worksheet, VisualizationsCountProperty, count.ToString(CultureInfo.InvariantCulture));
        }

        internal static string GetCustomPropertyValue(Worksheet worksheet, string name)
        {
            var property = GetCustomProperty(worksheet, name);
            object value = property?.Value;
            return value?.ToString();
        }

        internal static void AddCustomProperty(Worksheet worksheet, string name, string value)
        {
            DeleteCustomProperty(worksheet, name);
            worksheet.CustomProperties.Add(name, value);
        }

        internal static void DeleteCustomProperty(Worksheet worksheet, string name)
        {
            GetCustomProperty(worksheet, name)?.Delete();
        }

        private static CustomProperty GetCustomProperty(Worksheet worksheet, string name)
        {
            if (worksheet == null)
            {
                return null;
            }
            foreach (CustomProperty property in worksheet.CustomProperties)
            {
                if (property.Name == name)
                {
                    return property;
                }
            }
            return null;
        }
    }
}
