/*
 * Tests what happens as the add-in starts and as sheets are copied. Charts stored as worksheet
 * custom properties are migrated by version, and copied sheets get their own ids and self-pointing
 * references. It also covers template renaming, licence handling, web addresses and ribbon image
 * resources. Most tests drive a real Excel instance through interop and store chart settings as
 * space-separated Key:Value text.
 */
using System.Resources;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using RalteTra.ExcelHandlers.WorksheetCopy;
using RalteTra.Helpers;
using RalteTra.Licensing;
using RalteTra.Migration;
using RalteTra.SharePoint;
using RalteTra.VisualizationLogic;
using Xunit;

namespace RalteTra.Tests
{
    public class StartTests
    {
        private static WorkbookClass NewWorkbook()
        {
            return (WorkbookClass)new ApplicationClass().Workbooks.Add();
        }

        /// <summary>
        /// Stores the chart settings as custom property VI1 on the active sheet.
        /// </summary>
        private static WorksheetClass WorksheetWithChart(WorkbookClass workbook, string chartProperties)
        {
            WorksheetClass sheet = workbook.ActiveSheet;
            sheet.CustomProperties.Add("VI1", chartProperties);
            return sheet;
        }

        [Fact]
        public void ChartsOfAnOlderVersionAreMigratedAndStampedWithTheAddinsVersion()
        {
            var workbook = NewWorkbook();
            var sheet = WorksheetWithChart(workbook, "ChartTask:Variance Version:1.0.9");
            var migrations = new Migrations();

            Assert.True(migrations.MigrationNeeded(workbook));
            Assert.False(migrations.CheckIfNewerDocument(workbook));

            // Migration rewrites the stored Version to the add-in's own version and appends a
            // KpiMeaning that the old chart lacked.
            migrations.MigrateToCurrentVersion(workbook);

            Assert.Equal("ChartTask:Variance Version:" + Helpers.Helpers.GetVersion() + " KpiMeaning:PositiveIsGood", (string)sheet.CustomProperties["VI1"].Value);
            // Once stamped with the current version, the chart needs no further migration.
            Assert.False(migrations.MigrationNeeded(workbook));
        }

        [Fact]
        public void AChartOfANewerVersionMakesTheDocumentNewer()
        {
            var workbook = NewWorkbook();
            WorksheetWithChart(workbook, "ChartTask:Variance Version:99.0");

            // A version above the add-in's marks the document as newer, and such a chart is not
            // migrated.
            Assert.True(new Migrations().CheckIfNewerDocument(workbook));
            Assert.False(new Migrations().MigrationNeeded(workbook));
        }

        [Fact]
        public void AChartWithoutAVersionStampIsFromTheFirstVersionAndAWorkbookWithoutChartsNeedsNothing()
        {
            var workbook = NewWorkbook();
            Assert.False(new Migrations().MigrationNeeded(workbook));

            WorksheetWithChart(workbook, "ChartTask:Variance");
            // A chart with no Version key is neither migrated nor treated as newer.
            Assert.False(new Migrations().MigrationNeeded(workbook));
            Assert.False(new Migrations().CheckIfNewerDocument(workbook));
        }

        [Fact]
        public void AStoredKpiMeaningIsKeptAndAMissingOneIsPositiveIsGood()
        {
            // ParseProperties turns the Key:Value text into the lookup that MigrateKpiMeaning
            // reads. A missing key falls back to PositiveIsGood.
            Assert.Equal(KpiMeaning.NegativeIsGood, MigrationHelpers.MigrateKpiMeaning(ChartHelpers.ParseProperties("KpiMeaning:NegativeIsGood")));
            Assert.Equal(KpiMeaning.PositiveIsGood, MigrationHelpers.MigrateKpiMeaning(ChartHelpers.ParseProperties("ChartTask:Variance")));
        }

        [Fact]
        public void ACopyInTheSameWorkbookIsFoundByItsIdAndGetsAnIdOfItsOwn()
        {
            var workbook = NewWorkbook();
            var original = WorksheetWithChart(workbook, "ChartTask:Variance");
            // The last argument hides the name. The name gives the sheet a chart range to carry
            // through the copy.
            original.Names.Add("VI1_Min", "='Sheet1'!$A$1", false);
            WorksheetCopier.SetIdIfMissing(original);
            Assert.NotNull(WorksheetHelpers.GetWorksheetID(original));

            // Copying within the workbook duplicates the sheet's stored id. The lookup from the
            // copy therefore finds the original, Sheet1.
            original.Copy(After: original);
            Worksheet copy = workbook.ActiveSheet;

            Assert.Equal("Sheet1", WorksheetCopier.FindSheetWithTheSameId(copy, workbook).Name);

            // The update gives the copy a new id, so afterwards neither sheet finds a twin.
            new SameWorkbookCopy().UpdateChartsAndPropertes(original, copy, CopyType.CopyInTheSameWorkbook);

            Assert.Null(WorksheetCopier.FindSheetWithTheSameId(copy, workbook));
            Assert.Null(WorksheetCopier.FindSheetWithTheSameId(original, workbook));
        }

