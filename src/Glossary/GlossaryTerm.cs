/*
 * Holds one glossary entry: its text, alias, sort order, two colors, a pictogram bitmap and a
 * description. It is built from a GlossaryTerm XML element whose child elements are named after
 * these fields, and written back to one in the same form.
 */
using System.Drawing;
using System.Xml.Linq;
using RalteTra.Helpers;

namespace RalteTra.Glossary
{
    public class GlossaryTerm
    {
        public int sortOrder = 0;
        public string term;
        public string alias;
        public Color primaryColor;
        public Color secondaryColor;
        public Bitmap pictogram;
        public string description;

        public GlossaryTerm()
        {
        }

        public GlossaryTerm(XElement termXElement)
        {
            sortOrder = XMLHelpers.GetIntValue(termXElement, "SortOrder", -1);
            term = XMLHelpers.GetStringValue(termXElement, "Term", "");
            alias = XMLHelpers.GetStringValue(termXElement, "Alias", "");
            // A color is stored as the signed 32-bit ARGB integer. A missing value defaults to -1,
            // which is 0xFFFFFFFF, so FromArgb yields opaque white (alpha, red, green and blue all
            // 255).
            primaryColor = Color.FromArgb(XMLHelpers.GetIntValue(termXElement, "PrimaryColor", -1));
            secondaryColor = Color.FromArgb(XMLHelpers.GetIntValue(termXElement, "SecondaryColor", -1));
            description = XMLHelpers.GetStringValue(termXElement, "Description", "");
        }

        public XElement ToXML()
        {
            return new XElement("GlossaryTerm",
                new XElement("SortOrder", sortOrder),
                new XElement("Term", term),
                new XElement("Alias", alias),
                new XElement("PrimaryColor", primaryColor.ToArgb()),
                new XElement("SecondaryColor", secondaryColor.ToArgb()),
                new XElement("Pictogram", "Pictogram Path"),
                new XElement("Description", description)
            );
        }
    }
}
