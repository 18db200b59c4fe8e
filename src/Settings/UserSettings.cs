using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using RalteTra.Exporting;
using RalteTra.Helpers;

namespace RalteTra.Settings
{
    /// <summary>
    /// The user's settings and getting-started progress. They are kept as UserSettings.xml in the
    /// add-in's local app-data folder and written again on every change, so a change sticks across
    /// starts. A missing or damaged file gives the defaults.
    /// </summary>
    public class UserSettings
    {
        private const string FileName = "UserSettings.xml";

        private readonly string filePath;
        private string language = "en-US";
        private string lastStyle = string.Empty;
        private SlideSize slideSize = SlideSize.Standard;
        private bool notifiedAboutExpiry;
        private bool debugLogging;

        public GettingStarted.GettingStarted gettingStarted;

        public UserSettings()
            : this(Path.Combine(FilesystemHelpers.GetLocalAppDataFolderForAddin(), FileName))
        {
        }

        public UserSettings(string filePath)
        {
            this.filePath = filePath;
            XElement settings = null;
            try
            {
                if (File.Exists(filePath))
                    settings = XElement.Load(filePath);
            }
            catch (XmlException)
            {
                // A file that can't be parsed is read as a missing one.
            }
            if (settings == null)
            {
                gettingStarted = new GettingStarted.GettingStarted(Save);
                return;
            }
            language = XMLHelpers.GetStringValue(settings, "Language", language);
            lastStyle = XMLHelpers.GetStringValue(settings, "LastStyle", lastStyle);
            slideSize = (SlideSize)Enum.Parse(typeof(SlideSize), XMLHelpers.GetStringValue(settings, "SlideSize", slideSize.ToString()));
            notifiedAboutExpiry = XMLHelpers.GetBoolValue(settings, "NotifiedAboutExpiry", notifiedAboutExpiry);
            debugLogging = XMLHelpers.GetBoolValue(settings, "DebugLogging", debugLogging);
            gettingStarted = settings.Element("GettingStarted") != null
                ? new GettingStarted.GettingStarted(settings, Save)
                : new GettingStarted.GettingStarted(Save);
        }

        /// <summary>
        /// The language of the ribbon and windows, as a culture name such as "en-US".
        /// </summary>
        public string Language
        {
            get { return language; }
            set
            {
                language = value;
                Save();
            }
        }

        /// <summary>
        /// The name of the default style.
        /// </summary>
        public string LastStyle
        {
            get { return lastStyle; }
            set
            {
                lastStyle = value;
                Save();
            }
        }

        public SlideSize SlideSize
        {
            get { return slideSize; }
            set
            {
                slideSize = value;
                Save();
            }
        }

        public bool NotifiedAboutExpiry
        {
            get { return notifiedAboutExpiry; }
            set
            {
                notifiedAboutExpiry = value;
                Save();
            }
        }

        public bool DebugLogging
        {
            get { return debugLogging; }
            set
            {
                debugLogging = value;
                Save();
            }
        }

        /// <summary>
        /// Starts the getting-started tutorials over: every tutorial counts as not done.
        /// </summary>
        public void ResetGettingStarted()
        {
            gettingStarted = new GettingStarted.GettingStarted(Save);
            Save();
        }

        public void Save()
        {
            var settings = new XElement("UserSettings",
                new XElement("Version", Helpers.Helpers.GetVersion()),
                new XElement("Language", language),
                new XElement("LastStyle", lastStyle),
                new XElement("SlideSize", slideSize),
                new XElement("NotifiedAboutExpiry", notifiedAboutExpiry),
                new XElement("DebugLogging", debugLogging),
                gettingStarted.ToXML());
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            settings.Save(filePath);
        }
    }
}
