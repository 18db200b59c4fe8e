/*
 * Decides whether a chart is a copy by looking for a custom property keyed by its id and for
 * series formulas that point at the active worksheet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RalteTra.Helpers;
using RalteTra.Logging;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.ExcelHandlers
{
    internal class ChartCopier
    {
        private readonly Chart chart;

        public ChartCopier(Chart chart)
        {
            
            this.chart = chart;
        }

        /// <summary>
        /// A chart counts as copied when it has no "VI{id}" custom property and none of its SERIES
        /// formulas refers to the active sheet ("Sheet1!" or "'Sheet 1'!").
        /// </summary>
        public bool WasChartCopied()
        {
            Worksheet activeWorksheet = WorksheetHelpers.GetActiveWorksheet();

            // Without an active worksheet there is nothing to compare against, so the chart is
            // treated as not copied.
            if(activeWorksheet == null)
                return false;

            int chartId = ChartHelpers.GetChartId(chart);
            if (CustomPropertiesHelpers.GetCustomPropertyValue("VI" + chartId) != null)
            {
                return false;
            }
            
            object seriesCollection = chart.SeriesCollection();
            string quoteSurroundedActiveWorksheetName = "'" + activeWorksheet.Name + "'!";

            foreach (dynamic item in (IEnumerable) seriesCollection)
            {
                Series series = item as Series;
            
                // Only SERIES formulas are inspected; a series whose formula starts differently is
                // skipped.
                if (series.Formula.StartsWith("=SERIES("))
                {
                    // Both unquoted and quoted sheet references are checked: with an active sheet
                    // named Data, "=SERIES(Data!$B$1,...)" matches, so the chart is not a copy.
                    if (series.Formula.Contains(activeWorksheet.Name + "!") || series.Formula.Contains(quoteSurroundedActiveWorksheetName))
                    {
                        return false;
                    }
                }
            }

            LogHelper.Write(DebugLogger.LogOutput.Events, "Chart copied");
            return true;
        }

        public void UpdateChart()
        {

        }
    }
}
