/*
 * Represents one glossary segment, with a sort order, an alias and a list of terms, and converts
 * it to and from an XElement. Reading falls back to -1 and to an empty alias when values are
 * missing, then builds a term from each GlossaryTerm element under the segment.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using RalteTra.Helpers;

namespace RalteTra.Glossary
{
    public class GlossarySegment
    {
        public System.Collections.Generic.List<GlossaryTerm> glossaryTerms;
        public int sortOrder = 0;
        public string alias;

        /// <summary>
        /// Leaves glossaryTerms null, so it must be assigned before ToXML or
        /// Glossary.GetTermFromName iterate it.
        /// </summary>
        public GlossarySegment()
        {
        }

        public GlossarySegment(XElement segmentXElement)
        {
            sortOrder = XMLHelpers.GetIntValue(segmentXElement, "SortOrder", -1);
            alias = XMLHelpers.GetStringValue(segmentXElement, "Alias", "");
            glossaryTerms = new List<GlossaryTerm>();
            // Descendants is used rather than Elements, so it finds the terms nested inside the
            // GlossaryTerms wrapper that ToXML writes.
            foreach (XElement termXElement in segmentXElement.Descendants("GlossaryTerm"))
            {
                glossaryTerms.Add(new GlossaryTerm(termXElement));
            }
        }

        public XElement ToXML()
        {
            XElement segmentXElement = new XElement("GlossarySegment",
                new XElement("SortOrder", sortOrder),
                new XElement("Alias", alias)
            );
            XElement termsXElement = new XElement("GlossaryTerms");
            foreach (GlossaryTerm glossaryTerm in glossaryTerms)
            {
                termsXElement.Add(glossaryTerm.ToXML());
            }
            segmentXElement.Add(termsXElement);
            return segmentXElement;
        }
    }
}
