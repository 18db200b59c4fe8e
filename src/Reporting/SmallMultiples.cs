using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Chart = RalteTra.VisualizationLogic.Chart;

namespace RalteTra.Reporting
{
    /// <summary>
    /// Charts on one common scale laid out in a grid of equal cells, row by row, and kept in one
    /// Excel group named "RE&lt;id&gt;". Vertical charts show their categories in the first
    /// column only; a first-point legend is shown in the first column and a last-point legend in
    /// the last.
    /// </summary>
    public class SmallMultiples : Report
    {
        /// <summary>
        /// The Excel group of the report's charts; null until the first layout.
        /// </summary>
        public Shape group;

        public int Columns { get; private set; }

        private float left;
        private float top;

        public override ReportType ReportType => ReportType.SmallMultiples;

        public SmallMultiples(int id, IEnumerable<int> chartIds, int columns) : base(id, chartIds)
        {
            Columns = columns > 0 ? columns : GetDefaultColumns(this.chartIds.Count);
        }

        public override bool ShouldDisplaySettingsForm()
        {
            return true;
        }

        public override bool ShowGridlinesOnVerticalCharts()
        {
            return true;
        }

        public override string ToString()
        {
            return base.ToString() + " Columns:" + Columns;
        }

        /// <summary>
        /// The columns of a new grid: as many as rows or one more. Example: 5 charts give 3.
        /// </summary>
        public static int GetDefaultColumns(int count)
        {
            return Math.Max(1, (int)Math.Ceiling(Math.Sqrt(count)));
        }

        public static int GetRows(int count, int columns)
        {
            return (count + columns - 1) / columns;
        }

        /// <summary>
        /// The cell of the chart at <paramref name="index"/>, counted row by row. Example: index 4
        /// of 3 columns is row 1, column 1.
        /// </summary>
        public static RectangleF GetCell(int index, int columns, float left, float top, float cellWidth, float cellHeight)
        {
            return new RectangleF(left + index % columns * cellWidth, top + index / columns * cellHeight, cellWidth, cellHeight);
        }

        public void SetColumns(int columns)
        {
            Columns = columns;
            SaveCustomProperties();
            Layout();
        }

        /// <summary>
        /// Arranges the charts in the grid. The grid keeps the group's place and size; a new
        /// report starts at its first chart, with that chart's size as the cell size.
        /// </summary>
        public void Layout()
        {
            var charts = Visualizations.ToList();
            if (charts.Count == 0)
            {
                return;
            }
            var rows = GetRows(charts.Count, Columns);
            float gridLeft, gridTop, cellWidth, cellHeight;
            if (IsGroupPresent())
            {
                gridLeft = group.Left;
                gridTop = group.Top;
                cellWidth = group.Width / Columns;
                cellHeight = group.Height / rows;
                Helpers.Helpers.ReleaseComObject(group.Ungroup());
                Helpers.Helpers.ReleaseComObject(group);
                group = null;
            }
            else
            {
                var first = (ChartObject)charts[0].chart.Parent;
                gridLeft = (float)first.Left;
                gridTop = (float)first.Top;
                cellWidth = (float)first.Width;
                cellHeight = (float)first.Height;
                Helpers.Helpers.ReleaseComObject(first);
            }
            for (var i = 0; i < charts.Count; i++)
            {
                var cell = GetCell(i, Columns, gridLeft, gridTop, cellWidth, cellHeight);
                var chartObject = (ChartObject)charts[i].chart.Parent;
                chartObject.Left = cell.Left;
                chartObject.Top = cell.Top;
                chartObject.Width = cell.Width;
                chartObject.Height = cell.Height;
                Helpers.Helpers.ReleaseComObject(chartObject);
                ShowAxisAndLegend(charts[i], i % Columns == 0, i % Columns == Columns - 1 || i == charts.Count - 1);
                charts[i].SetFormat();
            }
            group = GroupCharts(charts.Select(chart => chart.id));
            left = group.Left;
            top = group.Top;
        }

        private static void ShowAxisAndLegend(Chart chart, bool firstColumn, bool lastColumn)
        {
            if (chart.data.HasCategories)
            {
                if (firstColumn)
                {
                    chart.ShowCategories();
                }
                else
                {
                    chart.HideCategories();
                }
            }
            if (chart.HasFirstPointLegend)
            {
                if (firstColumn)
                {
                    chart.AddFirstPointLegend();
                }
                else
                {
                    chart.RemoveFirstPointLegend();
                }
            }
            else if (chart.HasLastPointLegend)
            {
                if (lastColumn)
                {
                    chart.AddLastPointLegend();
                }
                else
                {
                    chart.RemoveLastPointLegend();
                }
            }
        }

        private bool IsGroupPresent()
        {
            try
            {
                return group != null && group.Name != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True once after the group was moved, so the report settings buttons follow it.
        /// </summary>
        public bool HasPositionChanged()
        {
            if (!IsGroupPresent() || (left == group.Left && top == group.Top))
            {
                return false;
            }
            left = group.Left;
            top = group.Top;
            return true;
        }

        /// <summary>
        /// Lays the charts out again in the group's new size.
        /// </summary>
        public void ReportOnResize()
        {
            Layout();
        }

        /// <summary>
        /// Forgets the report once its group is gone from the sheet: the charts deleted with it
        /// lose their data, the charts left (the group was undone) get their own scale back.
        /// </summary>
        public void TryToDeleteReport()
        {
            if (IsGroupPresent())
            {
                return;
            }
            foreach (var chart in Visualizations)
            {
                if (ChartExists(chart))
                {
                    chart.RemoveFromGroup();
                }
                else
                {
                    chart.DeleteVisualizationFromReport();
                }
            }
            DeleteReportData();
        }

        private static bool ChartExists(Chart chart)
        {
            try
            {
                return chart.chart.Name != null;
            }
            catch
            {
                return false;
            }
        }

        public override void Ungroup()
        {
            if (IsGroupPresent())
            {
                Helpers.Helpers.ReleaseComObject(group.Ungroup());
            }
            Helpers.Helpers.ReleaseComObject(group);
            group = null;
            base.Ungroup();
        }

        /// <summary>
        /// The columns are clamped to the charts that stay before the report is saved, and the
        /// grid is laid out again without the removed chart.
        /// </summary>
        public override void RemoveChartFromReport(int chartId)
        {
            Columns = Math.Min(Columns, Math.Max(1, chartIds.Count - 1));
            base.RemoveChartFromReport(chartId);
            if (chartIds.Count >= 2)
            {
                Layout();
            }
        }

        internal void ChangeShouldOffsetDifferenceHighlight(bool shouldOffsetDifferenceHighlight)
        {
            foreach (var chart in Visualizations)
            {
                chart.ChangeShouldOffsetDifferenceHighlight(shouldOffsetDifferenceHighlight);
            }
        }
    }
}