        [Fact]
        public void ACopyFromAnotherWorkbookIsPointedAtItself()
        {
            var template = NewWorkbook();
            var source = WorksheetWithChart(template, "ChartTask:Variance");
            var destination = (WorkbookClass)template.Application.Workbooks.Add();
            WorksheetClass copy = destination.ActiveSheet;
            copy.Name = "Report";
            // The name and the series both refer to another workbook, which is what
            // HasForeignReferences detects.
            copy.Names.Add("VI1_Max", "=MAX('[Book1]Sheet1'!VI1_Values)", false);
            Series series = ((ChartObjectsClass)copy.ChartObjects()).Add(0, 0, 100, 100).Chart.SeriesCollection().NewSeries();
            series.Formula = "=SERIES(\"Max\",'[Book1]Sheet1'!VI1_Categories,Report!VI1_Max,1)";

            Assert.True(WorksheetCopier.HasForeignReferences(copy));

            // The update rewrites each foreign workbook-and-sheet prefix to the copy's own sheet.
            // It keeps the chart property unchanged and gives the sheet an id.
            new DifferentWorkbookCopy().UpdateChartsAndPropertes(source, copy, CopyType.CopyInADifferentWorkbook);

            Assert.False(WorksheetCopier.HasForeignReferences(copy));
            Assert.Equal("=MAX('Report'!VI1_Values)", (string)copy.Names.Item("VI1_Max").RefersTo);
            Assert.Equal("=SERIES(\"Max\",'Report'!VI1_Categories,Report!VI1_Max,1)", series.Formula);
            Assert.Equal("ChartTask:Variance", (string)copy.CustomProperties["VI1"].Value);
            Assert.NotNull(WorksheetHelpers.GetWorksheetID(copy));
        }

        [Fact]
        public void ATemplateSheetIsCopiedUnderAFreeNameAndGetsItsNameBack()
        {
            var template = NewWorkbook();
            var destination = (WorkbookClass)template.Application.Workbooks.Add();
            Worksheet templateSheet = template.ActiveSheet;
            // The renamer holds the template sheet together with both workbooks, so it can pick a
            // name that is free and later restore the original.
            var renamer = new WorksheetRenamer(templateSheet, template, destination);

            renamer.Rename();
            // Rename moves the template sheet to a generated name so the copy does not clash on
            // arrival.
            Assert.Equal("RalteTra1", templateSheet.Name);

            templateSheet.Copy(After: destination.ActiveSheet);
            Worksheet copy = destination.ActiveSheet;
            renamer.RestoreName(copy);

            // The destination already has a Sheet1, so the restored name comes out as Sheet1 (2).
            Assert.Equal("Sheet1 (2)", copy.Name);
        }

        [Fact]
        public void AStartedTrialAndTheStoredLicenceAreRefusedSoTheAddinStaysDisabled()
        {
            // Key-file mode stores the code beside the add-in (the test output), not in the user profile.
            LicenseHandler.useLicenseKeyFile = true;
            try
            {
                // Starting a trial stores a licence, which is why the first-run check turns false
                // and the stored code equals the trial code.
                var trial = LicenseHandler.StartTrial();
                var stored = LicenseHandler.GetActiveLicense();

                Assert.False(LicenseHandler.IsFirstTimeRun());
                Assert.Equal(trial.LicenseCode, stored.LicenseCode);
                // The licensing stand-in validates no code.
                Assert.False(LicenseHandler.IsValidLicense(trial));
                Assert.False(LicenseHandler.IsValidLicense(stored));
            }
            finally
            {
                // Removing the stored licence and clearing the static flag keeps this test from
                // leaking into the others.
                LicenseHandler.GetActiveLicense().Remove();
                LicenseHandler.useLicenseKeyFile = false;
            }
        }

        [Fact]
        public void OnlyDocumentsOpenedFromTheWebAreSharePointDocuments()
        {
            // A path with a web scheme counts, and a local drive path does not.
            Assert.True(SharePointImporter.IsWebAddress("https://site/Shared Documents/Sales.xlsx"));
            Assert.False(SharePointImporter.IsWebAddress("C:\\Reports\\Sales.xlsx"));
        }

        [Theory]
        [InlineData("BigIcons", 17, 32)]
        [InlineData("SmallIcons", 33, 16)]
        [InlineData("CommentsIcons", 28, 32)]
        public void TheRibbonsImageListsHoldAnImageForEveryKeyTheDesignerNames(string list, int count, int size)
        {
            // Reads the designer's serialized image streams from the add-in assembly's resources
            // for the named list.
            var resources = new ResourceManager("RalteTra.AddinModule", typeof(UDFs).Assembly);
            var images = new ImageList { ImageStream = (ImageListStreamer)resources.GetObject(list + ".ImageStream") };

            Assert.Equal(count, images.Images.Count);
            Assert.Equal(size, images.ImageSize.Width);
            // Setting a key on the last index fails if fewer images were stored than the designer
            // names.
            images.Images.SetKeyName(count - 1, "last");
        }
    }
}
