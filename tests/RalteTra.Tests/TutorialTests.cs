/*
 * Tests the getting-started tutorial progress. It checks which flags persist to XML and which last
 * one session, how follow-up tours depend on earlier ones, and when the save callback fires. It
 * also tests how demo sheets and workbooks are recognised from custom properties and hidden names.
 */
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.GettingStarted;
using Xunit;

namespace RalteTra.Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// Adds each name and value pair as a custom property on a fresh sheet. An odd count reads
        /// past the array.
        /// </summary>
        private static WorksheetClass Sheet(params string[] nameValuePairs)
        {
            var workbook = (WorkbookClass)new ApplicationClass().Workbooks.Add();
            WorksheetClass sheet = workbook.ActiveSheet;
            for (var i = 0; i < nameValuePairs.Length; i += 2)
            {
                sheet.CustomProperties.Add(nameValuePairs[i], nameValuePairs[i + 1]);
            }
            return sheet;
        }

        [Fact]
        public void CompletedFlagsSurviveTheXmlRoundTripAndSessionFlagsDoNot()
        {
            var saves = 0;
            // The callback counts how often the progress asks to be saved.
            var progress = new GettingStarted.GettingStarted(() => saves++);
            progress.CompleteWelcomeTutorial();
            progress.CompleteFirstChartTutorial();
            progress.CompleteEmbeddedChartTutorial();
            progress.SkipChartStylesTutorial();
            progress.CompleteInsertMoveChartTutorial();
            // Only three of the five calls ask for a save.
            Assert.Equal(3, saves);

            // The loading constructor reads from a parent settings element, so the saved XML is
            // wrapped in one.
            var loaded = new GettingStarted.GettingStarted(new XElement("Settings", progress.ToXML()), () => { });

            Assert.False(loaded.ShouldShowWelcomeTutorial());
            Assert.False(loaded.ShouldShowEmbeddedChartTutorial());
            Assert.True(loaded.ShouldShowExportToPowerPointTutorial());
            // The skipped styles tour and the insert-move step do not survive the reload, so both
            // are held for the session only.
            Assert.True(loaded.ShouldShowChartStylesTutorial());
            Assert.False(loaded.InsertMoveChartCompleted);
        }

        [Fact]
        public void SettingsWithoutProgressStartFromTheBeginning()
        {
            // With no progress element, every tour starts as not done.
            var loaded = new GettingStarted.GettingStarted(new XElement("Settings"), () => { });

            Assert.True(loaded.ShouldShowWelcomeTutorial());
            Assert.True(loaded.ShouldShowFirstChartTutorial());
        }

        [Fact]
        public void FollowUpTutorialsWaitForTheFirstChartAndHideWhenSkipped()
        {
            var progress = new GettingStarted.GettingStarted(() => { });
            // The absolute-format tour waits until the first chart tour is completed.
            Assert.False(progress.ShouldShowAbsoluteFormatTutorial());

            progress.CompleteFirstChartTutorial();
            Assert.True(progress.ShouldShowAbsoluteFormatTutorial());

            progress.SkipAbsoluteFormatTutorial();
            Assert.False(progress.ShouldShowAbsoluteFormatTutorial());
            // Skipping the absolute-format tour hides it and makes the update-values tour show.
            Assert.True(progress.ShouldShowUpdateChartValuesTutorial());
        }

        [Fact]
        public void MoveChartNeedsTheInsertStepAndExportNeedsTheEmbeddedChartCompleted()
        {
            var progress = new GettingStarted.GettingStarted(() => { });
            Assert.False(progress.ShouldShowMoveChartTutorial());
            progress.CompleteInsertMoveChartTutorial();
            Assert.True(progress.ShouldShowMoveChartTutorial());

            progress.SkipEmbeddedChartTutorial();
            // A skipped embedded-chart tour does not unlock the export tour. Only completing it
            // does.
            Assert.False(progress.ShouldShowExportToPowerPointTutorial());
            progress.CompleteEmbeddedChartTutorial();
            Assert.True(progress.ShouldShowExportToPowerPointTutorial());
        }

        [Fact]
        public void SkippingTimeAndStructureCompletesItWithoutASave()
        {
            var saves = 0;
            var progress = new GettingStarted.GettingStarted(() => saves++);

            progress.SkipTimeAndStructureTutorial();

            Assert.False(progress.ShouldShowTimeAndStructureTutorial());
            Assert.Equal(0, saves);
            // The skip is written to XML as completed, even though the save callback never ran.
            Assert.Equal("True", progress.ToXML().Element("TimeAndStructureCompleted").Value);
        }

        [Fact]
        public void DemoPropertiesGiveTheSheetsToursInTheirOrder()
        {
            // The property names use mixed case and include one with another prefix and one with
            // no suffix.
            var sheet = Sheet("RALTETRADEMO_STYLES", "3", "RalteTraDemo_FirstChart", "1", "OTHER_WELCOME", "0",
                "RALTETRADEMO", "5", "RALTETRADEMO_ABSOLUTEFORMAT", "2");

            // Only names with the demo prefix and a suffix are kept, in either case. They are
            // ordered by their numeric values 1, 2, 3 and returned as upper-case suffixes.
            Assert.Equal(new[] { "FIRSTCHART", "ABSOLUTEFORMAT", "STYLES" }, TutorialHelpers.LoadTutorialsToPerform(sheet).ToArray());
            // Anything that is not a worksheet yields an empty list.
            Assert.Empty(TutorialHelpers.LoadTutorialsToPerform("not a sheet"));
        }

        [Fact]
        public void OnlyHiddenDemoNamesMarkADemoWorkbook()
        {
            var workbook = (WorkbookClass)new ApplicationClass().Workbooks.Add();
            // A visible name that only starts with the demo prefix does not mark the workbook.
            workbook.Names.Add("RALTETRADEMO_SALES", "=1");
            Assert.False(TutorialHelpers.IsDemoWorkbook(workbook));

            // The hidden flag name marks a demo workbook, but a getting-started demo also needs
            // its own hidden name.
            workbook.Names.Add("RALTETRADEMO", "=TRUE", false);
            Assert.True(TutorialHelpers.IsDemoWorkbook(workbook));
            Assert.False(TutorialHelpers.IsGettingStartedDemoWorkbook(workbook));

            workbook.Names.Add("RALTETRADEMO_GETTINGSTARTED", "=TRUE", false);
            Assert.True(TutorialHelpers.IsGettingStartedDemoWorkbook(workbook));
        }
    }
}
