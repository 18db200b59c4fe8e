/*
 * Edits a FontSettings object through a font family combo, a size box, bold and italic checkboxes
 * and a color rectangle. The constructor fills the combo with installed families that offer a
 * regular style. SetFontSettings pushes an object into the controls while notifications are
 * suppressed; afterwards each control handler writes its value back into that same object and
 * raises PropertyChanged with the control's name. GetFontSettings builds a new object from the
 * controls with defaults, while UpdateFontSettings writes into a supplied one. The color dialog is
 * seeded with custom colors from the default style and the active workbook theme.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Standards;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace RalteTra.Forms.Standards
{
	/// <summary>
	/// Interaction logic for FontSettingsControl.xaml
	/// </summary>
	public partial class FontSettingsControl : System.Windows.Controls.UserControl, INotifyPropertyChanged
	{
		public FontSettingsControl()
		{
			InitializeComponent();
			LoadFontsCombo();
		}
		/// <summary>
		/// True only while SetFontSettings copies values into the controls, so the change handlers
		/// it triggers raise no PropertyChanged.
		/// </summary>
		private bool initializationInProgress;

		/// <summary>
		/// Mutated in place by the control handlers; while null, handlers only raise notifications.
		/// </summary>
		public FontSettings FontSettings;

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChanged?.Invoke(this, e);
		}
		protected void OnPropertyChanged(string propertyName)
		{
			if (!initializationInProgress) OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}
		private void Rectangle_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
			System.Windows.Shapes.Rectangle MyRectangle = (System.Windows.Shapes.Rectangle)sender;
			MyRectangle.StrokeThickness = 2;
			MyRectangle.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(127, 127, 127));
		}
		private void Rectangle_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			System.Windows.Shapes.Rectangle MyRectangle = (System.Windows.Shapes.Rectangle)sender;
			MyRectangle.StrokeThickness = 0;
			MyRectangle.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(171, 171, 171));
		}
		private void FontSize_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
		{
			// Blocks any typed text that is not an integer, e.g. "7" passes while "a", "." or "-"
			// are rejected.
			e.Handled = !int.TryParse(e.Text, out _);
		}
		#endregion

		private void FontFamilyCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (FontSettings != null && FontFamilyCombo.SelectedItem != null)
			{
				// Only the family name is taken from the Font; its size of 10 is not the point
				// size, which is kept separately in FontSettings.Size.
				FontSettings.Font = new System.Drawing.Font(FontFamilyCombo.SelectedItem.ToString(), 10);
			}

			OnPropertyChanged(this.FontFamilyCombo.Name);
		}

		private void FontSize_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			if (FontSettings != null) {
				// Unparseable text, such as an empty box after deleting, leaves the previous Size
				// in place, but the notification is still raised.
				bool parsed = int.TryParse(Size.Text, out int fontSize);
				if (parsed) {
					FontSettings.Size = fontSize;
				}
			}

			OnPropertyChanged(this.Size.Name);
		}

		private void FontIsBold_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (FontSettings != null)
			{
				// An indeterminate (null) checkbox state is treated as not bold.
				FontSettings.IsBold = FontIsBold.IsChecked.HasValue ? FontIsBold.IsChecked.Value : false;
			}

			OnPropertyChanged(this.FontIsBold.Name);
		}

		private void FontIsItalic_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (FontSettings != null)
			{
				FontSettings.IsItalic = FontIsItalic.IsChecked.HasValue ? FontIsItalic.IsChecked.Value : false;
			}

			OnPropertyChanged(this.FontIsItalic.Name);
		}

		private void Rectangle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			System.Windows.Forms.ColorDialog MyDialog = new System.Windows.Forms.ColorDialog();
			Rectangle MyRectangle = (Rectangle)sender;
			MyDialog.FullOpen = true;
			// Seeds the dialog with the rectangle's current fill as an opaque color so the user
			// starts from the existing choice.
			MyDialog.Color = StyleHelpers.ConvertBrushToOpaqueColor(MyRectangle.Fill);
			MyDialog.CustomColors = GetCustomColors();
			if (MyDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				MyRectangle.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(MyDialog.Color.A, MyDialog.Color.R, MyDialog.Color.G, MyDialog.Color.B));

				if (FontSettings != null)
				{
					FontSettings.Color = ColorPicker.Fill.ConvertBrushToColor();
				}

				// Notifies only when the user confirmed the dialog; cancelling changes nothing.
				OnPropertyChanged(MyRectangle.Name);
			}
		}

		public void SetFontSettings(FontSettings fontSettings)
		{
			// A null argument is ignored and the previously held object stays in place.
			if (fontSettings == null) return;
			this.FontSettings = fontSettings;
			initializationInProgress = true;

			// Selects the combo item whose text equals the font name; if none matches, the
			// selection is left as it was.
			foreach (var item in FontFamilyCombo.Items)
			{
				if(item is string font) {
					if (item?.ToString() == fontSettings.Font.Name)
					{
						FontFamilyCombo.SelectedItem = item;
						break;
					}
				}
			}
			// Each assignment fires the matching handler, which writes the same value back into
			// the object just stored, with notifications suppressed.
			Size.Text = fontSettings.Size.ToString();
			FontIsBold.IsChecked = fontSettings.IsBold;
			FontIsItalic.IsChecked = fontSettings.IsItalic;
			ColorPicker.Fill = fontSettings.Color.ConvertColorToBrush();
			initializationInProgress = false;
		}

		public FontSettings GetFontSettings()
		{
			// Falls back to Calibri when nothing is selected and to size 11 when the text does not
			// parse, e.g. "abc" yields 11.
			System.Drawing.Font font = new System.Drawing.Font("Calibri",10f);
			if (FontFamilyCombo.SelectedItem != null)
			{
				font = new System.Drawing.Font(FontFamilyCombo.SelectedItem.ToString(), 10);
			}
			int fontSize = 11;
			// TryParse writes 0 on failure, which is why the default of 11 is assigned again
			// below.
			bool parsed = int.TryParse(Size.Text, out fontSize);
			if (!parsed)
				fontSize = 11;
			
			return new FontSettings(
				font, 
				fontSize, 
				FontIsBold.IsChecked.HasValue ? FontIsBold.IsChecked.Value : false, 
				FontIsItalic.IsChecked.HasValue ? FontIsItalic.IsChecked.Value : false, 
				ColorPicker.Fill.ConvertBrushToColor());
		}

		public void UpdateFontSettings(FontSettings fontSettings)
		{
			if (fontSettings == null) return;

			// Unlike GetFontSettings, leaves the existing font and size in place when nothing is
			// selected or the size text does not parse.
			if (FontFamilyCombo.SelectedItem != null)
				fontSettings.Font = new System.Drawing.Font(FontFamilyCombo.SelectedItem.ToString(), 10);

			bool parsed = int.TryParse(Size.Text, out int fontSize);
			if (parsed)
				fontSettings.Size = fontSize;

			fontSettings.IsBold = FontIsBold.IsChecked.HasValue ? FontIsBold.IsChecked.Value : false;
			fontSettings.IsItalic = FontIsItalic.IsChecked.HasValue ? FontIsItalic.IsChecked.Value : false;
			fontSettings.Color = ColorPicker.Fill.ConvertBrushToColor();
		}

		private void LoadFontsCombo()
		{
			List<string> fonts = new List<string>();
			List<string> filteredFonts = new List<string>();
			try
			{
				// Families without a regular style are only logged; if enumeration throws, the
				// combo gets the families collected up to that point.
				foreach (System.Drawing.FontFamily family in System.Drawing.FontFamily.Families)
				{
					if (family.IsStyleAvailable(System.Drawing.FontStyle.Regular))
					{
						fonts.Add(family.Name);
					}
					else
					{
						filteredFonts.Add(family.Name);
					}
				}
			}
			catch(Exception e)
			{
				LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
			}

			var sortedFonts = fonts.OrderBy(f => f);
			FontFamilyCombo.ItemsSource = sortedFonts.ToList();

			LogHelper.Write(DebugLogger.LogOutput.Other, "Filtered fonts: " + string.Join(",", filteredFonts));
		}

		/// <summary>
		/// Standard colors from the default style and active workbook theme
		/// </summary>
		private int[] GetCustomColors()
		{
			// Holds the six style colors as OLE integers, with up to ten theme colors put ahead of
			// them, sixteen in total, matching the number of ColorDialog custom color slots.
			List<int> colors = new List<int>();
			try
			{
				RalteTra.Standards.Style currentThemeStyle = AddinModule.CurrentInstance.DefaultStyle;
				int[] standardColorsList = new int[]
				{
					System.Drawing.ColorTranslator.ToOle(currentThemeStyle.neutralColor),
					System.Drawing.ColorTranslator.ToOle(currentThemeStyle.goodColor),
					System.Drawing.ColorTranslator.ToOle(currentThemeStyle.badColor),
					System.Drawing.ColorTranslator.ToOle(currentThemeStyle.positive),
					System.Drawing.ColorTranslator.ToOle(currentThemeStyle.negative),
					System.Drawing.ColorTranslator.ToOle(currentThemeStyle.highlight)
				};
				colors.AddRange(standardColorsList);

				Workbook activeWb = WorkbookHelpers.GetActiveWorkbook();

				bool sheetsProtected = false;
				// A single worksheet with protected contents is enough to skip reading the theme
				// colors.
				foreach (var item in activeWb.Sheets)
				{
					if (item is Worksheet sheet && sheet.ProtectContents)
						sheetsProtected = true;
				}

				// get the colors from active workbook theme, if no protected sheets
				if (!sheetsProtected)
				{
					var current = activeWb?.Theme?.ThemeColorScheme;
					if (current != null)
					{
						int[] internalColorsList = new[]
						{
							current.Colors(MsoThemeColorSchemeIndex.msoThemeDark2).RGB,
							current.Colors(MsoThemeColorSchemeIndex.msoThemeLight2).RGB,
							current.Colors(MsoThemeColorSchemeIndex.msoThemeAccent1).RGB,
							current.Colors(MsoThemeColorSchemeIndex.msoThemeAccent2).RGB,
							current.Colors(MsoThemeColorSchemeIndex.msoThemeAccent3).RGB,
							current.Colors(MsoThemeColorSchemeIndex.msoThemeAccent4).RGB,
							current.Colors(MsoThemeColorSchemeIndex.msoThemeAccent5).RGB,
							current.Colors(MsoThemeColorSchemeIndex.msoThemeAccent6).RGB,
							current.Colors(MsoThemeColorSchemeIndex.msoThemeHyperlink).RGB,
							current.Colors(MsoThemeColorSchemeIndex.msoThemeFollowedHyperlink).RGB};

						// Inserting at index 0 puts the theme colors ahead of the style colors in
						// the dialog.
						colors.InsertRange(0, internalColorsList);
					}
				}

				return colors.ToArray();
			}
			catch (Exception e)
			{
				LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
				// Any failure returns the colors gathered so far, e.g. only the six style colors
				// when the active workbook cannot be read.
				return colors.ToArray();
			}
		}
	}
}
