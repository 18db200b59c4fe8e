/*
 * Tests how scenario styles are applied to chart series and axes: fill pattern, outline, line
 * style and axis dash. Each test starts from the "Default" style and overrides only the fields it
 * cares about. It then builds a series or axis on a fresh chart, calls one SeriesFormatting method
 * and reads the resulting Format properties back. The last test compares gap widths through the
 * share of a category that a bar fills.
 */
using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Standards;
using RalteTra.VisualizationLogic;
using Xunit;
using Scenario = RalteTra.VisualizationLogic.Scenario;
using Style = RalteTra.Standards.Style;

namespace RalteTra.Tests
{
    public class ChartStyleTests
    {
        /// <summary>
        /// Each call creates its own application and workbook, so no two tests share chart state.
        /// </summary>
        private static Microsoft.Office.Interop.Excel.Chart NewChart()
        {
            var workbook = (WorkbookClass)new ApplicationClass().Workbooks.Add();
            var sheet = (WorksheetClass)workbook.ActiveSheet;
            return ((ChartObjects)sheet.ChartObjects()).Add(0, 0, 300, 200).Chart;
        }

        private static Series NewSeries()
        {
            return ((dynamic)NewChart().SeriesCollection()).NewSeries();
        }

        [Fact]
        public void AnEmptyScenarioIsAWhiteColumnOutlinedInItsFillColour()
        {
            var style = StyleHelpers.GetDefaultStyleByName("Default");
            style.target.pattern = Standards.Scenario.Pattern.Empty;
            style.target.border = 0;
            // With scenario fill colours off, the outline takes the style's neutral colour. A
            // border of 0 still gives a visible 1-point line here.
            style.useScenariosForFillColor = false;
            var series = NewSeries();

            SeriesFormatting.FormatScenarioFill(series, style, Scenario.Target);

            Assert.Equal(ColorTranslator.ToOle(Color.White), series.Format.Fill.ForeColor.RGB);
            Assert.Equal(MsoTriState.msoTrue, series.Format.Line.Visible);
            Assert.Equal(1f, series.Format.Line.Weight);
            Assert.Equal(ColorTranslator.ToOle(style.neutralColor), series.Format.Line.ForeColor.RGB);
        }

        [Fact]
        public void AStripedScenarioKeepsItsBorderAndASolidOneWithoutBorderHasNoOutline()
        {
            var style = StyleHelpers.GetDefaultStyleByName("Default");
            style.forecast.pattern = Standards.Scenario.Pattern.WideStripes;
            style.forecast.border = 2.5f;
            style.actual.pattern = Standards.Scenario.Pattern.SolidColor;
            style.actual.border = 0;
            var striped = NewSeries();
            var solid = NewSeries();

            SeriesFormatting.FormatScenarioFill(striped, style, Scenario.Forecast);
            SeriesFormatting.FormatScenarioFill(solid, style, Scenario.Actual);

            // WideStripes maps to the wide upward diagonal pattern in the forecast fill colour,
            // and the explicit 2.5 border is kept. The solid actual with border 0 gets its line
            // hidden, unlike the empty pattern above, where border 0 gave weight 1.
            Assert.Equal(MsoPatternType.msoPatternWideUpwardDiagonal, striped.Format.Fill.Pattern);
            Assert.Equal(ColorTranslator.ToOle(style.ForecastFillColor), striped.Format.Fill.ForeColor.RGB);
            Assert.Equal(2.5f, striped.Format.Line.Weight);
            Assert.Equal(MsoTriState.msoFalse, solid.Format.Line.Visible);
        }

        [Fact]
        public void ADoubleScenarioLineIsACompoundLineInTheScenarioLineColour()
        {
            var style = StyleHelpers.GetDefaultStyleByName("Default");
            style.target.linePattern = Standards.Scenario.LinePattern.DoubleLine;
            style.target.lineWeight = 3;
            var series = NewSeries();

            SeriesFormatting.FormatScenarioLine(series, style, Scenario.Target);

            // DoubleLine is drawn as a thin-thin compound line that keeps the style's weight of 3
            // and uses the target line colour.
            Assert.Equal(MsoLineStyle.msoLineThinThin, series.Format.Line.Style);
            Assert.Equal(3f, series.Format.Line.Weight);
            Assert.Equal(ColorTranslator.ToOle(style.TargetLineColor), series.Format.Line.ForeColor.RGB);
        }

        [Fact]
        public void TheScenarioAxisFollowsTheLineUnlessTheStyleGivesItsOwnAndThePlainAxisUsesTheAxisWeight()
        {
            var style = StyleHelpers.GetDefaultStyleByName("Default");
            style.previousYear.linePattern = Standards.Scenario.LinePattern.DashLine;
            style.previousYear.semanticAxisPattern = Standards.Scenario.LinePattern.RoundDot;
            style.axisWeight = 0.75f;
            // The same axis is restyled three times, so each call must overwrite the dash style
            // left by the one before.
            var axis = (Axis)NewChart().Axes(XlAxisType.xlCategory);

            SeriesFormatting.StyleAxisLine(axis, style, Scenario.PreviousYear);
            // Without useCustomSemanticAxisStyle, the axis copies the scenario's linePattern
            // (DashLine) and ignores semanticAxisPattern.
            Assert.Equal(MsoLineDashStyle.msoLineDash, axis.Format.Line.DashStyle);

            style.useCustomSemanticAxisStyle = true;
            SeriesFormatting.StyleAxisLine(axis, style, Scenario.PreviousYear);
            Assert.Equal(MsoLineDashStyle.msoLineRoundDot, axis.Format.Line.DashStyle);

            // A null scenario means a plain axis: solid, with the style's axisWeight and
            // axisColor, whatever the previous call set.
            SeriesFormatting.StyleAxisLine(axis, style, null);
            Assert.Equal(MsoLineDashStyle.msoLineSolid, axis.Format.Line.DashStyle);
            Assert.Equal(0.75f, axis.Format.Line.Weight);
            Assert.Equal(ColorTranslator.ToOle(style.axisColor), axis.Format.Line.ForeColor.RGB);
        }

        [Fact]
        public void HalfBlocksAreHalfAsWideAsFullBlocks()
        {
            // Excel's gap width is a percentage of the bar width, so a bar fills 100 / (100 + gap)
            // of its category. For example, a gap of 50 leaves 2/3, so a half block would need a
            // gap of 200 to fill 1/3.
            double Share(DeviationShapes shape) => 100.0 / (100 + SeriesFormatting.DeviationGapWidth(shape));

            Assert.Equal(Share(DeviationShapes.FullBlock) / 2, Share(DeviationShapes.HalfBlock), 6);
            // The pentagon arrow takes the full block's width; 6 is the number of decimal places
            // compared.
            Assert.Equal(Share(DeviationShapes.FullBlock), Share(DeviationShapes.PentagonArrow), 6);
        }
    }
}
