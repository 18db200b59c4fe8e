/*
 * Turns the current selection into charts, one for each block of cells. Each block goes through
 * the data organizer, then CreateChart, ParseData, Plot and SetPosition, and the chart is then
 * stored in the module's visualizations under its id. Calculation, screen updating and the
 * module's chart events are switched off around this loop and always switched back on in a
 * finally. CreateChart and LoadChart map each task to the same chart class, so a task added to one
 * switch must be added to the other.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.DataParsing.VisualizationData.ProgramDataHandlers;
using RalteTra.ExcelHandlers;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.Logging;
using RalteTra.VisualizationLogic;
using Chart = RalteTra.VisualizationLogic.Chart;
using Style = RalteTra.Standards.Style;

namespace RalteTra.Controller
{
    /// <summary>
    /// Inserts the charts the ribbon's pop-ups ask for, one per selected block of cells, and
    /// picks the chart class for a task, shape, orientation and options (for new and for
    /// reloaded charts alike).
    /// </summary>
    public static class Controller
    {
        /// <summary>
        /// Makes a chart from each block of the selection: parses its cells, creates the chart
        /// class, lets it name its data, plots it next to the block and registers it. A block
        /// that can't make the chart is skipped with a message to the user.
        /// </summary>
        public static void InsertVisualization(ChartTask task, ChartShape shape, ChartOrientation orientation, bool absolute, ChartOptions options)
        {
            // The cast gives null when the selection is not a cell range, for example a shape, and
            // then nothing is inserted.
            var selection = AddinModule.CurrentInstance.ExcelApp.Selection as Range;
            if (selection == null)
            {
                new Forms.MessageBox(Notifications.InvalidChartData).ShowDialog();
                return;
            }
            var style = AddinModule.CurrentInstance.DefaultStyle;
            var state = new ExcelState();
            // Failures are only flagged here, so a selection with several bad blocks gives a
            // single message after the loop instead of one per block.
            var invalidData = false;
            try
            {
                state.DisableCalulationsAndScreenUpdating();
                // Chart events stay off while charts are built, so building them does not run the
                // module's chart event handlers; the finally turns them back on even when a block
                // throws.
                AddinModule.CurrentInstance.triggerChartEvents = false;
                // Each area is one contiguous block, e.g. a selection of A1:C4 and E1:G4 gives two
                // charts.
                foreach (Range area in selection.Areas)
                {
                    var data = new VisualizationDataOrganizer(area, style).Organize(task);
                    if (data == null)
                    {
                        invalidData = true;
                        continue;
                    }
                    var chart = CreateChart(task, shape, orientation, absolute, options, data, style, area);
                    if (!chart.ParseData())
                    {
                        // A chart that fails to parse has whatever was stored under its id cleared
                        // before the next block, so it leaves nothing behind and is never
                        // registered.
                        ChartHelpers.ClearChartData(chart.id);
                        invalidData = true;
                        continue;
                    }
                    chart.Plot();
                    chart.SetPosition(area);
                    // Indexer assignment replaces any chart already stored under the same id.
                    AddinModule.CurrentInstance.visualizations[chart.id] = chart;
                    LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Inserted chart " + chart.id + " " + task + " " + shape + " " + orientation + " " + options, chart);
                }
            }
            finally
            {
                AddinModule.CurrentInstance.triggerChartEvents = true;
                state.RestoreCalculationsAndScreenUpdating();
            }
            // The message comes after the finally, so the dialog opens with screen updating and
            // calculation restored.
            if (invalidData)
            {
                new Forms.MessageBox(Notifications.InvalidChartData).ShowDialog();
            }
        }

        /// <summary>
        /// A new chart of the class that draws <paramref name="task"/> with this shape,
        /// orientation and options.
        /// </summary>
        public static Chart CreateChart(ChartTask task, ChartShape shape, ChartOrientation orientation, bool absolute, ChartOptions options,
            VisualizationData data, Style style, Range fullSelection)
        {
            switch (task)
            {
                case ChartTask.Structure:
                    return new TimeAndStructureChart(task, shape, orientation, options, absolute, data, style, fullSelection);
                case ChartTask.VarianceACT:
                    // VarianceACT is the only task whose class depends on orientation: Horizontal
                    // gets the horizontal class, and any other orientation gets the vertical one.
                    return orientation == ChartOrientation.Horizontal
                        ? (Chart)new VarianceACTHorizontalChart(task, shape, orientation, options, absolute, data, style, fullSelection)
                        : new VarianceACTChart(task, shape, orientation, options, absolute, data, style, fullSelection);
                case ChartTask.PlusMinus:
                    return new VarianceChart(task, shape, orientation, options, absolute, data, style, fullSelection);
                case ChartTask.PlusMinusDot:
                    return new PlusMinusDotChart(task, shape, orientation, options, absolute, data, style, fullSelection);
                case ChartTask.VarianceArea:
                    return new VarianceAreaChart(task, shape, orientation, options, absolute, data, style, fullSelection);
                case ChartTask.Contribution:
                    return new ContributionChart(task, shape, orientation, options, absolute, data, style, fullSelection);
                case ChartTask.PartToWhole:
                    return new PartToWholeChart(task, shape, orientation, options, absolute, data, style, fullSelection);
                case ChartTask.Butterfly:
                    return new ButterflyChart(task, shape, orientation, options, absolute, data, style, fullSelection);
                default:
                    // InsertVisualization does not catch this, so its finally restores Excel's
                    // state and the exception propagates to its caller.
                    throw new ArgumentOutOfRangeException(nameof(task), task, "No chart draws this task.");
            }
        }

        /// <summary>
        /// Rebuilds a saved chart with the class its stored task and orientation name; null when
        /// the stored task is unknown.
        /// </summary>
        public static Chart LoadChart(Dictionary<string, string> properties, Dictionary<string, string> dataProperties, Microsoft.Office.Interop.Excel.Chart chart, int id)
        {
            string taskText;
            ChartTask task;
            // Enum.TryParse also accepts numeric text, so a value such as "42" parses but matches
            // no case and falls through to the default null.
            if (!properties.TryGetValue("ChartTask", out taskText) || !Enum.TryParse(taskText, out task))
            {
                return null;
            }
            string orientation;
            // A missing orientation leaves null, which never equals "Horizontal", so a saved
            // VarianceACT chart without one is rebuilt as the vertical class.
            properties.TryGetValue("ChartOrientation", out orientation);
            switch (task)
            {
                case ChartTask.Structure:
                    return new TimeAndStructureChart(properties, dataProperties, chart, id);
                case ChartTask.VarianceACT:
                    return orientation == ChartOrientation.Horizontal.ToString()
                        ? (Chart)new VarianceACTHorizontalChart(properties, dataProperties, chart, id)
                        : new VarianceACTChart(properties, dataProperties, chart, id);
                case ChartTask.PlusMinus:
                    return new VarianceChart(properties, dataProperties, chart, id);
                case ChartTask.PlusMinusDot:
                    return new PlusMinusDotChart(properties, dataProperties, chart, id);
                case ChartTask.VarianceArea:
                    return new VarianceAreaChart(properties, dataProperties, chart, id);
                case ChartTask.Contribution:
                    return new ContributionChart(properties, dataProperties, chart, id);
                case ChartTask.PartToWhole:
                    return new PartToWholeChart(properties, dataProperties, chart, id);
                case ChartTask.Butterfly:
                    return new ButterflyChart(properties, dataProperties, chart, id);
                default:
                    // Callers must handle null, which stands for both an unparsable task and one
                    // with no chart class.
                    return null;
            }
        }
    }
}
