/*
 * Tests report layouts in Excel: the shared scale formula, reading a stored report back, report
 * ids from group names, small-multiple grid sizes and cells, and aligning and distributing shapes.
 * The shape tests build real rectangles on a fresh sheet through Excel interop, so they need Excel
 * installed. The Align and Distribute layouters change each shape's Left or Top in place and keep
 * the list order. Each expectation below can be traced from the edges of the rectangles passed in.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Reporting;
using RalteTra.Reporting.Layouting;
using Xunit;

namespace RalteTra.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Reads the floats four at a time as left, top, width and height, making one rectangle per
        /// group. The count must be a multiple of four, or the last group reads past the array and
        /// throws. Each call starts a new Excel instance and workbook.
        /// </summary>
        private static List<Shape> Shapes(params float[] leftTopWidthHeight)
        {
            var workbook = (WorkbookClass)new ApplicationClass().Workbooks.Add();
            WorksheetClass sheet = workbook.ActiveSheet;
            var shapes = new List<Shape>();
            for (var i = 0; i < leftTopWidthHeight.Length; i += 4)
            {
                shapes.Add(sheet.Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, leftTopWidthHeight[i], leftTopWidthHeight[i + 1], leftTopWidthHeight[i + 2], leftTopWidthHeight[i + 3]));
            }
            return shapes;
        }

        [Fact]
        public void TheCommonScaleIsTheLargestMaxAndTheSmallestMinOfTheCharts()
        {
            // Each chart id becomes a name with the given suffix, joined by commas inside the
            // given function, so ids 3 and 5 give MAX(VI3_Max,VI5_Max).
            Assert.Equal("MAX(VI3_Max,VI5_Max)", Report.GetScaleFormula("MAX", "Max", new[] { 3, 5 }));
            Assert.Equal("MIN(VI3_Min,VI5_Min)", Report.GetScaleFormula("MIN", "Min", new[] { 3, 5 }));
        }

        [Fact]
        public void AStoredReportIsReadBackWithItsCharts()
        {
            // The properties hold the report type and the chart ids separated by semicolons.
            // ToString writes them back as space-separated Key:Value pairs.
            var report = ReportHelpers.LoadReport(2, new Dictionary<string, string> { { "ReportType", "ScaleGroup" }, { "Charts", "3;5;8" } });

            Assert.IsType<ScaleGroup>(report);
            Assert.Equal(3, report.NumberOfVisualizations);
            Assert.Equal("ReportType:ScaleGroup Charts:3;5;8", report.ToString());
            // A report with no stored properties loads as null, not as an empty report.
            Assert.Null(ReportHelpers.LoadReport(2, null));
        }

        [Fact]
        public void OnlyReportGroupNamesGiveAReportId()
        {
            // Only the RE prefix followed by a number yields an id. Every other name, and null,
            // gives -1.
            Assert.Equal(12, ReportHelpers.GetReportId("RE12"));
            Assert.Equal(-1, ReportHelpers.GetReportId("VI12"));
            Assert.Equal(-1, ReportHelpers.GetReportId("Group 3"));
            Assert.Equal(-1, ReportHelpers.GetReportId(null));
        }

        [Fact]
        public void SmallMultiplesFillRowsOfEqualCells()
        {
            // The asserted pairs are 5 charts giving 3 columns, 4 giving 2 and 1 giving 1. GetRows
            // rounds up, so 7 charts in 3 columns need 3 rows.
            Assert.Equal(3, SmallMultiples.GetDefaultColumns(5));
            Assert.Equal(2, SmallMultiples.GetDefaultColumns(4));
            Assert.Equal(1, SmallMultiples.GetDefaultColumns(1));
            Assert.Equal(2, SmallMultiples.GetRows(5, 3));
            Assert.Equal(3, SmallMultiples.GetRows(7, 3));

            // Passing 0 columns stores the default for five charts, which ToString shows as
            // Columns:3.
            var report = new SmallMultiples(1, new[] { 4, 5, 6, 7, 8 }, 0);
            Assert.Equal("ReportType:SmallMultiples Charts:4;5;6;7;8 Columns:3", report.ToString());

            // Cell 4 in a three-column grid is column 1, row 1 counting from zero. Left is
            // therefore 10 + 1*100 = 110 and top is 20 + 1*50 = 70, and the cell keeps the 100 by
            // 50 size.
            var cell = SmallMultiples.GetCell(4, 3, 10, 20, 100, 50);
            Assert.Equal(new[] { 110f, 70f, 100f, 50f }, new[] { cell.Left, cell.Top, cell.Width, cell.Height });
        }

        [Fact]
        public void AlignMovesEveryShapeToTheOutermostEdge()
        {
            // Shape A is at left 10, top 5, size 20x10. Shape B is at left 30, top 40, size 50x20.
            var shapes = Shapes(10, 5, 20, 10, 30, 40, 50, 20);

            AlignLayouter.Align(shapes, MsoAlignCmd.msoAlignLefts);
            Assert.Equal(new[] { 10f, 10f }, shapes.Select(s => s.Left));

            // The rightmost right edge is max(10+20, 10+50) = 60. Lefts become 60-20 = 40 and
            // 60-50 = 10.
            AlignLayouter.Align(shapes, MsoAlignCmd.msoAlignRights);
            Assert.Equal(new[] { 40f, 10f }, shapes.Select(s => s.Left));

            // The lowest bottom is max(5+10, 40+20) = 60. Tops become 60-10 = 50 and 60-20 = 40.
            AlignLayouter.Align(shapes, MsoAlignCmd.msoAlignBottoms);
            Assert.Equal(new[] { 50f, 40f }, shapes.Select(s => s.Top));

            // The highest top is min(50, 40) = 40, so both shapes move to 40.
            AlignLayouter.Align(shapes, MsoAlignCmd.msoAlignTops);
            Assert.Equal(new[] { 40f, 40f }, shapes.Select(s => s.Top));
        }

        [Fact]
        public void DistributeLeavesEqualGapsBetweenTheOutermostShapes()
        {
            // The shapes are A(100,0,20x10), B(0,50,20x10) and C(10,90,20x30).
            var shapes = Shapes(100, 0, 20, 10, 0, 50, 20, 10, 10, 90, 20, 30);

            // Sorted by left, the shapes run from B at 0 to A, whose right edge is at 120. That
            // span of 120 minus 60 of widths leaves two gaps of 30, so C moves to 0+20+30 = 50
            // while A and B stay.
            DistributeLayouter.Distribute(shapes, MsoDistributeCmd.msoDistributeHorizontally);
            Assert.Equal(new[] { 100f, 0f, 50f }, shapes.Select(s => s.Left));

            // By top, the shapes span from 0 to C's bottom at 90+30 = 120. Removing 50 of heights
            // leaves two gaps of 35, so B moves to 0+10+35 = 45.
            DistributeLayouter.Distribute(shapes, MsoDistributeCmd.msoDistributeVertically);
            Assert.Equal(new[] { 0f, 45f, 90f }, shapes.Select(s => s.Top));
        }

        [Fact]
        public void TwoShapesAreNotDistributed()
        {
            var shapes = Shapes(0, 0, 10, 10, 70, 0, 10, 10);

            DistributeLayouter.Distribute(shapes, MsoDistributeCmd.msoDistributeHorizontally);

            // Two shapes are both outermost, so there is nothing between them to move and the
            // lefts stay 0 and 70.
            Assert.Equal(new[] { 0f, 70f }, shapes.Select(s => s.Left));
        }
    }
}
