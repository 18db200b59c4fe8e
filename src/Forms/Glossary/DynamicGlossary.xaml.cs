/*
 * Shows the current add-in glossary as a WPF window: one expander per glossary segment, and one
 * row per term inside it. The window has two modes, fixed by the constructor. In edit mode it
 * shows text boxes, colour dialogs and add/delete buttons, and these write straight into the
 * GlossaryTerm and segment objects. In the other mode clicks apply a term's colour to the Excel
 * selection, or paste its pictogram, and then close the window. Each control carries its model
 * object in Tag, so event handlers find the term or segment to act on without any lookup table.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using RalteTra.Glossary;
using RalteTra.Helpers;
using Color = System.Drawing.Color;
using ColorDialog = System.Windows.Forms.ColorDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using Image = System.Windows.Controls.Image;
using MessageBox = System.Windows.MessageBox;
using Range = Microsoft.Office.Interop.Excel.Range;
using Series = Microsoft.Office.Interop.Excel.Series;
using _Worksheet = Microsoft.Office.Interop.Excel._Worksheet;
using Clipboard = System.Windows.Forms.Clipboard;

namespace RalteTra.Forms.Glossary
{
	public partial class DynamicGlossary : Window
	{
		/// <summary>
		/// Set once in the constructor; it decides both the control types built for each row and
		/// which mouse handlers are attached.
		/// </summary>
		private readonly bool editMode;
		/// <summary>
		/// Hover background for a row; Grid_OnMouseLeave puts it back to white.
		/// </summary>
		private readonly SolidColorBrush lightGray = new SolidColorBrush(System.Windows.Media.Color.FromRgb(211, 211, 211));
		/// <summary>
		/// These margins place the two colour swatches and are also how the click handlers tell the
		/// swatches apart, so the two values must stay different.
		/// </summary>
		private const int PRIMARY_COLOR_LEFT_MARGIN = 290;
		private const int SECONDARY_COLOR_LEFT_MARGIN = 320;

		/// <summary>
		/// Frees the GDI bitmap handle that Bitmap.GetHbitmap creates in CreateImageRectangle.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		public DynamicGlossary(bool editMode)
		{
			this.editMode = editMode;
			InitializeComponent();
			// Edits are kept when the editor closes.
			if (editMode)
			{
				Closed += (sender, e) => GlossaryHelpers.SaveGlossary();
			}

			//Open the first expander
			GenerateForm(new List<int> { 1 });
		}

		/// <summary>
		/// Rebuilds every expander from scratch, clearing the panel first so repeated calls do not
		/// stack duplicates; openedExpanders holds segment sortOrder values, so { 1 } expands only
		/// the segment whose sortOrder is 1.
		/// </summary>
		private void GenerateForm(List<int> openedExpanders)
		{
			MainPanel.Children.Clear();

			foreach (GlossarySegment glossarySegment in AddinModule.CurrentInstance.Glossary.glossarySegments)
			{
				MainPanel.Children.Add(GenerateExpander(glossarySegment, openedExpanders));
			}
		}

		/// <summary>
		/// The header is bold, so child controls set FontWeight back to Normal explicitly, because
		/// font weight is inherited down the visual tree.
		/// </summary>
		private Expander GenerateExpander(GlossarySegment glossarySegment, ICollection<int> openedExpanders)
		{
			StackPanel lines = new StackPanel();

			foreach (GlossaryTerm term in glossarySegment.glossaryTerms)
			{
				lines.Children.Add(GenerateLine(term, glossarySegment));
			}

			Expander result = new Expander
			{
				Header = glossarySegment.alias,
				FontWeight = FontWeights.Bold,
				Content = lines,
				Tag = glossarySegment
			};

			if (openedExpanders.Contains(glossarySegment.sortOrder))
			{
				result.IsExpanded = true;
			}

			return result;
		}

		/// <summary>
		/// All children share the grid's single cell and are positioned only by left margins (term
		/// 10, alias 150, swatches 290 and 320, pictogram 390, description 470, add 613, delete
		/// 645) inside the 680-wide row; Tag holds the primary colour for the row click handler.
		/// </summary>
		private Grid GenerateLine(GlossaryTerm glossaryTerm, GlossarySegment glossarySegment)
		{
			Grid result = new Grid
			{
				Width = 680,
				Tag = glossaryTerm.primaryColor,
				Background = Brushes.White
			};

			//Had to use UIElements because the reference to the editor controls were lost when the line is inserted in the final control
			result.Children.Add(CreateTermTextBox(glossaryTerm));
			result.Children.Add(CreateAliasTextBox(glossaryTerm));
			result.Children.Add(CreateColorRectangle(glossaryTerm, PRIMARY_COLOR_LEFT_MARGIN, true));
			result.Children.Add(CreateColorRectangle(glossaryTerm, SECONDARY_COLOR_LEFT_MARGIN, false));
			result.Children.Add(CreateImageRectangle(glossaryTerm));
			result.Children.Add(CreateDescriptionTextBox(glossaryTerm));

			if (editMode)
			{
				result.Children.Add(CreateDeleteButton(glossaryTerm));
				result.Children.Add(CreateAddButton(glossarySegment));
			}
			else
			{
				// Outside edit mode, clicking anywhere on the row applies the term's primary
				// colour.
				result.MouseDown += ApplyPrimaryColor_OnGridMouseDown;
			}

			result.MouseEnter += Grid_OnMouseEnter;
			result.MouseLeave += Grid_OnMouseLeave;
			
			// Only the first term of a segment gets a 10-unit top gap below the expander header.
			if (glossaryTerm.sortOrder == 1)
			{
				result.Margin = new Thickness(0, 10, 0, 0);
			}

			return result;
		}

		private void ApplyPrimaryColor_OnGridMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Tag holds a System.Drawing.Color, set in GenerateLine; the selection is read before
			// Close so it is taken while the window is still open.
			Color gridColor = (Color) ((Grid) sender).Tag;
			object selection = AddinModule.CurrentInstance.ExcelApp.Selection;

			Close();

			if (selection is Range)
			{
				((Range) selection).Interior.Color = gridColor;
			}

			// Excel's RGB value keeps red in the low byte, so red and blue are swapped before
			// ToArgb; pure red (255,0,0) becomes FromArgb(0,0,255), whose low byte is 255.
			if (selection is Series)
			{
				((Series) selection).Format.Fill.ForeColor.RGB = System.Drawing.Color.FromArgb(gridColor.B, gridColor.G, gridColor.R).ToArgb();
			}
		}

		private UIElement CreateTermTextBox(GlossaryTerm glossaryTerm)
		{
			// dynamic lets the same property assignments below work on either a TextBox (edit
			// mode) or a TextBlock, which both expose these members.
			dynamic termTextBox = editMode ? (object) new TextBox() : new TextBlock();

			if (editMode)
			{
				((TextBox)termTextBox).KeyDown += TermTextbox_OnKeyDown;
			}

			termTextBox.Text = glossaryTerm.term;
			termTextBox.Width = 127;
			termTextBox.Height = 23;
			termTextBox.FontWeight = FontWeights.Normal;
			termTextBox.Margin = new Thickness(10, 0, 0, 0);
			// The key handler reads the term back from Tag to store the edited text.
			termTextBox.Tag = glossaryTerm;
			termTextBox.HorizontalAlignment = HorizontalAlignment.Left;
			termTextBox.VerticalAlignment = VerticalAlignment.Center;

			return termTextBox;
		}

		private UIElement CreateAliasTextBox(GlossaryTerm glossaryTerm)
		{
			// Same TextBox-or-TextBlock pattern as the term field, at left margin 150.
			dynamic alias = editMode ? (object) new TextBox() : new TextBlock();

			if (editMode)
			{
				((TextBox) alias).KeyDown += AliasTextBox_OnKeyDown;
			}

			alias.Text = glossaryTerm.alias;
			alias.Width = 125;
			alias.Height = 23;
			alias.FontWeight = FontWeights.Normal;
			alias.Margin = new Thickness(150, 0, 0, 0);
			alias.Tag = glossaryTerm;
			alias.HorizontalAlignment = HorizontalAlignment.Left;
			alias.VerticalAlignment = VerticalAlignment.Center;

			return alias;
		}

		private UIElement CreateColorRectangle(GlossaryTerm term, int leftMargin, bool primaryColor)
		{
			Color color = primaryColor ? term.primaryColor : term.secondaryColor;
			Rectangle colorRectangle = new Rectangle
			{
				Width = 20,
				Height = 20,
				Fill = StyleHelpers.ConvertColorToBrush(color),
				Margin = new Thickness(leftMargin, 0, 0, 0),
				Tag = term,
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center
			};
			
			// In edit mode a click opens a colour picker; otherwise it applies that swatch's
			// colour to the Excel selection.
			if (editMode)
			{
				colorRectangle.MouseDown += ColorRectangleChangeColor_OnMouseDown;
			}
			else
			{
				colorRectangle.MouseDown += ColorRectangleApplyColor_OnMouseDown;
			}

			colorRectangle.MouseEnter += Rectangle_MouseEnter;
			colorRectangle.MouseLeave += Rectangle_MouseLeave;

			return colorRectangle;
		}

		private UIElement CreateImageRectangle(GlossaryTerm term)
		{
			Rectangle pictogram = new Rectangle
			{
				Width = 30,
				Height = 30,
				Margin = new Thickness(390, 5, 0, 5),
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center
			};

			//Add the image to the area or a white empty area with gray border
			if (term.pictogram != null)
			{
				// Creates an unmanaged GDI bitmap that must be released with DeleteObject.
				IntPtr hBitmap = term.pictogram.GetHbitmap();
				pictogram.Fill = new ImageBrush(System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()));
				// The bitmap source holds its own copy, so the GDI bitmap is freed at once.
				DeleteObject(hBitmap);
				// Tag is set only when a pictogram exists; ImageRectangle_OnMouseDown checks Tag
				// for null, so clicking the empty placeholder does nothing.
				pictogram.Tag = term;
			}
			else
			{
				pictogram.Fill = Brushes.White;
				pictogram.StrokeThickness = 2;
				pictogram.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(127, 127, 127));
			}

			//Enlarge the pictogram when the mouse is moved over it
			pictogram.MouseEnter += ImageRectangle_MouseEnter;
			pictogram.MouseLeave += ImageRectangle_MouseLeave;

			if (!editMode)
			{
				pictogram.MouseDown += ImageRectangle_OnMouseDown;
			}

			return pictogram;
		}

		private UIElement CreateDescriptionTextBox(GlossaryTerm glossaryTerm)
		{
			dynamic descriptionTextbox = editMode ? (object) new TextBox() : new TextBlock();
			
			if (editMode)
			{
				((TextBox) descriptionTextbox).KeyDown += DescriptionTextBox_OnKeyDown;
			}

			descriptionTextbox.Text = glossaryTerm.description;
			descriptionTextbox.Width = 135;
			descriptionTextbox.Height = 23;
			descriptionTextbox.Tag = glossaryTerm;
			descriptionTextbox.FontWeight = FontWeights.Normal;
			descriptionTextbox.Margin = new Thickness(470, 0, 0, 0);
			descriptionTextbox.HorizontalAlignment = HorizontalAlignment.Left;
			descriptionTextbox.VerticalAlignment = VerticalAlignment.Center;

			return descriptionTextbox;
		}

		private UIElement CreateAddButton(GlossarySegment glossarySegment)
		{
			Button result = new Button
			{
				Content = "+",
				Tag = glossarySegment,
				Width = 26,
				Height = 26,
				Padding = new Thickness(0, 0, 0, 0),
				Style = Resources["VisualizeButton"] as Style,
				FontSize = 12,
				FontFamily = new FontFamily("Segoe UI Semibold"),
				Margin = new Thickness(613, 0, 0, 0),
				HorizontalAlignment = HorizontalAlignment.Left
			};

			result.Click += AddTerm_OnClick;

			return result;
		}

		private UIElement CreateDeleteButton(GlossaryTerm glossaryTerm)
		{
			Button result = new Button
			{
				Content = "X",
				Tag = glossaryTerm,
				Width = 26,
				Height = 26,
				Padding = new Thickness(0, 0, 0, 0),
				FontSize = 12,
				FontFamily = new FontFamily("Segoe UI Semibold"),
				Style = Resources["VisualizeButton"] as Style,
				Margin = new Thickness(645, 0, 0, 0),
				HorizontalAlignment = HorizontalAlignment.Left
			};


			result.Click += DeleteButton_OnClick;

			return result;
		}

		#region EVENTS
		/// <summary>
		/// Undoes ImageRectangle_MouseEnter; the border is removed only from image-filled
		/// rectangles, so the empty placeholder keeps the 2-unit gray border it got at creation.
		/// </summary>
		private void ImageRectangle_MouseLeave(object sender, MouseEventArgs e)
		{
			Rectangle target = (Rectangle)sender;
			target.Width = 30;
			target.Height = 30;

			if (target.Fill is ImageBrush)
			{
				target.StrokeThickness = 0;
			}

			target.Margin = new Thickness(390, 5, 0, 5);

			if (!editMode)
			{
				Mouse.OverrideCursor = null;
			}
		}

		/// <summary>
		/// Grows the pictogram from 30 to 50, which is 20 units wider, and moves its left margin
		/// from 390 to 380, so it grows by 10 on each side and stays centred.
		/// </summary>
		private void ImageRectangle_MouseEnter(object sender, MouseEventArgs e)
		{
			((Rectangle) sender).Width = 50;
			((Rectangle) sender).Height = 50;
			((Rectangle) sender).StrokeThickness = 2;
			((Rectangle) sender).Margin = new Thickness(380, 5, 0, 5);
			((Rectangle) sender).Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(127, 127, 127));

			if (!editMode)
			{
				Mouse.OverrideCursor = Cursors.Hand;
			}
		}

		/// <summary>
		/// Copies the pictogram to the clipboard, closes the window, then pastes into the active
		/// worksheet; the null-conditional skips the paste when no worksheet is returned.
		/// </summary>
		private void ImageRectangle_OnMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
		{
			Rectangle target = (Rectangle) sender;
			if (target.Tag != null)
			{
				Clipboard.SetImage(((GlossaryTerm) target.Tag).pictogram);
				
				Close();

				((_Worksheet)WorksheetHelpers.GetActiveWorksheet())?.Paste();
			}
		}

		private void TermTextbox_OnKeyDown(object sender, KeyEventArgs keyEventArgs)
		{
			// Text is stored only when Enter is pressed, with surrounding spaces trimmed; typing
			// without pressing Enter leaves the term unchanged.
			if (keyEventArgs.Key == Key.Enter)
			{
				TextBox source = (TextBox) sender;
				((GlossaryTerm)source.Tag).term = source.Text.Trim();
			}
		}

		/// <summary>
		/// Same Enter-to-commit rule as the term field, writing the alias.
		/// </summary>
		private void AliasTextBox_OnKeyDown(object sender, KeyEventArgs keyEventArgs)
		{
			if (keyEventArgs.Key == Key.Enter)
			{
				TextBox source = (TextBox)sender;
				((GlossaryTerm)source.Tag).alias = source.Text.Trim();
			}
		}

		/// <summary>
		/// Same Enter-to-commit rule, writing the description.
		/// </summary>
		private void DescriptionTextBox_OnKeyDown(object sender, KeyEventArgs keyEventArgs)
		{
			if (keyEventArgs.Key == Key.Enter)
			{
				TextBox source = (TextBox)sender;
				((GlossaryTerm)source.Tag).description = source.Text.Trim();
			}
		}
		
		private void Grid_OnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
		{
			((Grid)sender).Background = Brushes.White;

			if (!editMode)
			{
				Mouse.OverrideCursor = null;
			}
		}

		/// <summary>
		/// Highlights the row on hover; outside edit mode it also shows a hand cursor to signal the
		/// row is clickable.
		/// </summary>
		private void Grid_OnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
		{
			((Grid)sender).Background = lightGray;

			if (!editMode)
			{
				Mouse.OverrideCursor = Cursors.Hand;
			}
		}

		/// <summary>
		/// FullOpen shows the custom-colour part of the dialog; on OK the swatch is repainted and
		/// the chosen colour is stored on the term.
		/// </summary>
		private void ColorRectangleChangeColor_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();

			//set default color dialog and assign the chosen color to the corresponding rectangle
			Rectangle rectangle = (Rectangle)sender;
			colorDialog.FullOpen = true;

			if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				rectangle.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B));
				
				//Set the color into the editable GlossaryTerm object
				GlossaryTerm term = (GlossaryTerm)rectangle.Tag;
				// The left margin is the only thing telling the two colour swatches apart; any
				// margin other than PRIMARY_COLOR_LEFT_MARGIN counts as the secondary colour.
				if (rectangle.Margin.Left == PRIMARY_COLOR_LEFT_MARGIN)
				{
					term.primaryColor = colorDialog.Color;
				}
				else
				{
					term.secondaryColor = colorDialog.Color;
				}
			}
		}

		private void ColorRectangleApplyColor_OnMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
		{
			// Marks the event handled so it does not bubble up to the row grid, whose read-only
			// MouseDown handler would otherwise also apply the primary colour.
			mouseButtonEventArgs.Handled = true;
			
			Rectangle rectangle = (Rectangle) sender;
			GlossaryTerm term = (GlossaryTerm) rectangle.Tag;
			// Same margin test as in edit mode: a swatch at PRIMARY_COLOR_LEFT_MARGIN gives the
			// primary colour and anything else the secondary.
			Color color = rectangle.Margin.Left == PRIMARY_COLOR_LEFT_MARGIN ? term.primaryColor : term.secondaryColor;
			object selection = AddinModule.CurrentInstance.ExcelApp.Selection;

			Close();

			if (selection is Range)
			{
				((Range)selection).Interior.Color = color;
			}

			if (selection is Series)
			{
				((Series)selection).Format.Fill.ForeColor.RGB = System.Drawing.Color.FromArgb(color.B, color.G, color.R).ToArgb();
			}
		}

		/// <summary>
		/// Gives a colour swatch a gray hover border; Rectangle_MouseLeave removes it by setting
		/// the thickness to 0.
		/// </summary>
		private void Rectangle_MouseEnter(object sender, MouseEventArgs e)
		{
			Rectangle target = (Rectangle)sender;
			target.StrokeThickness = 2;
			target.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(127, 127, 127));

			if (!editMode)
			{
				Mouse.OverrideCursor = Cursors.Hand;
			}
		}

		private void Rectangle_MouseLeave(object sender, MouseEventArgs e)
		{
			Rectangle target = (Rectangle)sender;
			target.StrokeThickness = 0;
			target.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(171, 171, 171));

			if (!editMode)
			{
				Mouse.OverrideCursor = null;
			}
		}

		/// <summary>
		/// The new term's sortOrder is the segment's term count plus one, so a segment with 3 terms
		/// gives 4; its row is added to the StackPanel holding the clicked button's row.
		/// </summary>
		private void AddTerm_OnClick(object sender, RoutedEventArgs routedEventArgs)
		{
			Button button = (Button) sender;
			GlossarySegment segment = (GlossarySegment) button.Tag;
			// The term text, alias and description stay unset; only the two default colours and
			// the sort order are filled in.
			GlossaryTerm newTerm = new GlossaryTerm
			{
				primaryColor = Color.Black,
				secondaryColor = Color.FromArgb(64, 64, 64),
				sortOrder = segment.glossaryTerms.Count + 1
			};

			segment.glossaryTerms.Add(newTerm);

			Grid parent = (Grid) button.Parent;
			StackPanel grandParent = (StackPanel)parent.Parent;
			grandParent.Children.Add(GenerateLine(newTerm, segment));
		}

		/// <summary>
		/// The button holds only the term, so every segment is searched; the first segment
		/// containing the term loses it, and the row grid is removed from its panel.
		/// </summary>
		private void DeleteButton_OnClick(object sender, RoutedEventArgs routedEventArgs)
		{
			Button button = (Button)sender;
			GlossaryTerm term = (GlossaryTerm)button.Tag;
			foreach (GlossarySegment glossarySegment in AddinModule.CurrentInstance.Glossary.glossarySegments)
			{
				if (glossarySegment.glossaryTerms.Contains(term))
				{
					glossarySegment.glossaryTerms.Remove(term);

					Grid parent = (Grid) button.Parent;
					StackPanel grandParent = (StackPanel)parent.Parent;
					grandParent.Children.Remove(parent);
					return;
				}
			}
		}
		#endregion

		/// <summary>
		/// Escape closes the window, and in edit mode that also triggers the save wired up in the
		/// constructor.
		/// </summary>
		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				this.Close();
			}
		}

		/// <summary>
		/// DragMove is called only while the left button is down, because WPF throws if it is
		/// called otherwise.
		/// </summary>
		private void GlossaryTitle_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
				DragMove();
		}

		private void CloseWindow_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
