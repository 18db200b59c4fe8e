/*
 * Holds a glossary as a list of segments, each with its own terms, and serializes it to XML. A
 * lookup walks the segments and then their terms in list order, and returns the first term whose
 * text matches case-insensitively. The XML form is a Glossary element that holds a Version element
 * and then a GlossarySegments element, which wraps the XML that each segment writes for itself.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using RalteTra.Helpers;

namespace RalteTra.Glossary
{
    public class Glossary
    {
        public readonly List<GlossarySegment> glossarySegments;

        public Glossary(List<GlossarySegment> glossarySegments)
        {
            this.glossarySegments = glossarySegments;
        }

        public Glossary()
        {
            glossarySegments = new List<GlossarySegment>();
        }

        /// <summary>
        /// Both sides are lowercased with the current culture, so "Term" matches "term". Returns
        /// null when nothing matches or there are no segments. Every segment must have a non-null
        /// glossaryTerms list, and highlight must not be null.
        /// </summary>
        public GlossaryTerm GetTermFromName(string highlight)
        {
            foreach (GlossarySegment glossarySegment in glossarySegments)
            {
                foreach (GlossaryTerm glossaryTerm in glossarySegment.glossaryTerms)
                {
                    if (glossaryTerm.term.ToLower().Equals(highlight.ToLower()))
                    {
                        return glossaryTerm;
                    }
                }
            }
            return null;
        }

        public XElement ToXML()
        {
            XElement glossaryXElement = new XElement("Glossary");

            glossaryXElement.Add(new XElement("Version") {Value = Helpers.Helpers.GetVersion()});

            XElement segmentsXElement = new XElement("GlossarySegments");
            glossaryXElement.Add(segmentsXElement);

            foreach (GlossarySegment glossarySegment in glossarySegments)
            {
                segmentsXElement.Add(glossarySegment.ToXML());
            }

            return glossaryXElement;
        }
    }
}
