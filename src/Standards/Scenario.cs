using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using RalteTra.Helpers;

namespace RalteTra.Standards
{
    /// <summary>
    /// How a style draws one scenario (previous year, actual, forecast or target): its colour, the
    /// fill pattern and border of its columns, its line and scenario-axis patterns and weights,
    /// its marker, and the column headers (aliases) recognised as this scenario.
    /// </summary>
    public class Scenario
    {
        /// <summary>
        /// The fill of the scenario's columns. The style editor uses the value as the combo index.
        /// </summary>
        public enum Pattern
        {
            SolidColor,
            DenseStripes,
            MediumStripes,
            WideStripes,
            Empty
        }

        /// <summary>
        /// The scenario's line. The style editor uses the value as the combo index.
        /// </summary>
        public enum LinePattern
        {
            SolidLine,
            DoubleLine,
            RoundDot,
            SquareDot,
            DashLine
        }

        /// <summary>
        /// The scenario's marker. The style editor uses the value as the combo index.
        /// </summary>
        public enum Shape
        {
            Circle,
            Rhombus,
            Square,
            TriangleUp,
            Dash
        }

        public Color color;
        public float border;
        public Pattern pattern;
        public LinePattern linePattern;
        public float lineWeight;
        public LinePattern semanticAxisPattern;
        public float semanticAxisWeight;
        public Shape markerShape;
        public List<string> aliases;

        public Scenario(XElement scenario)
        {
            color = Color.FromArgb(scenario.GetIntValue("Color", Color.Black.ToArgb()));
            border = scenario.GetFloatValue("Border");
            pattern = ParseEnum(scenario, "Pattern", Pattern.SolidColor);
            linePattern = ParseEnum(scenario, "LinePattern", LinePattern.SolidLine);
            lineWeight = scenario.GetFloatValue("LineWeight", 1);
            semanticAxisPattern = ParseEnum(scenario, "SemanticAxisPattern", LinePattern.SolidLine);
            semanticAxisWeight = scenario.GetFloatValue("SemanticAxisWeight", 1);
            markerShape = ParseEnum(scenario, "MarkerShape", Shape.Circle);
            aliases = scenario.Element("Aliases")?.Elements("Alias").Select(a => a.Value).ToList() ?? new List<string>();
        }

        /// <summary>
        /// The same as assigning pattern; the pattern control calls it after choosing a fill.
        /// </summary>
        public void SetPattern(Pattern newPattern)
        {
            pattern = newPattern;
        }

        public XElement ToXML(string elementName)
        {
            return new XElement(elementName,
                new XElement("Color", color.ToArgb().ToString(CultureInfo.InvariantCulture)),
                new XElement("Border", border.ToString(CultureInfo.InvariantCulture)),
                new XElement("Pattern", pattern),
                new XElement("LinePattern", linePattern),
                new XElement("LineWeight", lineWeight.ToString(CultureInfo.InvariantCulture)),
                new XElement("SemanticAxisPattern", semanticAxisPattern),
                new XElement("SemanticAxisWeight", semanticAxisWeight.ToString(CultureInfo.InvariantCulture)),
                new XElement("MarkerShape", markerShape),
                new XElement("Aliases", aliases.Select(a => new XElement("Alias", a))));
        }

        private static T ParseEnum<T>(XElement scenario, string name, T defaultValue) where T : struct
        {
            return (T)Enum.Parse(typeof(T), scenario.GetStringValue(name, defaultValue.ToString()));
        }
    }
}
