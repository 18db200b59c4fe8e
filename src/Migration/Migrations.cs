using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;

namespace RalteTra.Migration
{
    /// <summary>
    /// Compares a document with the add-in's version and brings documents of older versions up to
    /// date. The version stamp of a document is the "Version" entry that every chart keeps in its
    /// "VI&lt;id&gt;" custom property; a chart without one was made by version 1.1.0.
    /// </summary>
    public class Migrations
    {
        private const string FirstVersion = "1.1.0";
        private static readonly Regex ChartPropertyName = new Regex(@"^VI\d+$");

        /// <summary>
        /// Gives the active workbook and worksheet; false when there is no workbook to migrate,
        /// e.g. while a document is in protected view.
        /// </summary>
        public static bool CanApplyMigrations(out _Worksheet worksheet, out Workbook workbook)
        {
            workbook = WorkbookHelpers.GetActiveWorkbook();
            worksheet = WorksheetHelpers.GetActiveWorksheet();
            return workbook != null;
        }

        /// <summary>
        /// True when a chart of the document was made by a newer version of the add-in.
        /// </summary>
        public bool CheckIfNewerDocument(Workbook workbook)
        {
            Version addinVersion = ToVersion(Helpers.Helpers.GetVersion());
            return GetChartProperties(workbook).Any(property => GetDocumentVersion(property) > addinVersion);
        }

        /// <summary>
        /// True when a chart of the document was made by an older version of the add-in.
        /// </summary>
        public bool MigrationNeeded(Workbook workbook)
        {
            Version addinVersion = ToVersion(Helpers.Helpers.GetVersion());
            return GetChartProperties(workbook).Any(property => GetDocumentVersion(property) < addinVersion);
        }

        /// <summary>
        /// Writes the settings older versions left out (the KPI meaning) into every chart's
        /// properties and stamps them with the add-in's version.
        /// </summary>
        public void MigrateToCurrentVersion(Workbook workbook)
        {
            string addinVersion = Helpers.Helpers.GetVersion();
            foreach (CustomProperty property in GetChartProperties(workbook))
            {
                string text = Convert.ToString(property.Value);
                Dictionary<string, string> properties = ChartHelpers.ParseProperties(text) ?? new Dictionary<string, string>();

                text = SetProperty(text, "KpiMeaning", MigrationHelpers.MigrateKpiMeaning(properties).ToString());
                text = SetProperty(text, "Version", addinVersion);
                property.Value = text;
            }
        }

        private static List<CustomProperty> GetChartProperties(Workbook workbook)
        {
            List<CustomProperty> chartProperties = new List<CustomProperty>();
            foreach (object sheet in workbook.Worksheets)
            {
                Worksheet worksheet = sheet as Worksheet;
                if (worksheet == null)
                    continue;

                foreach (CustomProperty property in worksheet.CustomProperties)
                {
                    if (ChartPropertyName.IsMatch(property.Name))
                        chartProperties.Add(property);
                }
            }
            return chartProperties;
        }

        private static Version GetDocumentVersion(CustomProperty property)
        {
            string version;
            Dictionary<string, string> properties = ChartHelpers.ParseProperties(Convert.ToString(property.Value));
            if (properties == null || !properties.TryGetValue("Version", out version))
                version = FirstVersion;
            return ToVersion(version);
        }

        /// <summary>
        /// Missing parts count as 0, so "1.1.0" equals "1.1.0.0". A stamp that is not a version
        /// counts as the first version.
        /// </summary>
        private static Version ToVersion(string text)
        {
            Version version;
            if (!Version.TryParse(text, out version))
                version = Version.Parse(FirstVersion);
            return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }

        /// <summary>
        /// Replaces the value of "key:value" in the space-separated property text, or appends the
        /// pair when the key is missing.
        /// </summary>
        private static string SetProperty(string text, string key, string value)
        {
            Regex pair = new Regex(@"(?<=^| )" + key + @":\S*");
            if (pair.IsMatch(text))
                return pair.Replace(text, key + ":" + value, 1);
            return text.Length == 0 ? key + ":" + value : text + " " + key + ":" + value;
        }
    }
}
