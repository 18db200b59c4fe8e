using System;
using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace RalteTra.Exporting
{
    /// <summary>
    /// Puts the selected chart, report or cells on a new slide of the presentation the add-in
    /// exports to: as a picture, or linked to the workbook so the slide follows the data. The
    /// presentation is kept (AddinModule.powerPointApp/powerPointPresentation) until the user
    /// starts a new one, or closes it.
    /// </summary>
    public class PowerPointExporter : IExport
    {
        private readonly bool withLinks;
        private readonly SlideSize slideSize;

        public PowerPointExporter(bool withLinks, SlideSize slideSize)
        {
            this.withLinks = withLinks;
            this.slideSize = slideSize;
        }

        public void Export(Excel.Chart chart)
        {
            if (withLinks)
            {
                chart.ChartArea.Copy();
            }
            else
            {
                chart.CopyPicture(XlPictureAppearance.xlScreen, XlCopyPictureFormat.xlPicture, XlPictureAppearance.xlScreen);
            }
            PasteOnNewSlide(withLinks);
        }

        /// <summary>
        /// A group of charts can't be linked, so it always goes as a picture.
        /// </summary>
        public void Export(GroupObject group)
        {
            group.CopyPicture(XlPictureAppearance.xlScreen, XlCopyPictureFormat.xlPicture);
            PasteOnNewSlide(false);
        }

        public void Export(Range range)
        {
            if (withLinks)
            {
                range.Copy();
            }
            else
            {
                range.CopyPicture(XlPictureAppearance.xlScreen, XlCopyPictureFormat.xlPicture);
            }
            PasteOnNewSlide(withLinks);
        }

        private void PasteOnNewSlide(bool link)
        {
            var application = AddinModule.CurrentInstance.powerPointApp;
            var presentation = AddinModule.CurrentInstance.powerPointPresentation;
            GetPresentation(ref application, ref presentation, slideSize);
            AddinModule.CurrentInstance.powerPointApp = application;
            AddinModule.CurrentInstance.powerPointPresentation = presentation;
            PasteOnNewSlide(presentation, link);
            application.Visible = MsoTriState.msoTrue;
            application.Activate();
        }

        /// <summary>
        /// The presentation to export to: the kept one while it is still open, else a new one
        /// (started in a new PowerPoint when the kept one is gone too). Its slides get the size
        /// chosen.
        /// </summary>
        internal static PowerPoint.Presentation GetPresentation(ref PowerPoint.Application application, ref PowerPoint.Presentation presentation, SlideSize slideSize)
        {
            if (!IsRunning(application))
            {
                application = null;
                presentation = null;
            }
            else if (presentation != null && !IsOpen(application, presentation))
            {
                presentation = null;
            }
            if (application == null)
            {
                application = (PowerPoint.Application)Activator.CreateInstance(Type.GetTypeFromProgID("PowerPoint.Application"));
            }
            if (presentation == null)
            {
                presentation = application.Presentations.Add(MsoTriState.msoTrue);
            }
            var dimensions = GetSlideDimensions(slideSize);
            presentation.PageSetup.SlideWidth = dimensions.Width;
            presentation.PageSetup.SlideHeight = dimensions.Height;
            return presentation;
        }

        /// <summary>
        /// False when PowerPoint was never started or has been closed since.
        /// </summary>
        private static bool IsRunning(PowerPoint.Application application)
        {
            try
            {
                return application != null && application.Presentations.Count >= 0;
            }
            catch
            {
                return false;
            }
        }

        private static bool IsOpen(PowerPoint.Application application, PowerPoint.Presentation presentation)
        {
            foreach (PowerPoint.Presentation openPresentation in application.Presentations)
            {
                if (openPresentation == presentation)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The slide size in points: 10 x 7.5 inches for Standard, 13.33 x 7.5 inches for
        /// Widescreen.
        /// </summary>
        public static SizeF GetSlideDimensions(SlideSize slideSize)
        {
            return slideSize == SlideSize.Widescreen ? new SizeF(960, 540) : new SizeF(720, 540);
        }

        /// <summary>
        /// Adds a blank slide at the end, pastes what was copied (linked, or as it is), and
        /// centres it on the slide, shrunk to fit if it is larger.
        /// </summary>
        internal static void PasteOnNewSlide(PowerPoint.Presentation presentation, bool link)
        {
            var slides = presentation.Slides;
            var slide = slides.Add(slides.Count + 1, PowerPoint.PpSlideLayout.ppLayoutBlank);
            var pasted = link
                ? slide.Shapes.PasteSpecial(PowerPoint.PpPasteDataType.ppPasteOLEObject, Link: MsoTriState.msoTrue)
                : slide.Shapes.Paste();
            var bounds = FitOnSlide(new SizeF(pasted.Width, pasted.Height), new SizeF(presentation.PageSetup.SlideWidth, presentation.PageSetup.SlideHeight));
            pasted.LockAspectRatio = MsoTriState.msoTrue;
            pasted.Width = bounds.Width;
            pasted.Left = bounds.Left;
            pasted.Top = bounds.Top;
        }

        /// <summary>
        /// Where a pasted object of <paramref name="size"/> goes: centred, and scaled down with its
        /// proportions kept when it is larger than the slide. Example: 1440 x 540 on a 720 x 540
        /// slide gives 720 x 270 at (0, 135).
        /// </summary>
        public static RectangleF FitOnSlide(SizeF size, SizeF slide)
        {
            var scale = Math.Min(1, Math.Min(slide.Width / size.Width, slide.Height / size.Height));
            var width = size.Width * scale;
            var height = size.Height * scale;
            return new RectangleF((slide.Width - width) / 2, (slide.Height - height) / 2, width, height);
        }
    }
}
