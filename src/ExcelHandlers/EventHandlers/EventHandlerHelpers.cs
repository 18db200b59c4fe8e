/*
 * Shared helpers for the worksheet and workbook event handlers. One group removes hidden add-in
 * names that are still scoped to the workbook after a sheet is deleted; it temporarily renames
 * sheet-scoped names with the same base name so the workbook name can be deleted. Another group
 * loads styles, the ribbon style combo, charts, reports and ratios into
 * AddinModule.CurrentInstance. LoadStyles has to set defaultStyle before LoadStyleCombo reads it.
 * The rest hides or reshows settings forms, unhooks chart events and enables or disables the
 * add-in for the current document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Standards;
using System.Windows.Forms;

namespace RalteTra.ExcelHandlers.EventHandlers
{
    class EventHandlerHelpers
    {
        public static void DeleteWorkbookNamesFromTheDeletedWorksheet()
        {
            // Calculation and screen updating are turned off only when something will be deleted,
            // while the finally block restores them and releases the workbook on every exit,
            // including the early return and a logged exception.
            ExcelState excelState = new ExcelState();
            Workbook workbook = null;
            try
            {
                workbook = WorkbookHelpers.GetActiveWorkbook();
                if (workbook == null)
                    return;

                if (ShouldDeleteAnyWorkbookNames(workbook))
                {
                    excelState.DisableCalulationsAndScreenUpdating();
                    DeleteWorkbookNamesFromTheWorkbook(workbook);
                }
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Problem when deleting workbook names: " + Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                excelState.RestoreCalculationsAndScreenUpdating();
                Helpers.Helpers.ReleaseComObject(workbook);
            }
        }

        private static bool ShouldDeleteAnyWorkbookNames(Workbook wb)
        {
            // Names is a 1-based COM collection, walked from Count down to 1; the first matching
            // name ends the check.
            for (int i = wb.Names.Count; i > 0; i--)
            {
                if (ShouldDeleteTheWorkbookName(wb.Names.Item(i)))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Works in two passes: it first collects the names to delete and the add-in's sheet-scoped
        /// names, both keyed by Name, then deletes. A duplicate key makes Dictionary.Add throw and
        /// ends the whole call.
        /// </summary>
        public static void DeleteWorkbookNamesFromTheWorkbook(Workbook wb)
        {
            int workbookNameCount = wb.Names.Count;
            Dictionary<string, Name> workbookNames = new Dictionary<string, Name>();
            Dictionary<string, Name> worksheetNames = new Dictionary<string, Name>();
            for (int j = workbookNameCount; j > 0; j--)
            {
                Name name = wb.Names.Item(j);
                bool isWorkbookName = false;
                try
                {
                    isWorkbookName = name.Parent is Workbook;
                }
                catch
                {
                    // just to catch weird error sometimes excel doesn't want to respond....
                    continue;
                }

                if (isWorkbookName)
                {
                    if (ShouldDeleteTheWorkbookName(name))
                        workbookNames.Add(name.Name, name);
                }
                else if (IsZebraName(name))
                    worksheetNames.Add(name.Name, name);
            }

            foreach (var keyValuePair in workbookNames)
            {
                // Example: for workbook name RE3_x and sheet names Sheet1!RE3_x and Sheet2!RE3_x,
                // the sheet names become RE3_x__ZBI_Temp_0 and RE3_x__ZBI_Temp_1, the workbook
                // name is deleted, and both are renamed back to RE3_x.
                string workbookName = keyValuePair.Key; 
                
                List<Name> worksheetNamesWithTheSameName = GetWorksheetNamesWithTheSameName(workbookName, worksheetNames);
                // changes worksheet names so that workbook names can be deleted (if there are worksheet names with the same name)
                for (int j = 0; j < worksheetNamesWithTheSameName.Count; j++)
                    worksheetNamesWithTheSameName[j].Name = workbookName + "__ZBI_Temp_" + j;
                        
                LogHelper.Write(DebugLogger.LogOutput.CurrentDevelopment, "Deleting workbook name: " + workbookName);
                keyValuePair.Value.Delete();

                for (int j = 0; j < worksheetNamesWithTheSameName.Count; j++)
                    worksheetNamesWithTheSameName[j].Name = workbookName;
            }

            // The COM references collected in both dictionaries are released once all deletions
            // are done.
            foreach (Name name in workbookNames.Values)
                Helpers.Helpers.ReleaseComObject(name);
            foreach (Name name in worksheetNames.Values)
                Helpers.Helpers.ReleaseComObject(name);
        }

        private static List<Name> GetWorksheetNamesWithTheSameName(string workbookName, Dictionary<string, Name> worksheetNames)
        {
            List<Name> namesWithSameName = new List<Name>();

            foreach (var keyValuePair in worksheetNames)
            {
                // Sheet-scoped names come as Sheet!Name, so only the part after the first '!' is
                // compared; keys without '!' are skipped.
                int exclamationMarkIndex = keyValuePair.Key.IndexOf('!');
                if (exclamationMarkIndex == -1)
                    continue;
                
                if (keyValuePair.Key.Substring(exclamationMarkIndex + 1) == workbookName)
                    namesWithSameName.Add(keyValuePair.Value);
            }

            return namesWithSameName;
        }

        /* there can be multiple workbook names in the file */
        private static bool ShouldDeleteTheWorkbookName(Name name)
        {
            try
            {
                // Any COM error while reading the name counts as "keep it", so names that cannot
                // be read are never deleted.
                return (name.Visible == false && name.Parent is Workbook && Helpers.Helpers.IsZebraName(name));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsZebraName(Name name)
        {
            // The pattern is unanchored and case-insensitive, so hidden names such as re12_Sales
            // or Sheet1!VI3_x match; a name containing ZebraID matches even when visible.
            Regex regex = new Regex(@"(VI|RE)\d+_", RegexOptions.IgnoreCase);
            if (name.Visible == false && regex.IsMatch(name.Name))
                return true;
            else if (name.Name.Contains("ZebraID"))
                return true;
            else
                return false;
        }

        public static void LoadSettings()
        {
            LoadStyles();

            // MissingStyles starts empty on each load, after the styles themselves have been read.
            AddinModule.CurrentInstance.MissingStyles = new List<string>();
            AddinModule.CurrentInstance.scenarioAliases = StyleHelpers.LoadScenarioAliases();

            AddinModule.CurrentInstance.visualizations = ChartHelpers.LoadCharts(true, true);
            // Reset to -1 so the next command-bar update treats the first report selection as new.
            AddinModule.CurrentInstance.lastSelectedReport = -1;

            AddinModule.CurrentInstance.reports = ReportHelpers.LoadReports(true);

            AddinModule.CurrentInstance.ratios = ReportHelpers.LoadRatios();
        }

        public static void LoadStyles()
        {
            AddinModule.CurrentInstance.Styles = StyleHelpers.LoadStyleFile();

            string LastStyle = AddinModule.CurrentInstance.userSettings.LastStyle;
            AddinModule.CurrentInstance.defaultStyle = null;
            // Picks the style whose Name equals the user's LastStyle; with no match it falls back
            // to the first style and stores that name as LastStyle, so Styles has to hold at least
            // one entry.
            foreach (Standards.Style style in AddinModule.CurrentInstance.Styles)
            {
                if (style.Name == LastStyle)
                {
                    AddinModule.CurrentInstance.defaultStyle = style;
                    break;
                }
            }

            if (AddinModule.CurrentInstance.defaultStyle == null)
            {
                AddinModule.CurrentInstance.defaultStyle = AddinModule.CurrentInstance.Styles[0];
                AddinModule.CurrentInstance.userSettings.LastStyle = AddinModule.CurrentInstance.defaultStyle.Name;
            }

            // Styles are saved and the combo rebuilt after defaultStyle is settled, because
            // LoadStyleCombo selects that style.
            StyleHelpers.SaveStyles();
            LoadStyleCombo();
        }

        public static void LoadGlossary()
        {
            AddinModule.CurrentInstance.Glossary = GlossaryHelpers.LoadGlossary();
        }

        public static void LoadStyleCombo()
        {
            AddinModule.CurrentInstance.DefaultStyleCombo.Items.Clear();

            int i = 0;
            int defaultIndex = 0;
            // Example: with styles A, B and C and default B, the combo gets three items and index
            // 1 is selected; when no style matches, the index stays 0.
            foreach (Standards.Style style in AddinModule.CurrentInstance.Styles)
            {
                AddinModule.CurrentInstance.DefaultStyleCombo.Items.Add(new AddinExpress.MSO.ADXRibbonItem()
                {
                    Caption = style.Name,
                    Id = style.Name
                });

                if ((AddinModule.CurrentInstance.defaultStyle != null) && style.Name == AddinModule.CurrentInstance.defaultStyle.Name)
                {
                    defaultIndex = i;
                }

                i++;
            }

            AddinModule.CurrentInstance.DefaultStyleCombo.SelectedItemIndex = defaultIndex;
        }

        public static void StopTutorialIfNeeded()
        {
            if (Helpers.Helpers.IsTutorialStarted(AddinModule.CurrentInstance.tutorialController))
            {
                AddinModule.CurrentInstance.tutorialController.StopTutorial();
            }
        }

        public static void HideReportSettingsFormsIfNeeded()
        {
            if (AddinModule.CurrentInstance.reportSettingsButtons != null)
            {
                AddinModule.CurrentInstance.reportSettingsButtons.HideForms();
                AddinModule.CurrentInstance.reportSettingsButtons = null;
            }
        }

        public static void HideChartSettingsFormsIfNeeded()
        {
            VisualizationLogic.Chart chart = ChartHelpers.GetActiveChart();
            if (chart != null)
            {
                // An active chart may have no settings buttons shown yet.
                chart.chartSettingsButtons?.HideForms();
                chart.chartSettingsButtons = null;
            }
        }

        public static void ReshowChartSettingsFormsIfNeeded()
        {
            VisualizationLogic.Chart chart = ChartHelpers.GetActiveChart();
            if (chart != null)
            {
                // The old buttons reference is dropped without hiding its forms, then the chart's
                // position is reset and its icons are shown again.
                chart.chartSettingsButtons = null;
                chart.ResetPosition();
                chart.ShowSettingsIcons(AddinModule.CurrentInstance.tutorialController, false);
            }
        }


        public static void UnhookChartEvents()
        {
            foreach (VisualizationLogic.Chart chart in AddinModule.CurrentInstance.visualizations.Values)
            {
                // Charts whose chart field is null are skipped.
                if (chart.chart != null)
                {
                    chart.UnhookEvents();
                }
            }
        }

        public static void CheckForNewerVersionSharePointStaticFileAndFullscreen(Workbook workbook)
        {
            AddinModule.CurrentInstance.IsNewerDocument = new RalteTra.Migration.Migrations().CheckIfNewerDocument(workbook);
            AddinModule.CurrentInstance.IsSharePointDocument =
                RalteTra.SharePoint.SharePointImporter.IsSharePointDocument();
            AddinModule.CurrentInstance.IsStaticExportDocument =
                RalteTra.Exporting.StaticExcelExporter.IsStaticExportDocument(workbook);
            // A newer document or a static export disables the add-in's features; any other
            // document disables events and then enables the add-in. In both cases the full-screen
            // toolbar is then closed if it is visible.
            if (AddinModule.CurrentInstance.IsNewerDocument || AddinModule.CurrentInstance.IsStaticExportDocument)
            {
                // if this is a newer document or a static export -> disable the add-in's features
                AddinModule.CurrentInstance.DisableZebra();
            }
            else
            {
                AddinModule.CurrentInstance.DisableEvents();
                AddinModule.CurrentInstance.EnableZebra();
            }

            CloseFullscreenModeIfNeeded();
        }

        public static void CloseFullscreenModeIfNeeded()
        {
            // A null toolbar yields false through GetValueOrDefault, so nothing is closed.
            if ((AddinModule.CurrentInstance.fullScreenToolbar?.IsVisible).GetValueOrDefault(false))
            {
                AddinModule.CurrentInstance.fullScreenToolbar.CloseToolbar();
            }
        }

    }
}
