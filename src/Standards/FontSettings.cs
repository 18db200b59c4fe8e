/*
 * Holds the font, size, weight, slant and colour of one kind of text and moves them to and from
 * XML. ToXML writes the same element names the XML constructor reads, and an element that is
 * missing falls back to a default.
 */
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;
using RalteTra.Helpers;

namespace RalteTra.Standards
{
    /// <summary>
    /// The font of one kind of text of a style (chart title, labels, axes, comments, report title,
    /// report message). Only the font's family is used; the point size is Size.
    /// </summary>
    public class FontSettings
    {
        public Font Font { get; set; }
        public int Size { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public Color Color { get; set; }

        public FontSettings(Font font, int size, bool isBold, bool isItalic, Color color)
        {
            Font = font;
            Size = size;
            IsBold = isBold;
            IsItalic = isItalic;
            Color = color;
        }

        public FontSettings(XElement fontSettings)
        {
            var family = fontSettings.GetStringValue("Font", null);
            // Only the family matters, so the Font is built at a fixed 10 points. With no Font
            // element, Font stays null and ToXML then writes no Font element.
            Font = family == null ? null : new Font(family, 10);
            // A missing Size gives 10 points.
            Size = fontSettings.GetIntValue("Size", 10);
            IsBold = fontSettings.GetBoolValue("IsBold");
            IsItalic = fontSettings.GetBoolValue("IsItalic");
            // The colour is stored as a signed ARGB integer, and a missing element gives opaque
            // black.
            Color = Color.FromArgb(fontSettings.GetIntValue("Color", Color.Black.ToArgb()));
        }

        public XElement ToXML(string elementName)
        {
            var fontSettings = new XElement(elementName);
            if (Font != null)
            {
                fontSettings.Add(new XElement("Font", Font.Name));
            }
            fontSettings.Add(
                new XElement("Size", Size.ToString(CultureInfo.InvariantCulture)),
                new XElement("IsBold", IsBold),
                new XElement("IsItalic", IsItalic),
                new XElement("Color", Color.ToArgb().ToString(CultureInfo.InvariantCulture)));
            return fontSettings;
        }
    }
}
