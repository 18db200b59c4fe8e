/*
 * Tests the export helpers. These cover reusing and sizing the PowerPoint presentation, pasting
 * onto new slides, fitting a size onto a slide, and the mark and formula constants of a static
 * Excel copy. GetPresentation takes the application and presentation by ref and writes the one it
 * returns back into them.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using RalteTra.Exporting;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace RalteTra.Tests
{
    public class ExportTests
    {
        [Fact]
        public void ThePresentationIsReusedUntilItIsClosed()
        {
            PowerPoint.Application application = new PowerPoint.ApplicationClass();
            PowerPoint.Presentation presentation = null;

            // On this first call the presentation is null, so one is opened and stored back
            // through the ref.
            var first = PowerPointExporter.GetPresentation(ref application, ref presentation, SlideSize.Standard);
            var second = PowerPointExporter.GetPresentation(ref application, ref presentation, SlideSize.Widescreen);

            Assert.Same(first, second);
            Assert.Equal(1, application.Presentations.Count);
            // The second call keeps the open presentation but still applies the widescreen size,
            // 960 wide against 720 for standard.
            Assert.Equal(960f, second.PageSetup.SlideWidth);

            first.Close();
            // Once the presentation is closed, the stored one is replaced by a new presentation at
            // the requested size.
            var third = PowerPointExporter.GetPresentation(ref application, ref presentation, SlideSize.Standard);

            Assert.NotSame(first, third);
            Assert.Same(third, presentation);
            Assert.Equal(720f, third.PageSetup.SlideWidth);
        }

        [Fact]
        public void EachExportAddsASlideWithThePasteLinkedOrNotAndCentred()
        {
            PowerPoint.Application application = new PowerPoint.ApplicationClass();
            PowerPoint.Presentation presentation = null;
            PowerPointExporter.GetPresentation(ref application, ref presentation, SlideSize.Standard);

            PowerPointExporter.PasteOnNewSlide(presentation, false);
            PowerPointExporter.PasteOnNewSlide(presentation, true);

            Assert.Equal(2, presentation.Slides.Count);
            // Slides is 1-based, so [1] is the first export (the plain paste) and [2] is the
            // linked one.
            var picture = presentation.Slides[1].Shapes.Cast<PowerPoint.ShapeClass>().Single();
            var linked = presentation.Slides[2].Shapes.Cast<PowerPoint.ShapeClass>().Single();
            Assert.False(picture.Linked);
            Assert.True(linked.Linked);
            // The picture is centred on a 720 by 540 slide, each margin being half of the unused
            // space.
            Assert.Equal((720 - picture.Width) / 2, picture.Left);
            Assert.Equal((540 - picture.Height) / 2, picture.Top);
        }

        [Fact]
        public void ALargeObjectIsShrunkToTheSlide()
        {
            var bounds = PowerPointExporter.FitOnSlide(new System.Drawing.SizeF(1440, 540), new System.Drawing.SizeF(720, 540));
            // 1440 by 540 is scaled by 720 / 1440 = 0.5 to 720 by 270, then centred vertically at
            // (540 - 270) / 2 = 135.
            Assert.Equal(new[] { 0f, 135f, 720f, 270f }, new[] { bounds.Left, bounds.Top, bounds.Width, bounds.Height });

            var small = PowerPointExporter.FitOnSlide(new System.Drawing.SizeF(100, 40), new System.Drawing.SizeF(720, 540));
            // A size that already fits is only centred, not enlarged: (720 - 100) / 2 = 310 and
            // (540 - 40) / 2 = 250.
            Assert.Equal(new[] { 310f, 250f, 100f, 40f }, new[] { small.Left, small.Top, small.Width, small.Height });
        }

        [Fact]
        public void AStaticCopyIsRecognisedByItsMark()
        {
            var workbook = (WorkbookClass)new ApplicationClass().Workbooks.Add();
            Assert.False(StaticExcelExporter.IsStaticExportDocument(workbook));

            // The workbook-level name is the mark; a null workbook is reported as not a static
            // copy.
            workbook.Names.Add(StaticExcelExporter.StaticExportName, "=TRUE", false);

            Assert.True(StaticExcelExporter.IsStaticExportDocument(workbook));
            Assert.False(StaticExcelExporter.IsStaticExportDocument(null));
        }

        [Fact]
        public void CalculatedValuesBecomeFormulaConstants()
        {
            // A 2-D array becomes an array constant with commas between columns and semicolons
            // between rows. Text is quoted, true becomes TRUE and the #N/A error code becomes
            // #N/A.
            Assert.Equal("{1.5,\"a\";TRUE,#N/A}", StaticExcelExporter.ToConstant(new object[,] { { 1.5, "a" }, { true, -2146826246 } }));
            Assert.Equal("-3", StaticExcelExporter.ToConstant(-3.0));
            // Quotes inside text are doubled, as Excel formulas require.
            Assert.Equal("\"say \"\"hi\"\"\"", StaticExcelExporter.ToConstant("say \"hi\""));
        }
    }
}
