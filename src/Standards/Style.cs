/*
 * Gathers a chart style's settings, reads them from a Style XML element and writes them back with
 * ToXML under the same element names. A missing scenario or font element is replaced by an empty
 * one, so each sub-object is still built and takes its own defaults. The colour properties choose
 * between a scenario's own colour and a shared colour according to the use-scenario flags, and the
 * semantic-axis helpers make the same kind of choice for pattern and weight. CopyStyle goes
 * through ToXML and the XML constructor, so a copy shares no objects with this style.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using RalteTra.Helpers;

namespace RalteTra.Standards
{
    /// <summary>
    /// A named chart style: the colours, the four scenarios, the fonts, the marker and axis sizes
    /// and the shapes of variances and difference highlights. Charts keep their style by name.
    /// A style is read from and written to XML (the styles file, exports and imports).
    /// </summary>
    public class Style
    {
        public string Name { get; set; }

        public Color neutralColor;
        public Color goodColor;
        public Color badColor;
        public Color positive;
        public Color negative;
        public Color highlight;
        public Color lineColor;
        public Color axisColor;
        public Color markerColor;

        public Scenario previousYear;
        public Scenario actual;
        public Scenario forecast;
        public Scenario target;

        public bool useScenariosForFillColor;
        public bool useScenariosForLineColor;
        public bool useScenariosForMarkerColor;
        public bool useScenariosForAxisColor;
        public bool useCustomSemanticAxisStyle;
        public bool useVarianceColorsForMarkers;
        public bool italicRelativeLabels;

        public float axisWeight;
        public int markerSize;
        public int innerMarkerSize;
        public DeviationShapes deviationShape;
        public DifferenceDeviationShape differenceDeviationShape;

        public FontSettings chartTitleFontSettings;
        public FontSettings labelsFontSettings;
        public FontSettings axisFontSettings;
        public FontSettings commentsFontSettings;
        public FontSettings reportTitleFontSettings;
        public FontSettings reportMessageFontSettings;

        public Style(XElement style)
        {
            Name = style.GetStringValue("Name");
            // Each colour is read as an ARGB integer, and a missing one reads as opaque black.
            neutralColor = GetColor(style, "NeutralColor");
            goodColor = GetColor(style, "GoodColor");
            badColor = GetColor(style, "BadColor");
            positive = GetColor(style, "Positive");
            negative = GetColor(style, "Negative");
            highlight = GetColor(style, "Highlight");
            lineColor = GetColor(style, "LineColor");
            axisColor = GetColor(style, "AxisColor");
            markerColor = GetColor(style, "MarkerColor");

            // An absent scenario element is replaced by an empty one, so Scenario never gets null
            // and takes all its defaults, for example a circle marker and a line weight of 1.
            previousYear = new Scenario(style.Element("PreviousYear") ?? new XElement("PreviousYear"));
            actual = new Scenario(style.Element("Actual") ?? new XElement("Actual"));
            forecast = new Scenario(style.Element("Forecast") ?? new XElement("Forecast"));
            target = new Scenario(style.Element("Target") ?? new XElement("Target"));

            // These flags decide whether the colour getters below return the scenario's colour or
            // the shared one.
            useScenariosForFillColor = style.GetBoolValue("UseScenariosForFillColor");
            useScenariosForLineColor = style.GetBoolValue("UseScenariosForLineColor");
            useScenariosForMarkerColor = style.GetBoolValue("UseScenariosForMarkerColor");
            useScenariosForAxisColor = style.GetBoolValue("UseScenariosForAxisColor");
            useCustomSemanticAxisStyle = style.GetBoolValue("UseCustomSemanticAxisStyle");
            useVarianceColorsForMarkers = style.GetBoolValue("UseVarianceColorsForMarkers");
            italicRelativeLabels = style.GetBoolValue("ItalicRelativeLabels");

            // When the elements are missing, the axis weight is 1, the marker size is 7 and the
            // inner marker size is 5.
            axisWeight = style.GetFloatValue("AxisWeight", 1);
            markerSize = style.GetIntValue("MarkerSize", 7);
            innerMarkerSize = style.GetIntValue("InnerMarkerSize", 5);
            // Enum.Parse takes the name that ToXML stored. A missing element gives PentagonArrow,
            // and a name that is not a member makes Enum.Parse throw.
            deviationShape = (DeviationShapes)Enum.Parse(typeof(DeviationShapes), style.GetStringValue("DeviationShape", DeviationShapes.PentagonArrow.ToString()));
            // The default is ArrowOpen. Line and Block are the same value, so ToXML writes
            // whichever name ToString gives for that value, and either name parses back to it.
            differenceDeviationShape = (DifferenceDeviationShape)Enum.Parse(typeof(DifferenceDeviationShape), style.GetStringValue("DifferenceDeviationShape", DifferenceDeviationShape.ArrowOpen.ToString()));

            // Missing font elements become empty ones, which gives size 10, black, not bold or
            // italic, and no Font.
            chartTitleFontSettings = GetFontSettings(style, "ChartTitleFontSettings");
            labelsFontSettings = GetFontSettings(style, "LabelsFontSettings");
            axisFontSettings = GetFontSettings(style, "AxisFontSettings");
            commentsFontSettings = GetFontSettings(style, "CommentsFontSettings");
            reportTitleFontSettings = GetFontSettings(style, "ReportTitleFontSettings");
            reportMessageFontSettings = GetFontSettings(style, "ReportMessageFontSettings");
        }

        /// <summary>
        /// True when the four scenarios have the same marker shape.
        /// </summary>
        public bool AllScenariosUseSameMarker
        {
            get
            {
                // Actual is the reference, so these three comparisons cover all four scenarios.
                return previousYear.markerShape == actual.markerShape && forecast.markerShape == actual.markerShape &&
                       target.markerShape == actual.markerShape;
            }
        }

        // The colours a scenario's columns, lines, markers and scenario axis are drawn in: its own
        // colour when the style uses scenario colours for them, otherwise the one common colour.
        public Color PreviousYearFillColor => GetFillColor(previousYear);
        public Color ActualFillColor => GetFillColor(actual);
        public Color ForecastFillColor => GetFillColor(forecast);
        public Color TargetFillColor => GetFillColor(target);

        public Color PreviousYearLineColor => GetLineColor(previousYear);
        public Color ActualLineColor => GetLineColor(actual);
        public Color ForecastLineColor => GetLineColor(forecast);
        public Color TargetLineColor => GetLineColor(target);

        public Color PreviousYearMarkerColor => GetScenarioMarkerColor(previousYear);
        public Color ActualMarkerColor => GetScenarioMarkerColor(actual);
        public Color ForecastMarkerColor => GetScenarioMarkerColor(forecast);
        public Color TargetMarkerColor => GetScenarioMarkerColor(target);

        public Color PreviousYearSemanticAxisColor => GetSemanticAxisColor(previousYear);
        public Color ActualSemanticAxisColor => GetSemanticAxisColor(actual);
        public Color ForecastSemanticAxisColor => GetSemanticAxisColor(forecast);
        public Color TargetSemanticAxisColor => GetSemanticAxisColor(target);

        /// <summary>
        /// With useScenariosForMarkerColor off, every scenario gets markerColor. For example, a red
        /// actual scenario still has its markers drawn in markerColor.
        /// </summary>
        public Color GetScenarioMarkerColor(Scenario scenario)
        {
            return useScenariosForMarkerColor ? scenario.color : markerColor;
        }

        /// <summary>
        /// The scenario axis follows the scenario's line unless the style gives it its own pattern.
        /// </summary>
        public Scenario.LinePattern GetSemanticAxisPattern(Scenario scenario)
        {
            return useCustomSemanticAxisStyle ? scenario.semanticAxisPattern : scenario.linePattern;
        }

        /// <summary>
        /// The weight follows the same switch as the pattern. With the custom style off, a scenario
        /// with lineWeight 2 and semanticAxisWeight 1 gets 2.
        /// </summary>
        public float GetSemanticAxisWeight(Scenario scenario)
        {
            return useCustomSemanticAxisStyle ? scenario.semanticAxisWeight : scenario.lineWeight;
        }

        /// <summary>
        /// A separate copy of this style with another name.
        /// </summary>
        public Style CopyStyle(string newName)
        {
            // The round trip through XML builds new Scenario, FontSettings, Font and alias-list
            // objects, so editing the copy leaves this style unchanged. Name is assigned after
            // construction and replaces the name read from the XML.
            return new Style(ToXML()) { Name = newName };
        }

        public XElement ToXML()
        {
            // The element names match those the constructor reads, and Version is written but not
            // read by it. Numbers are written with the invariant culture, so an axis weight of 1.5
            // is written as 1.5 and not as 1,5.
            return new XElement("Style",
                new XElement("Version", Helpers.Helpers.GetVersion()),
                new XElement("Name", Name),
                ColorElement("NeutralColor", neutralColor),
                ColorElement("GoodColor", goodColor),
                ColorElement("BadColor", badColor),
                ColorElement("Positive", positive),
                ColorElement("Negative", negative),
                ColorElement("Highlight", highlight),
                ColorElement("LineColor", lineColor),
                ColorElement("AxisColor", axisColor),
                ColorElement("MarkerColor", markerColor),
                previousYear.ToXML("PreviousYear"),
                actual.ToXML("Actual"),
                forecast.ToXML("Forecast"),
                target.ToXML("Target"),
                new XElement("UseScenariosForFillColor", useScenariosForFillColor),
                new XElement("UseScenariosForLineColor", useScenariosForLineColor),
                new XElement("UseScenariosForMarkerColor", useScenariosForMarkerColor),
                new XElement("UseScenariosForAxisColor", useScenariosForAxisColor),
                new XElement("UseCustomSemanticAxisStyle", useCustomSemanticAxisStyle),
                new XElement("UseVarianceColorsForMarkers", useVarianceColorsForMarkers),
                new XElement("ItalicRelativeLabels", italicRelativeLabels),
                new XElement("AxisWeight", axisWeight.ToString(CultureInfo.InvariantCulture)),
                new XElement("MarkerSize", markerSize.ToString(CultureInfo.InvariantCulture)),
                new XElement("InnerMarkerSize", innerMarkerSize.ToString(CultureInfo.InvariantCulture)),
                new XElement("DeviationShape", deviationShape),
                new XElement("DifferenceDeviationShape", differenceDeviationShape),
                chartTitleFontSettings.ToXML("ChartTitleFontSettings"),
                labelsFontSettings.ToXML("LabelsFontSettings"),
                axisFontSettings.ToXML("AxisFontSettings"),
                commentsFontSettings.ToXML("CommentsFontSettings"),
                reportTitleFontSettings.ToXML("ReportTitleFontSettings"),
                reportMessageFontSettings.ToXML("ReportMessageFontSettings"));
        }

        /// <summary>
        /// With scenario fills off, every scenario's columns use neutralColor.
        /// </summary>
        private Color GetFillColor(Scenario scenario)
        {
            return useScenariosForFillColor ? scenario.color : neutralColor;
        }

        /// <summary>
        /// With scenario line colours off, every scenario's line uses lineColor.
        /// </summary>
        private Color GetLineColor(Scenario scenario)
        {
            return useScenariosForLineColor ? scenario.color : lineColor;
        }

        /// <summary>
        /// With scenario axis colours off, every scenario axis uses axisColor.
        /// </summary>
        private Color GetSemanticAxisColor(Scenario scenario)
        {
            return useScenariosForAxisColor ? scenario.color : axisColor;
        }

        /// <summary>
        /// The default is Color.Black.ToArgb(), so a missing element yields opaque black.
        /// </summary>
        private static Color GetColor(XElement style, string name)
        {
            return Color.FromArgb(style.GetIntValue(name, Color.Black.ToArgb()));
        }

        private static XElement ColorElement(string name, Color color)
        {
            // Writes the signed ARGB integer that GetColor reads back. For example, opaque black
            // is written as -16777216.
            return new XElement(name, color.ToArgb().ToString(CultureInfo.InvariantCulture));
        }

        private static FontSettings GetFontSettings(XElement style, string name)
        {
            // An empty element lets FontSettings apply its defaults instead of reading from null.
            return new FontSettings(style.Element(name) ?? new XElement(name));
        }
    }
}
