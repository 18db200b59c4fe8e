using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using Style = RalteTra.Standards.Style;
using Scenario = RalteTra.VisualizationLogic.Scenario;

namespace RalteTra.DataParsing.ColumnTypes
{
    /// <summary>
    /// One value column of the chart data: its cells, its header cell (null when the data has no
    /// header row) and the scenario (previous year, actual, forecast, target) the header names.
    /// </summary>
    public class SeriesColumn
    {
        /// <summary>
        /// The suffix of the chart's worksheet name for this column, e.g. "Series3".
        /// </summary>
        public string header;
        public Range columnRange;
        public Range headerRange;
        public Scenario scenario;

        /// <summary>
        /// True when the header text matched one of the style's scenario aliases.
        /// </summary>
        internal bool scenarioFromHeader;

        public SeriesColumn(Range headerRange, Range columnRange, Style style)
        {
            this.headerRange = headerRange;
            this.columnRange = columnRange;
            scenario = Scenario.Actual;
            string text = headerRange?.Value2?.ToString();
            var found = FindScenario(text, style);
            if (found != null)
            {
                scenario = found.Value;
                scenarioFromHeader = true;
            }
        }

        /// <summary>
        /// The scenario whose aliases hold the text (trimmed, case ignored), or null.
        /// </summary>
        internal static Scenario? FindScenario(string text, Style style)
        {
            if (string.IsNullOrWhiteSpace(text) || style == null)
            {
                return null;
            }
            text = text.Trim();
            if (Matches(style.previousYear, text))
            {
                return Scenario.PreviousYear;
            }
            if (Matches(style.actual, text))
            {
                return Scenario.Actual;
            }
            if (Matches(style.forecast, text))
            {
                return Scenario.Forecast;
            }
            if (Matches(style.target, text))
            {
                return Scenario.Target;
            }
            return null;
        }

        private static bool Matches(Standards.Scenario styleScenario, string text)
        {
            return styleScenario?.aliases != null &&
                   styleScenario.aliases.Any(a => string.Equals(a?.Trim(), text, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Names the column's cells <paramref name="name"/> and its header cell name + "Header" on
        /// the active sheet, and keeps the suffix after the chart prefix as <see cref="header"/>.
        /// </summary>
        public void AddNames(string name)
        {
            header = name.Substring(name.IndexOf('_') + 1);
            WorksheetHelpers.AddRangeNameToActiveWorksheet(name, columnRange);
            if (headerRange != null)
            {
                WorksheetHelpers.AddRangeNameToActiveWorksheet(name + "Header", headerRange);
            }
        }

        public void ReleaseObjects()
        {
            Helpers.Helpers.ReleaseComObject(columnRange);
            Helpers.Helpers.ReleaseComObject(headerRange);
        }
    }
}
