using System.IO;
using System.Linq;
using System.Xml.Linq;
using RalteTra.Glossary;

namespace RalteTra.Helpers
{
    /// <summary>
    /// The glossary, kept as Glossary.xml in the add-in's local app-data folder. Without that file
    /// the glossary is empty.
    /// </summary>
    public static class GlossaryHelpers
    {
        private const string GlossaryFileName = "Glossary.xml";

        public static Glossary.Glossary LoadGlossary()
        {
            return LoadGlossary(GetGlossaryFilePath());
        }

        internal static Glossary.Glossary LoadGlossary(string path)
        {
            if (!File.Exists(path))
            {
                return new Glossary.Glossary();
            }
            var segments = XElement.Load(path).Element("GlossarySegments")?.Elements("GlossarySegment")
                .Select(s => new GlossarySegment(s)).ToList();
            return segments == null ? new Glossary.Glossary() : new Glossary.Glossary(segments);
        }

        /// <summary>
        /// Writes the add-in's glossary to the glossary file.
        /// </summary>
        public static void SaveGlossary()
        {
            SaveGlossary(AddinModule.CurrentInstance.Glossary, GetGlossaryFilePath());
        }

        internal static void SaveGlossary(Glossary.Glossary glossary, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            glossary.ToXML().Save(path);
        }

        private static string GetGlossaryFilePath()
        {
            return Path.Combine(FilesystemHelpers.GetLocalAppDataFolderForAddin(), GlossaryFileName);
        }
    }
}
