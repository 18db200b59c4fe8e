/*
 * Formats the Difference series that draw highlights on a chart and lays out their value labels.
 * GetFormatter picks an arrow or line formatter from the chart style.
 * FormatDifferenceHighlightSeries hides the series, then passes selected points to the subclass
 * hooks for connectors, markers and variance shapes. The static label methods look up each
 * highlight's absolute and relative label series by name, apply offsets and formatting, and turn
 * label text on or off from the ShowLabel setting. COM objects taken from Excel are released in
 * finally blocks.
 */
using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic.DifferenceHighlight;
using static RalteTra.Standards.Scenario;
using System.Drawing;
using RalteTra.Standards;
using Point = Microsoft.Office.Interop.Excel.Point;
using ChartFormat = Microsoft.Office.Interop.Excel.ChartFormat;
using LineFormat = Microsoft.Office.Interop.Excel.LineFormat;
using ShowDifferenceLabel = RalteTra.VisualizationLogic.ShowDifferenceLabel;

namespace RalteTra.VisualizationLogic.DifferenceHighlight
{
    internal abstract class DifferenceHighlightFormatter
    {
        #region Fields

        /// <summary>
        /// Wrapper whose inner chart property is the Excel chart; it also supplies the style, the
        /// colours per highlight and the list of highlights.
        /// </summary>
        protected RalteTra.VisualizationLogic.Chart chart;

        #endregion

        public DifferenceHighlightFormatter(RalteTra.VisualizationLogic.Chart chart)
        {
            this.chart = chart;
        }

        /// <summary>
        /// Called by FormatDifferenceHighlightSeries for points 2 and 8 of the difference series.
        /// </summary>
        protected abstract void FormatLineConnector(Point point);

        /// <summary>
        /// Called for points 3 and 7 of the difference series.
        /// </summary>
        protected abstract void FormatMarker(Point point);

        /// <summary>
        /// Called for points 4 and 6, with the normal and inverted colours swapped between the two
        /// points.
        /// </summary>
        protected abstract void FormatDifferenceVariance(Point point, Color normalColor, Color invertedColor,
            bool invertedArrows);

        public static DifferenceHighlightFormatter GetFormatter(RalteTra.VisualizationLogic.Chart chart)
        {
            // Any shape not listed falls back to the open-arrow formatter, the same as ArrowOpen.
            switch (chart.Style.differenceDeviationShape)
            {
                case DifferenceDeviationShape.ArrowOpen:
                    return new DifferenceHighlightArrowFormatter(chart, MsoArrowheadStyle.msoArrowheadOpen);
                case DifferenceDeviationShape.ArrowTriangle:
                    return new DifferenceHighlightArrowFormatter(chart, MsoArrowheadStyle.msoArrowheadTriangle);
                case DifferenceDeviationShape.Line:
                    return new DifferenceHighlightLineFormatter(chart);
                default:
                    return new DifferenceHighlightArrowFormatter(chart, MsoArrowheadStyle.msoArrowheadOpen);
            }
        }

        /// <summary>
        /// number selects both the series by name and its colours: number 2 formats "Difference2"
        /// using the chart's colours for index 2. Points 1 and 5 are left untouched.
        /// </summary>
        public void FormatDifferenceHighlightSeries(bool invertedArrows, int number)
        {
            SeriesCollection sc = null;
            Series s = null;
            ChartFormat cf = null;
            LineFormat lf = null;
            Points p = null;
            Point point = null;
            
            try
            {
                sc = this.chart.chart.SeriesCollection() as SeriesCollection;
                s = ChartHelpers.GetSeries(sc, string.Format("Difference{0}", number));

                cf = s.Format;
                lf = cf.Line;
                lf.Weight = 1; // to make it invisible in legend
                // Line and markers are turned off for the whole series, so nothing is drawn except
                // what the point hooks set below.
                lf.Visible = MsoTriState.msoFalse;
                s.MarkerStyle = XlMarkerStyle.xlMarkerStyleNone; // to make it invisible in legend
                p = s.Points(System.Type.Missing) as Points;

                // Each point is released in its own finally, so a hook that throws still frees its
                // point before the outer finally releases the rest.
                try
                {
                    point = p.Item(2);
                    FormatLineConnector(point);
                }
                finally
                {
                    Helpers.Helpers.ReleaseComObject(point);
                    point = null;
                }

                try
                {
                    point = p.Item(3);
                    FormatMarker(point);
                }
                finally
                {
                    Helpers.Helpers.ReleaseComObject(point);
                    point = null;
                }

                try
                {
                    point = p.Item(4);
                    // Point 4 uses the negative colour as normal and the positive colour as
                    // inverted; point 6 takes them the other way round, so the two variance marks
                    // mirror each other.
                    FormatDifferenceVariance(point, this.chart.GetNegativeColor(number), 
                                                    this.chart.GetPositiveColor(number),
                                                    invertedArrows);
                }
                finally
                {
                    Helpers.Helpers.ReleaseComObject(point);
                    point = null;
                }

                try
                {
                    point = p.Item(6);
                    FormatDifferenceVariance(point, this.chart.GetPositiveColor(number),
                                                    this.chart.GetNegativeColor(number),
                                                    invertedArrows);
                }
                finally
                {
                    Helpers.Helpers.ReleaseComObject(point);
                    point = null;
                }

                try
                {
                    point = p.Item(7);
                    FormatMarker(point);
                }
                finally
                {
                    Helpers.Helpers.ReleaseComObject(point);
                    point = null;
                }

                try
                {
                    point = p.Item(8);
                    FormatLineConnector(point);
                }
                finally
                {
                    Helpers.Helpers.ReleaseComObject(point);
                    point = null;
                }
            }
            finally
            {
                // Released in reverse order of acquisition.
                Helpers.Helpers.ReleaseComObject(p);
                Helpers.Helpers.ReleaseComObject(lf);
                Helpers.Helpers.ReleaseComObject(cf);
                Helpers.Helpers.ReleaseComObject(s);
                Helpers.Helpers.ReleaseComObject(sc);
            }
        }

