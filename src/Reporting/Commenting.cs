using System;
using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.Reporting
{
    /// <summary>
    /// Inserts the comment markers and symbols of the ribbon's Comment gallery at the selected
    /// cell: numbered markers 1 to 10, an oval, a text box, the scenarios PY, AC, FC and PL, the
    /// symbols delta, sum, average and dot, and arrows in eight directions.
    /// </summary>
    public static class Commenting
    {
        /// <summary>
        /// One gallery item: the shape drawn (a text box when IsTextBox), its text, size and
        /// rotation in degrees.
        /// </summary>
        public class CommentItem
        {
            public MsoAutoShapeType ShapeType;
            public bool IsTextBox;
            public string Text;
            public float Width;
            public float Height;
            public float Rotation;
        }

        /// <summary>
        /// The item at <paramref name="galleryIndex"/>, in the gallery's order (Comment1-12, PY,
        /// ACT, FC, TGT, Delta, Sum, Average, Dot, Arrow1-8); null outside the gallery.
        /// </summary>
        public static CommentItem GetCommentItem(int galleryIndex)
        {
            if (galleryIndex >= 0 && galleryIndex < 10)
            {
                return NewShape(MsoAutoShapeType.msoShapeOval, (galleryIndex + 1).ToString(), 20, 20);
            }
            switch (galleryIndex)
            {
                case 10:
                    return NewShape(MsoAutoShapeType.msoShapeOval, null, 60, 40);
                case 11:
                    return NewTextBox("", 100, 30);
                case 12:
                    return NewShape(MsoAutoShapeType.msoShapeRectangle, "PY", 30, 20);
                case 13:
                    return NewShape(MsoAutoShapeType.msoShapeRectangle, "AC", 30, 20);
                case 14:
                    return NewShape(MsoAutoShapeType.msoShapeRectangle, "FC", 30, 20);
                case 15:
                    return NewShape(MsoAutoShapeType.msoShapeRectangle, "PL", 30, 20);
                case 16:
                    return NewTextBox("\u0394", 20, 20);
                case 17:
                    return NewTextBox("\u03A3", 20, 20);
                case 18:
                    return NewTextBox("\u00D8", 20, 20);
                case 19:
                    return NewShape(MsoAutoShapeType.msoShapeOval, null, 8, 8);
                case 20:
                    return NewShape(MsoAutoShapeType.msoShapeLeftArrow, null, 40, 20);
                case 21:
                    return NewShape(MsoAutoShapeType.msoShapeUpArrow, null, 20, 40);
                case 22:
                    return NewShape(MsoAutoShapeType.msoShapeRightArrow, null, 40, 20);
                case 23:
                    return NewShape(MsoAutoShapeType.msoShapeDownArrow, null, 20, 40);
                case 24:
                    return NewShape(MsoAutoShapeType.msoShapeRightArrow, null, 40, 20, 225);
                case 25:
                    return NewShape(MsoAutoShapeType.msoShapeRightArrow, null, 40, 20, 315);
                case 26:
                    return NewShape(MsoAutoShapeType.msoShapeRightArrow, null, 40, 20, 45);
                case 27:
                    return NewShape(MsoAutoShapeType.msoShapeRightArrow, null, 40, 20, 135);
                default:
                    return null;
            }
        }

        private static CommentItem NewShape(MsoAutoShapeType shapeType, string text, float width, float height, float rotation = 0)
        {
            return new CommentItem { ShapeType = shapeType, Text = text, Width = width, Height = height, Rotation = rotation };
        }

        private static CommentItem NewTextBox(string text, float width, float height)
        {
            return new CommentItem { IsTextBox = true, Text = text, Width = width, Height = height };
        }

        /// <summary>
        /// Draws the gallery item at the top left corner of the selected cells and selects it,
        /// so it can be moved at once; its text takes the default style's comments font.
        /// Nothing happens when no cells are selected.
        /// </summary>
        public static void InsertAComment(int galleryIndex)
        {
            var item = GetCommentItem(galleryIndex);
            var selection = AddinModule.CurrentInstance.ExcelApp.Selection as Range;
            var worksheet = WorksheetHelpers.GetActiveWorksheet();
            Shapes shapes = null;
            Shape shape = null;
            try
            {
                if (item == null || selection == null || worksheet == null)
                {
                    return;
                }
                shapes = worksheet.Shapes;
                var left = (float)(double)selection.Left;
                var top = (float)(double)selection.Top;
                shape = item.IsTextBox
                    ? shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, left, top, item.Width, item.Height)
                    : shapes.AddShape(item.ShapeType, left, top, item.Width, item.Height);
                if (item.Text != null)
                {
                    var textRange = shape.TextFrame2.TextRange;
                    var settings = AddinModule.CurrentInstance.DefaultStyle.commentsFontSettings;
                    textRange.Text = item.Text;
                    var font = textRange.Font;
                    font.Name = settings.Font?.Name ?? "Calibri";
                    font.Size = settings.Size;
                    font.Bold = settings.IsBold ? MsoTriState.msoTrue : MsoTriState.msoFalse;
                    font.Italic = settings.IsItalic ? MsoTriState.msoTrue : MsoTriState.msoFalse;
                    font.Fill.ForeColor.RGB = ColorTranslator.ToOle(settings.Color);
                }
                shape.Rotation = item.Rotation;
                shape.Select();
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                Helpers.Helpers.ReleaseComObject(shape);
                Helpers.Helpers.ReleaseComObject(shapes);
                Helpers.Helpers.ReleaseComObject(worksheet);
            }
        }
    }
}
