using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using RalteTra.Logging;
using RalteTra.Standards;
using Color = System.Drawing.Color;
using Style = RalteTra.Standards.Style;

namespace RalteTra.Helpers
{
    /// <summary>
    /// The styles: the user's styles file Styles.xml in the add-in's local app-data folder, the
    /// built-in styles shipped with the add-in (Standards\DefaultStyles.xml in its folder), lookups
    /// by name, and the colour, pattern and marker drawings of the style editor.
    /// </summary>
    public static class StyleHelpers
    {
        private const string StylesFileName = "Styles.xml";

        private const double PreviewWidth = 40;
        private const double PreviewHeight = 16;

        /// <summary>
        /// The user's styles, or the built-in ones when the user has none yet (or the file cannot
        /// be read). The list is never empty.
        /// </summary>
        public static ObservableCollection<Style> LoadStyleFile()
        {
            return LoadStyleFile(GetStylesFilePath());
        }

        internal static ObservableCollection<Style> LoadStyleFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    var styles = ReadStyles(path);
                    if (styles.Count > 0)
                    {
                        return new ObservableCollection<Style>(styles);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.FormatExceptionMessage(ex));
            }
            return new ObservableCollection<Style>(ReadStyles(GetDefaultStylesFilePath()));
        }

        /// <summary>
        /// Writes the add-in's styles to the user's styles file.
        /// </summary>
        public static void SaveStyles()
        {
            SaveStyles(AddinModule.CurrentInstance.Styles, GetStylesFilePath());
        }

        internal static void SaveStyles(IEnumerable<Style> styles, string path)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            new XElement("Styles", styles.Select(s => s.ToXML())).Save(path);
        }

        /// <summary>
        /// The add-in's style of that name, or null when there is none.
        /// </summary>
        public static Style GetStyleByName(string name)
        {
            return GetStyleByName(AddinModule.CurrentInstance.Styles, name);
        }

        internal static Style GetStyleByName(IEnumerable<Style> styles, string name)
        {
            return styles.FirstOrDefault(s => s.Name == name);
        }

        /// <summary>
        /// True when a built-in style has that name.
        /// </summary>
        public static bool IsDefaultStyle(string name)
        {
            return GetDefaultStyleByName(name) != null;
        }

        /// <summary>
        /// A new copy of the built-in style of that name, or null when there is none.
        /// </summary>
        public static Style GetDefaultStyleByName(string name)
        {
            return GetStyleByName(ReadStyles(GetDefaultStylesFilePath()), name);
        }

        /// <summary>
        /// The column headers recognised as scenarios by the default style.
        /// </summary>
        public static List<string> LoadScenarioAliases()
        {
            var style = AddinModule.CurrentInstance.DefaultStyle;
            if (style == null)
            {
                return new List<string>();
            }
            return style.previousYear.aliases.Concat(style.actual.aliases).Concat(style.forecast.aliases)
                .Concat(style.target.aliases).ToList();
        }

        public static Brush ConvertColorToBrush(this Color color)
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        public static Color ConvertBrushToColor(this Brush brush)
        {
            var color = ((SolidColorBrush)brush).Color;
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// The opaque colour a colour dialog starts with; black when there is no brush yet.
        /// </summary>
        public static Color ConvertBrushToOpaqueColor(Brush brush)
        {
            var solidColorBrush = brush as SolidColorBrush;
            return solidColorBrush == null
                ? Color.Black
                : Color.FromArgb(solidColorBrush.Color.R, solidColorBrush.Color.G, solidColorBrush.Color.B);
        }

        /// <summary>
        /// A column preview with the fill pattern in that colour.
        /// </summary>
        public static Rectangle GetPatternRectangle(Scenario.Pattern pattern, Color color)
        {
            switch (pattern)
            {
                case Scenario.Pattern.DenseStripes:
                    return PatternedRectangle(color, 2, 1);
                case Scenario.Pattern.MediumStripes:
                    return PatternedRectangle(color, 4, 1);
                case Scenario.Pattern.WideStripes:
                    return PatternedRectangle(color, 6, 1);
                case Scenario.Pattern.Empty:
                    return EmptyRectangle(color);
                default:
                    return FullRectangle(color, -1);
            }
        }

        /// <summary>
        /// A rectangle filled with the colour, with a border of that width (none when negative).
        /// </summary>
        public static Rectangle FullRectangle(Color color, int borderThickness)
        {
            var brush = color.ConvertColorToBrush();
            return new Rectangle
            {
                Width = PreviewWidth,
                Height = PreviewHeight,
                Fill = brush,
                Stroke = brush,
                StrokeThickness = Math.Max(borderThickness, 0)
            };
        }

        /// <summary>
        /// A rectangle filled with diagonal stripes of the colour, <paramref name="density"/>
        /// pixels apart, with a border of that width.
        /// </summary>
        public static Rectangle PatternedRectangle(Color color, int density, int borderThickness)
        {
            var brush = color.ConvertColorToBrush();
            var stripes = new DrawingBrush(new GeometryDrawing(null, new Pen(brush, 1),
                new LineGeometry(new System.Windows.Point(0, density), new System.Windows.Point(density, 0))))
            {
                TileMode = TileMode.Tile,
                Viewport = new Rect(0, 0, density, density),
                ViewportUnits = BrushMappingMode.Absolute
            };
            return new Rectangle
            {
                Width = PreviewWidth,
                Height = PreviewHeight,
                Fill = stripes,
                Stroke = brush,
                StrokeThickness = borderThickness
            };
        }

        /// <summary>
        /// A white rectangle with a border of the colour.
        /// </summary>
        public static Rectangle EmptyRectangle(Color color)
        {
            return new Rectangle
            {
                Width = PreviewWidth,
                Height = PreviewHeight,
                Fill = Brushes.White,
                Stroke = color.ConvertColorToBrush(),
                StrokeThickness = 1
            };
        }

        public static void AddCircle(ComboBox comboBox, Brush stroke, Brush fill)
        {
            AddShape(comboBox, Scenario.Shape.Circle, stroke, fill);
        }

        public static void AddRhombus(ComboBox comboBox, Brush stroke, Brush fill)
        {
            AddShape(comboBox, Scenario.Shape.Rhombus, stroke, fill);
        }

        public static void AddSquare(ComboBox comboBox, Brush stroke, Brush fill)
        {
            AddShape(comboBox, Scenario.Shape.Square, stroke, fill);
        }

        public static void AddTriangleUp(ComboBox comboBox, Brush stroke, Brush fill)
        {
            AddShape(comboBox, Scenario.Shape.TriangleUp, stroke, fill);
        }

        public static void AddDash(ComboBox comboBox, Brush stroke, Brush fill)
        {
            AddShape(comboBox, Scenario.Shape.Dash, stroke, fill);
        }

        /// <summary>
        /// A marker drawing of the shape, <paramref name="size"/> pixels wide.
        /// </summary>
        public static Shape CreateShape(Scenario.Shape shape, Brush stroke, Brush fill, double size)
        {
            switch (shape)
            {
                case Scenario.Shape.Rhombus:
                    return new Polygon
                    {
                        Points = new PointCollection { new System.Windows.Point(size / 2, 0), new System.Windows.Point(size, size / 2), new System.Windows.Point(size / 2, size), new System.Windows.Point(0, size / 2) },
                        Stroke = stroke,
                        Fill = fill
                    };
                case Scenario.Shape.Square:
                    return new Rectangle { Width = size, Height = size, Stroke = stroke, Fill = fill };
                case Scenario.Shape.TriangleUp:
                    return new Polygon
                    {
                        Points = new PointCollection { new System.Windows.Point(size / 2, 0), new System.Windows.Point(size, size), new System.Windows.Point(0, size) },
                        Stroke = stroke,
                        Fill = fill
                    };
                case Scenario.Shape.Dash:
                    return new Rectangle { Width = size, Height = size / 3, Margin = new Thickness(0, size / 3, 0, 0), Stroke = stroke, Fill = fill };
                default:
                    return new Ellipse { Width = size, Height = size, Stroke = stroke, Fill = fill };
            }
        }

        private static void AddShape(ComboBox comboBox, Scenario.Shape shape, Brush stroke, Brush fill)
        {
            comboBox.Items.Add(new ComboBoxItem { Content = CreateShape(shape, stroke, fill, 10), Tag = shape });
        }

        private static List<Style> ReadStyles(string path)
        {
            return XElement.Load(path).Elements("Style").Select(s => new Style(s)).ToList();
        }

        private static string GetStylesFilePath()
        {
            return System.IO.Path.Combine(FilesystemHelpers.GetLocalAppDataFolderForAddin(), StylesFileName);
        }

        internal static string GetDefaultStylesFilePath()
        {
            return System.IO.Path.Combine(FilesystemHelpers.GetInstallDirectoryPath(), "Standards", "DefaultStyles.xml");
        }
    }
}