        /// <summary>
        /// When a highlight shows both labels, the absolute label is offset by -6 and the relative
        /// label by 6 so the two sit apart; otherwise both stay at offset 0 and
        /// ShowOrHideDifferenceLabels decides which one is visible.
        /// </summary>
        internal static void LayoutDifferenceHighlightLabels(RalteTra.VisualizationLogic.Chart chart)
        {
            Dictionary<string, Series> sc = chart.GetSeries();
            
            foreach (RalteTra.VisualizationLogic.DifferenceHighlight.DifferenceHighlight differenceHighlight in chart.differenceHighlights)
            {
                if (differenceHighlight.ShowLabel == ShowDifferenceLabel.Both)
                {
                    FormatDifferenceHighlightLabel(sc, chart,
                        string.Format("Difference{0}AbsoluteLabel", differenceHighlight.index), -6, false);
                    FormatDifferenceHighlightLabel(sc, chart,
                        string.Format("Difference{0}RelativeLabel", differenceHighlight.index), 6, true);
                }
                else
                {
                    FormatDifferenceHighlightLabel(sc, chart,
                        string.Format("Difference{0}AbsoluteLabel", differenceHighlight.index), 0, false);
                    FormatDifferenceHighlightLabel(sc, chart,
                        string.Format("Difference{0}RelativeLabel", differenceHighlight.index), 0, true);
                }
            }
        }

        /// <summary>
        /// A label series missing from the dictionary is skipped. Data labels are switched off
        /// first so FormatDifferenceDataLabels starts from a fresh label set, and visibility is
        /// then reapplied for every highlight on the chart.
        /// </summary>
        private static void FormatDifferenceHighlightLabel(Dictionary<string, Series> sc, RalteTra.VisualizationLogic.Chart chart, string seriesName, int offset, bool relative)
        {
            Series s = null;
            
            try
            {
                if (sc.TryGetValue(seriesName, out s))
                {
                    s.HasDataLabels = false;
                    chart.differenceHighlightConstructor.FormatDifferenceDataLabels(relative, s, offset, chart.Style);
                    ShowOrHideDifferenceLabels(chart);
                }
            }
            finally
            {
                Helpers.Helpers.ReleaseComObject(s);
                
                Helpers.Helpers.ReleaseComObject(sc);
            }
        }

        /// <summary>
        /// ShowLabel maps to visibility as follows: Absolute shows only the absolute label,
        /// Relative only the relative one, Both shows both, and any other value hides both.
        /// </summary>
        public static void ShowOrHideDifferenceLabels(RalteTra.VisualizationLogic.Chart chart)
        {
            foreach (RalteTra.VisualizationLogic.DifferenceHighlight.DifferenceHighlight differenceHighlight in chart.differenceHighlights)
            {
                bool absoluteShouldShow = differenceHighlight.ShowLabel == ShowDifferenceLabel.Absolute ||
                                          differenceHighlight.ShowLabel == ShowDifferenceLabel.Both;
                bool relativeShouldShow = differenceHighlight.ShowLabel == ShowDifferenceLabel.Relative ||
                                          differenceHighlight.ShowLabel == ShowDifferenceLabel.Both;
                ShowDifferenceLabels(chart, string.Format("Difference{0}AbsoluteLabel", differenceHighlight.index), absoluteShouldShow, false);
                ShowDifferenceLabels(chart, string.Format("Difference{0}RelativeLabel", differenceHighlight.index), relativeShouldShow, true);
            }
        }

        private static void ShowDifferenceLabels(RalteTra.VisualizationLogic.Chart chart, string seriesName, bool showLabel, bool relative)
        {
            SeriesCollection sc = null;
            Series s = null;
            DataLabels dls = null;

            try
            {
                sc = chart.chart.SeriesCollection() as SeriesCollection;
                s = ChartHelpers.GetSeries(sc, seriesName);

                // Series without data labels are left as they are; the label text is the category
                // name, so setting ShowCategoryName shows or hides it.
                if (s.HasDataLabels)
                {
                    dls = s.DataLabels() as DataLabels;
                    dls.ShowCategoryName = showLabel;

                    // Font and colours (white fill, solid pattern, the style's label font colour)
                    // are reapplied only when the label is shown.
                    if (showLabel)
                    {
                        ChartHelpers.ApplyFontToDataLabels(s, chart.Style, relative, false);
                        ChartHelpers.SetDataLabelsColor(s, Color.White, Pattern.SolidColor, chart.Style.labelsFontSettings.Color);
                    }
                }
            }
            finally
            {
                Helpers.Helpers.ReleaseComObject(dls);
                Helpers.Helpers.ReleaseComObject(s);
                Helpers.Helpers.ReleaseComObject(sc);
            }
        }
    }
}
