/*
 * Edits the chart styles in AddinModule.CurrentInstance.Styles: colors, fill and line patterns,
 * borders, marker shapes and sizes, deviation shapes, semantic axis settings, fonts and scenario
 * aliases. The field selectedStyle is the one style being edited. Change handlers write control
 * values straight into it and set IsDirty, which shows the OK and Cancel buttons; LoadStyle pushes
 * the whole style back into the controls and previews and then clears the flag. The constructor
 * fills the picture lists and combos before calling LoadStyle, and change handlers skip their
 * writes while initializationInProgress is set, while StyleHelpers.SaveStyles persists the list on
 * OK, on a confirmed close or style switch, and on a successful copy, delete, rename, import or
 * reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Linq;
using RalteTra.ExcelHandlers.EventHandlers;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.Standards;
using Brushes = System.Windows.Media.Brushes;
using Control = System.Windows.Forms.Control;
using DataGrid = System.Windows.Controls.DataGrid;
using FontFamily = System.Windows.Media.FontFamily;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using TabControl = System.Windows.Controls.TabControl;
using TextBox = System.Windows.Controls.TextBox;

namespace RalteTra.Forms.Standards
{
	/// <summary>
	/// Interaction logic for Style.xaml
	/// </summary>
	public partial class Style : Window
	{
		/// <summary>
		/// Text prefixes for the colors button label. MainTabControl_SelectionChanged reads the
		/// first character of that label to tell whether the advanced colors are expanded; "+"
		/// means collapsed.
		/// </summary>
		private const string lessPrefix = "-";
		private const string morePrefix = "+";
		#region members

		/// <summary>
		/// True while the advanced color options are expanded. Only ColorsAdvanced_Click flips it,
		/// and loading another style does not reset it.
		/// </summary>
		private bool showMoreColorOptions;
		/// <summary>
		/// The style being edited. Once a style is picked from the combo, this is the same object
		/// as that entry in AddinModule.CurrentInstance.Styles, so edits change the in-memory list
		/// at once. Only saving or reloading the styles decides whether they persist.
		/// </summary>
		private RalteTra.Standards.Style selectedStyle;
		/// <summary>
		/// Preview images for the line patterns. They are indexed by casting a Scenario.LinePattern
		/// value to int, and SetLinePatterns fills them once.
		/// </summary>
		private ImageSource[] linePatterns;
		/// <summary>
		/// Backing field for IsDirty. Assign it only through the property so that the button
		/// visibility stays in step.
		/// </summary>
		private bool isDirty;
		/// <summary>
		/// Set only for the length of the constructor. Change handlers return early while it is
		/// true, so filling the controls does not write back into the style. Because the field is
		/// readonly, it can only change inside the constructor.
		/// </summary>
		private readonly bool initializationInProgress;

		#endregion members

		#region properties

		private RalteTra.Standards.Style SelectedStyle
		{
			get { return selectedStyle; }
			set { selectedStyle = value; }
		}

		/// <summary>
		/// Marks unsaved edits. The setter shows OK and Cancel only while something is dirty, so
		/// assigning false after a reload hides them again.
		/// </summary>
		private bool IsDirty
		{
			get { return isDirty; }
			set
			{
				isDirty = value;
				OK.Visibility = isDirty ? Visibility.Visible : Visibility.Collapsed;
				Cancel.Visibility = isDirty ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Editable alias lists for the four scenario grids. Each LoadAliasesDataGrids call
		/// rebuilds them, and UpdateAliases copies them back into the style.
		/// </summary>
		public ObservableCollection<AliasWrapper> ActualAliasesSource { get; set; }
		public ObservableCollection<AliasWrapper> PreviousYearAliasesSource { get; set; }
		public ObservableCollection<AliasWrapper> ForecastAliasesSource { get; set; }
		public ObservableCollection<AliasWrapper> TargetAliasesSource { get; set; }

		#endregion properties

		#region constructor

		/// <summary>
		/// Order matters here. SetLinePatterns and LoadMarkerShapeCombos must run before LoadStyle,
		/// because LoadStyle indexes linePatterns and selects marker combo items by index. Font
		/// change handlers are attached only after LoadStyle, so the first font load fires no dirty
		/// handler.
		/// </summary>
		public Style()
		{
			initializationInProgress = true;
			InitializeComponent();

			selectedStyle = AddinModule.CurrentInstance.DefaultStyle;

			// The combo binds to the shared style list, so its indexes line up with
			// AddinModule.CurrentInstance.Styles. StyleCombo_SelectionChanged relies on that when
			// it indexes the list.
			StyleCombo.DataContext = AddinModule.CurrentInstance.Styles;
			// Selecting by name while initializationInProgress is true keeps
			// StyleCombo_SelectionChanged from reacting.
			StyleCombo.SelectedValue = selectedStyle.Name;

			SetFontControlsLabels();
			SetLinePatterns();
			LoadMarkerShapeCombos();
			LoadStyle();
			SetFontsControlsEventHandlers();
			SetItalicRelativeLabelsText();

			FormsHelper.SetInteropHelperAndClosingEvent(this);

			// Some handlers have no initialization guard: the line, marker and semantic axis color
			// combos. They may have set the flag while the controls were filled, so it is cleared
			// here before the guard is lifted.
			IsDirty = false;

			initializationInProgress = false;
		}

		#endregion constructor

		#region eventhandlers

		/// <summary>
		/// Pushes every setting of selectedStyle into the controls and previews. Setting
		/// SelectedIndex or Value on a control can run its change handler, which writes the same
		/// value back and sets IsDirty. That is why the method ends by clearing the flag; callers
		/// that want the reload to count as an edit set IsDirty after calling it.
		/// </summary>
		private void LoadStyle()
		{
			// The combo's two entries map to the false and true values of
			// useCustomSemanticAxisStyle.
			SemanticAxisAdvancedPatternCombobox.SelectedIndex = selectedStyle.useCustomSemanticAxisStyle ? 1 : 0;
			SetColors();
			// SetColors has to run first. ShouldDisplayAdvancedColorsOptions reads the combo
			// indexes that SetColors has just set, so the scenario color options open whenever any
			// of them uses scenario colors.
			DisplayAdvancedColorsOptions(ShouldDisplayAdvancedColorsOptions());
			ShowAdvancedAxisOptions();
			DisplayRelativeMarkerCheckbox();

			SetPatternCombos();
			SetBorderValues();
			LoadFonts();
			SetShapes();
			SetDifferenceDeviationShape();

			RefreshLinePatternsPreview();
			ApplySemanticAxisPreview();
			LoadAliasesDataGrids();
			// AxisWeight is a Windows Forms NumericUpDown, so the float weight is converted to
			// decimal.
			AxisWeight.Value = (decimal)selectedStyle.axisWeight;

			// The reset button is shown only for styles whose name StyleHelpers.IsDefaultStyle
			// recognizes. ResetStyle_Click needs a default style with the same name to restore
			// from.
			ResetStyle.Visibility = StyleHelpers.IsDefaultStyle(selectedStyle.Name) ? Visibility.Visible : Visibility.Collapsed;

			// The toggle is checked when each scenario has its own marker, which is the opposite
			// of AllScenariosUseSameMarker.
			MarkersToggleButton.IsChecked = !selectedStyle.AllScenariosUseSameMarker;
			SetMarkersControlsLayout(!selectedStyle.AllScenariosUseSameMarker);
			SetMarkerShapeSizes();
			SetMarkerShapeCombos();
			RefreshAllMarkerPreviews();
			ItalicRelativeLabels.IsChecked = selectedStyle.italicRelativeLabels;
			// When the labels font is already italic, the separate italic setting for relative
			// labels is disabled.
			ItalicRelativeLabels.IsEnabled = !selectedStyle.labelsFontSettings.IsItalic;
			UseVarianceColorsForMarkers.IsChecked = selectedStyle.useVarianceColorsForMarkers;

			IsDirty = false;
		}

		/// <summary>
		/// With unsaved edits, closing asks once. Yes saves all styles through
		/// StyleHelpers.SaveStyles. No calls EventHandlerHelpers.LoadStyles, the same call Cancel
		/// makes when changes are discarded. The window closes in every case.
		/// </summary>
		private void CloseWindow_Click(object sender, RoutedEventArgs e)
		{
			if (IsDirty)
			{
				var dialog = new Dialog(Notifications.ConfirmSaveChanges, Notifications.Yes, Notifications.No, this);
				var dialogResult = dialog.ShowDialog();
				if (dialogResult == true)
				{
					StyleHelpers.SaveStyles();
				}
				else
				{
					EventHandlerHelpers.LoadStyles();
				}
			}

			Close();
		}

		private void StyleTitle_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
				DragMove();
		}

		/// <summary>
		/// Opens the Windows Forms color picker for the clicked swatch, preset to the swatch's
		/// opaque color and offered the palette from GetCustomColors. On OK the new color goes to
		/// the swatch and to the style field tied to that rectangle. Each if in the chain compares
		/// the sender with a different named control, so at most one matches. A cancelled dialog
		/// changes nothing.
		/// </summary>
		private void Rectangle_MouseDown(object sender, MouseButtonEventArgs e)
		{
			var colorDialog = new System.Windows.Forms.ColorDialog();
			var rectangle = (Rectangle)sender;
			colorDialog.FullOpen = true;

			colorDialog.Color = StyleHelpers.ConvertBrushToOpaqueColor(rectangle.Fill);
			colorDialog.CustomColors = GetCustomColors();
			var dialogResult = (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK);

			if (dialogResult)
			{
				rectangle.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(colorDialog.Color.A,
				colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B));

				if (Equals(rectangle, NeutralChart))
				{
					selectedStyle.neutralColor = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}
				if (Equals(rectangle, PositiveColor))
				{
					selectedStyle.positive = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, NegativeColor))
				{
					selectedStyle.negative = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, BadColor))
				{
					selectedStyle.badColor = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, GoodColor))
				{
					selectedStyle.goodColor = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, HighlightColor))
				{
					selectedStyle.highlight = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, ActualColor))
				{
					selectedStyle.actual.color = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, TargetColor))
				{
					selectedStyle.target.color = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, ForecastColor))
				{
					selectedStyle.forecast.color = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, PreviousYearColor))
				{
					selectedStyle.previousYear.color = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, LineColor))
				{
					selectedStyle.lineColor = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}
				if (Equals(rectangle, AxisColor))
				{
					selectedStyle.axisColor = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				if (Equals(rectangle, MarkerColor))
				{
					selectedStyle.markerColor = StyleHelpers.ConvertBrushToColor(rectangle.Fill);
				}

				// LoadStyle redraws every preview, so colors derived from this field update too.
				// LoadStyle also clears IsDirty, which is why the flag is set again after it.
				LoadStyle();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Hover feedback draws a grey outline. The thickness is 2 in both the enter and leave
		/// handlers; only the stroke color changes.
		/// </summary>
		private void Rectangle_MouseEnter(object sender, MouseEventArgs e)
		{
			var rectangle = (Rectangle)sender;
			rectangle.StrokeThickness = 2;
			rectangle.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(127, 127, 127));
		}

		private void Rectangle_MouseLeave(object sender, MouseEventArgs e)
		{
			var rectangle = (Rectangle)sender;
			rectangle.StrokeThickness = 2;
			rectangle.Stroke = new SolidColorBrush(System.Windows.Media.Colors.White);
		}

		/// <summary>
		/// SelectionChanged is a routed event that also bubbles up from combo boxes inside the
		/// tabs, so the source check keeps those from moving the grid. The semantic axis grid is
		/// shared by two tabs, and each tab moves it to its own fixed coordinates.
		/// </summary>
		private void MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.Source is TabControl && ColorsTab.IsSelected)
			{
				// On the colors tab the grid is shown only when the advanced colors are expanded.
				// The code detects that by the button label not starting with morePrefix.
				SemanticAxisGrid.Visibility = ColorsAdvanced.Content.ToString().StartsWith(morePrefix) ? Visibility.Collapsed : Visibility.Visible;
				SemanticAxisGrid.Margin = new Thickness(440, 330, 0, 0);
			}
			else if (e.Source is TabControl && ShapesTab.IsSelected)
			{
				SemanticAxisGrid.Visibility = Visibility.Visible;
				SemanticAxisGrid.Margin = new Thickness(150, 340, 0, 0);
			}
		}

		/// <summary>
		/// Switching styles with unsaved edits first asks whether to save. Yes saves all styles. No
		/// replaces the whole list with StyleHelpers.LoadStyleFile(), which drops edits to every
		/// style. The chosen style then becomes both the edited style and the default style.
		/// </summary>
		private void StyleCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (initializationInProgress) return;

			var index = StyleCombo.SelectedIndex;
			// -1 means the combo has no selected item, for example while its text matches no
			// style.
			if (index == -1) return;

			if (IsDirty)
			{
				var dialog = new Dialog(Notifications.ConfirmStyleModifiedSaveChanges, Notifications.Yes, Notifications.No, this);
				var dialogResult = dialog.ShowDialog();

				if (dialogResult == true)
				{
					StyleHelpers.SaveStyles();
				}
				else
				{
					AddinModule.CurrentInstance.Styles = StyleHelpers.LoadStyleFile();
				}

				IsDirty = false;
			}

			// The index was read before any reload, so after No it takes the entry at the same
			// position in the freshly loaded list.
			selectedStyle = AddinModule.CurrentInstance.Styles[index];
			AddinModule.CurrentInstance.DefaultStyle = AddinModule.CurrentInstance.Styles[index];
			LoadStyle();
		}

		/// <summary>
		/// Prompts for a name and rejects it if any style already has it, ignoring case: "Report"
		/// blocks "report". Otherwise it adds a copy of selectedStyle under that name, selects it,
		/// makes it the default and saves at once. Cancelling the prompt does nothing.
		/// </summary>
		private void CopyStyle_OnClick(object sender, RoutedEventArgs e)
		{
			var newStyleNamePrompt = new PromptDialog(RalteTra.Localizations.Style.EnterNewStyleName, this);
			var dialogResult = newStyleNamePrompt.ShowDialog();

			if (dialogResult == true)
			{
				if (AddinModule.CurrentInstance.Styles.Any(s => String.Equals(s.Name, newStyleNamePrompt.InputText, StringComparison.OrdinalIgnoreCase)))
				{
					new MessageBox(RalteTra.Localizations.Style.StyleDuplicateMsg, this).ShowDialog();
					return;
				}

				var replicateStyle = selectedStyle.CopyStyle(newStyleNamePrompt.InputText);
				AddinModule.CurrentInstance.Styles.Add(replicateStyle);
				selectedStyle = replicateStyle;
				StyleCombo.SelectedValue = selectedStyle.Name;

				AddinModule.CurrentInstance.DefaultStyle = replicateStyle;
				StyleHelpers.SaveStyles();

				new MessageBox(Notifications.StyleCopySuccessful, this).ShowDialog();
			}
		}

		/// <summary>
		/// The first entry can't be deleted. After confirmation, the entry before the selected one
		/// becomes the default, the selected style is removed, the combo moves to that previous
		/// index, and the list is saved. Example: deleting the style at index 3 leaves index 2
		/// selected and default. When the index does change, the assignment raises
		/// StyleCombo_SelectionChanged.
		/// </summary>
		private void DeleteStyle_OnClick(object sender, RoutedEventArgs e)
		{
			if (StyleCombo.SelectedIndex == 0)
			{
				new MessageBox(Notifications.CannotDeleteTheDefaultStyle, this).ShowDialog();
				return;
			}

			var dialog = new Dialog(Notifications.ConfirmStyleDelete, Notifications.Yes, Notifications.No, this);
			dialog.ShowDialog();

			if (dialog.DialogResult == true)
			{
				var index = StyleCombo.SelectedIndex;
				// This runs before the removal, while StyleCombo.SelectedIndex still points at the
				// style being deleted.
				AddinModule.CurrentInstance.DefaultStyle = AddinModule.CurrentInstance.Styles[StyleCombo.SelectedIndex - 1];
				AddinModule.CurrentInstance.Styles.Remove(selectedStyle);

				StyleCombo.SelectedIndex = index - 1;
				StyleHelpers.SaveStyles();
			}
		}

		/// <summary>
		/// Pressing Return renames the style being edited to the text typed in the combo. The first
		/// style can't be renamed. Any name that StyleHelpers.GetStyleByName finds is rejected, and
		/// that includes the current name typed unchanged.
		/// </summary>
		private void StyleCombo_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				// The combo's own index is -1 while the typed name matches no style, so the style
				// being edited gives the index.
				var index = AddinModule.CurrentInstance.Styles.IndexOf(selectedStyle);
				if (index == 0)
				{
					new MessageBox(Notifications.CannotRenameTheDefaultStyle, this).ShowDialog();
					return;
				}

				var name = StyleCombo.Text;

				if (StyleHelpers.GetStyleByName(name) != null)
				{
					new MessageBox(Notifications.StyleAlreadyExists, this).ShowDialog();
					return;
				}

				if (index != -1)
				{
					AddinModule.CurrentInstance.Styles[index].Name = name;
					new MessageBox(Notifications.RenameSuccessful, this).ShowDialog();
					// Clearing and resetting DataContext makes the combo bind again and show the
					// new name. The rename only changes a property on an existing item, not the
					// list itself.
					StyleCombo.DataContext = null;
					StyleCombo.DataContext = AddinModule.CurrentInstance.Styles;
					StyleHelpers.SaveStyles();
				}
				// Selects the renamed entry again. If selectedStyle was not in the list (index
				// -1), nothing was renamed and the combo ends with no selection.
				StyleCombo.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Writes selectedStyle.ToXML() to a file the user picks, named after the style by default.
		/// Cancelling or leaving the name empty returns silently. Any exception shows ExportProblem
		/// and is logged.
		/// </summary>
		private void ExportStyle_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var saveMenu = new System.Windows.Forms.SaveFileDialog { DefaultExt = ".xml", Filter = "XML files |*.xml", FileName = selectedStyle.Name };
				var result = saveMenu.ShowDialog();
				var fileName = saveMenu.FileName;

				if (fileName == String.Empty || result != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}

				var xml = selectedStyle.ToXML();

				// UTF8Encoding(false) writes UTF-8 without a byte order mark.
				using (var writer = new XmlTextWriter(fileName, new System.Text.UTF8Encoding(false)))
				{
					xml.Save(writer);
				}

				new MessageBox(Notifications.StyleExported, this).ShowDialog();
			}
			catch (Exception exception)
			{
				new MessageBox(Notifications.ExportProblem, this).ShowDialog();
				LogHelper.Write(Logging.DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
			}
		}

		/// <summary>
		/// Reads a style from an XML file and either adds it to the list or replaces a style with
		/// the same name. A failure while reading, parsing or building the style happens before the
		/// list is touched; it shows ImportProblem and logs the exception.
		/// </summary>
		private void ImportStyle_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var uploadMenu = new System.Windows.Forms.OpenFileDialog { DefaultExt = ".xml", Filter = "XML files |*.xml" };
				var result = uploadMenu.ShowDialog();
				var fileName = uploadMenu.FileName;

				if (fileName == String.Empty || result != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}

				// DTD processing is prohibited and no XML resolver is set. A file containing a DTD
				// therefore fails to load, and no external resources are fetched while reading.
				var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				XElement importedXml;
				using (var reader = XmlReader.Create(fileName, readerSettings))
				{
					importedXml = XElement.Load(reader);
				}

				var importStyle = new RalteTra.Standards.Style(importedXml);

				// Name matching here is exact and case-sensitive, unlike the check in
				// CopyStyle_OnClick. Only the first style with the imported name is considered.
				// Yes replaces it at the same index. No appends the import with " Copy" added to
				// its name, so "Report" becomes "Report Copy".
				var existsFlag = false;
				for (var i = 0; i < AddinModule.CurrentInstance.Styles.Count; i++)
				{
					if (AddinModule.CurrentInstance.Styles[i].Name == importStyle.Name)
					{
						existsFlag = true;
						var dialog = new Dialog(Notifications.ConfirmStyleOverwrite, Notifications.Yes, Notifications.No, this);
						dialog.ShowDialog();
						if (dialog.DialogResult == true)
						{
							AddinModule.CurrentInstance.Styles[i] = importStyle;
							break;
						}
							
						importStyle.Name = importStyle.Name + " Copy";
						AddinModule.CurrentInstance.Styles.Add(importStyle);
						break;
					}
				}

				if (!existsFlag)
				{
					AddinModule.CurrentInstance.Styles.Add(importStyle);
				}

				// The imported style becomes both the edited style and the default style, and the
				// list is saved at once.
				selectedStyle = importStyle;
				StyleCombo.SelectedValue = selectedStyle.Name;
				AddinModule.CurrentInstance.DefaultStyle = importStyle;
				StyleHelpers.SaveStyles();
				new MessageBox(Notifications.StyleImported, this).ShowDialog();
			}
			catch (Exception exception)
			{
				new MessageBox(Notifications.ImportProblem, this).ShowDialog();
				LogHelper.Write(Logging.DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
			}
		}

		/// <summary>
		/// Restores a style from StyleHelpers.GetDefaultStyleByName for the same name, replacing it
		/// at its position in the list. If no such default exists, nothing changes. Otherwise the
		/// controls are reloaded and the reset is saved immediately.
		/// </summary>
		private void ResetStyle_Click(object sender, RoutedEventArgs e)
		{
			var dialog = new Dialog(Notifications.ConfirmStyleReset, Notifications.Yes, Notifications.No, this);

			var dialogResult = dialog.ShowDialog();

			if (dialogResult == true)
			{
				var defaultStyle = StyleHelpers.GetDefaultStyleByName(selectedStyle.Name);
				if (defaultStyle != null)
				{
					AddinModule.CurrentInstance.Styles[AddinModule.CurrentInstance.Styles.IndexOf(selectedStyle)] = defaultStyle;
					selectedStyle = defaultStyle;
					AddinModule.CurrentInstance.DefaultStyle = defaultStyle;
					IsDirty = false;
					LoadStyle();

					StyleCombo.SelectedValue = selectedStyle.Name;
					StyleHelpers.SaveStyles();
				}
			}
		}

		/// <summary>
		/// With unsaved edits, closing requires confirming the discard; answering No keeps the
		/// window open with the edits intact. Both closing paths run EventHandlerHelpers.LoadStyles
		/// before the window closes.
		/// </summary>
		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			if (IsDirty)
			{
				var dialog = new Dialog(Notifications.ConfirmDiscardChanges, Notifications.Yes, Notifications.No, this);
				var dialogResult = dialog.ShowDialog();

				if (dialogResult == true)
				{
					EventHandlerHelpers.LoadStyles();
					Close();
				}
			}
			else
			{
				EventHandlerHelpers.LoadStyles();
				Close();
			}
		}

		/// <summary>
		/// Saves all styles and closes without asking. Before that, the scenario aliases held by
		/// AddinModule are refreshed from StyleHelpers.LoadScenarioAliases.
		/// </summary>
		private void OK_Click(object sender, RoutedEventArgs e)
		{
			AddinModule.CurrentInstance.scenarioAliases = StyleHelpers.LoadScenarioAliases();

			StyleHelpers.SaveStyles();
			Close();
		}

		/// <summary>
		/// Toggles the stored flag instead of reading IsChecked. This stays correct only because
		/// each click flips the box once and LoadStyle set the box from the same flag.
		/// </summary>
		private void ItalicRelativeLabels_Click(object sender, RoutedEventArgs e)
		{
			if (initializationInProgress) return;

			selectedStyle.italicRelativeLabels = !selectedStyle.italicRelativeLabels;
			IsDirty = true;
		}

		/// <summary>
		/// Change events raised while the window first lays out and renders can mark it dirty.
		/// Clearing the flag here keeps OK and Cancel hidden until the user edits something.
		/// </summary>
		private void Window_ContentRendered(object sender, EventArgs e)
		{
			IsDirty = false;
		}

		/// <summary>
		/// An indeterminate (null) IsChecked counts as false.
		/// </summary>
		private void UseVarianceColorsForMarkers_Click(object sender, RoutedEventArgs e)
		{
			if (initializationInProgress) return;

			selectedStyle.useVarianceColorsForMarkers = UseVarianceColorsForMarkers.IsChecked == true;
			IsDirty = true;
		}

		#endregion eventhandlers

		#region private methods

		/// <summary>
		/// Loads the swatch fills and the four scenario-color combos from the style. Setting a
		/// combo index can run its SelectionChanged handler, which writes the same value back. The
		/// preview helpers at the end then redraw with the scenario-dependent colors.
		/// </summary>
		private void SetColors()
		{
			NeutralChart.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.neutralColor);
			GoodColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.goodColor);
			BadColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.badColor);
			PositiveColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.positive);
			NegativeColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.negative);
			HighlightColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.highlight);

			PreviousYearColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.previousYear.color);
			ActualColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.actual.color);
			ForecastColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.forecast.color);
			TargetColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.target.color);

			LineColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.lineColor);
			AxisColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.axisColor);
			// The semantic axis swatch shows the same axisColor as the axis swatch.
			SemanticAxisColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.axisColor);
			MarkerColor.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.markerColor);

			// In each of these combos, index 1 means scenario colors and index 0 means the single
			// color.
			DefaultColorAdvancedComboBox.SelectedIndex = selectedStyle.useScenariosForFillColor ? 1 : 0;
			LineColorAdvancedComboBox.SelectedIndex = selectedStyle.useScenariosForLineColor ? 1 : 0;
			MarkerColorAdvancedComboBox.SelectedIndex = selectedStyle.useScenariosForMarkerColor ? 1 : 0;
			SemanticAxisColorComboBox.SelectedIndex = selectedStyle.useScenariosForAxisColor ? 1 : 0;

			SetDefaultColorsPreview();
			SetLineColorsPreview();
			SetMarkerColorsPreview();
			SetSemanticAxisColorsPreview();
		}

		/// <summary>
		/// Pattern previews are painted in the fill colors, so refreshing them also rebuilds the
		/// fill previews.
		/// </summary>
		private void SetPatternCombos()
		{
			RefreshPatternsPreview();
		}

		private void SetBorderValues()
		{
			PreviousYearPreview.StrokeThickness = selectedStyle.previousYear.border;
			ActualPreview.StrokeThickness = selectedStyle.actual.border;
			ForecastPreview.StrokeThickness = selectedStyle.forecast.border;
			TargetPreview.StrokeThickness = selectedStyle.target.border;
		}

		/// <summary>
		/// The combo's item order must match the numeric values of DeviationShapes, because the
		/// enum is cast straight to an index. At most one up/down preview pair stays visible. The
		/// others are Hidden, which keeps their layout space.
		/// </summary>
		private void SetShapes()
		{
			DeviationsComboColor.SelectedIndex = (int)selectedStyle.deviationShape;
			SetPentagonVisibility(selectedStyle.deviationShape == DeviationShapes.PentagonArrow);
			SetHalfBlockVisibility(selectedStyle.deviationShape == DeviationShapes.HalfBlock);
			SetFullBlockVisiblitiy(selectedStyle.deviationShape == DeviationShapes.FullBlock);
		}

		private void SetFullBlockVisiblitiy(bool show)
		{
			Visibility visibility = show ? Visibility.Visible : Visibility.Hidden;
			FullBlockDown.Visibility = visibility;
			FullBlockUp.Visibility = visibility;
		}

		private void SetHalfBlockVisibility(bool show)
		{
			Visibility visibility = show ? Visibility.Visible : Visibility.Hidden;
			HalfBlockDown.Visibility = visibility;
			HalfBlockUp.Visibility = visibility;
		}

		private void SetPentagonVisibility(bool show)
		{
			Visibility visibility = show ? Visibility.Visible : Visibility.Hidden;
			PentagonArrowDown.Visibility = visibility;
			PentagonArrowUp.Visibility = visibility;
		}

		/// <summary>
		/// Windows Forms NumericUpDown values are decimal. Assigning a value outside the control's
		/// Minimum and Maximum throws.
		/// </summary>
		private void SetMarkerShapeSizes()
		{
			MarkerSize.Value = selectedStyle.markerSize;
			InnerMarkerSize.Value = selectedStyle.innerMarkerSize;
		}

		/// <summary>
		/// Each combo index is the integer value of Scenario.Shape, so the item order built by
		/// LoadMarkerShapeCombos must match that enum.
		/// </summary>
		private void SetMarkerShapeCombos()
		{
			PreviousYearShape.SelectedIndex = (int)selectedStyle.previousYear.markerShape;
			ActualShape.SelectedIndex = (int)selectedStyle.actual.markerShape;
			ForecastShape.SelectedIndex = (int)selectedStyle.forecast.markerShape;
			TargetShape.SelectedIndex = (int)selectedStyle.target.markerShape;
		}

		/// <summary>
		/// Rebuilds the four marker shape combos with the same five black shapes in a fixed order:
		/// circle, rhombus, square, triangle up and dash. Shape_SelectionChanged reads a
		/// Scenario.Shape from each item's Tag, and SetMarkerShapeCombos selects items by enum
		/// value, so this order and the enum's values must agree.
		/// </summary>
		private void LoadMarkerShapeCombos()
		{
			var comboBoxes = new []{
				new { Combo = PreviousYearShape },
				new { Combo = ActualShape },
				new { Combo = ForecastShape },
				new { Combo = TargetShape }
			};

			foreach (var comboBox in comboBoxes)
			{
				comboBox.Combo.Items.Clear();
				StyleHelpers.AddCircle(comboBox.Combo, Brushes.Black, Brushes.Black);
				StyleHelpers.AddRhombus(comboBox.Combo, Brushes.Black, Brushes.Black);
				StyleHelpers.AddSquare(comboBox.Combo, Brushes.Black, Brushes.Black);
				StyleHelpers.AddTriangleUp(comboBox.Combo, Brushes.Black, Brushes.Black);
				StyleHelpers.AddDash(comboBox.Combo, Brushes.Black, Brushes.Black);
			}
		}

		/// <summary>
		/// The combo index equals the DifferenceDeviationShape value, so the item order and the
		/// enum must agree.
		/// </summary>
		private void SetDifferenceDeviationShape()
		{
			DifferenceHighlightShape.SelectedIndex = (int)selectedStyle.differenceDeviationShape;
			SetDifferenceDeviationShapePreview(selectedStyle.differenceDeviationShape);
		}

		/// <summary>
		/// Casts the combo index directly to DeviationShapes and shows only the matching preview
		/// pair.
		/// </summary>
		private void DeviationsCombo_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (initializationInProgress) return;

			var combo = sender as ComboBox;

			selectedStyle.deviationShape = (DeviationShapes)combo.SelectedIndex;


			SetPentagonVisibility(selectedStyle.deviationShape == DeviationShapes.PentagonArrow);
			SetHalfBlockVisibility(selectedStyle.deviationShape == DeviationShapes.HalfBlock);
			SetFullBlockVisiblitiy(selectedStyle.deviationShape == DeviationShapes.FullBlock);

			IsDirty = true;
		}

		/// <summary>
		/// Writes the chosen shape to the scenario whose combo raised the event and redraws its
		/// preview. Previous year has two previews: the first uses the inner marker size and the
		/// second the full size. While MarkersToggleButton is unchecked, a change to the actual
		/// shape is copied to the other three combos. Each of those assignments raises this handler
		/// again for its own combo.
		/// </summary>
		private void Shape_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (initializationInProgress) return;

			var combo = (ComboBox)sender;
			// The items are read late-bound, so the Tag is checked only at run time, when it is
			// cast to Scenario.Shape.
			dynamic shape = combo.SelectedItem;
			// The selected item is null when a combo's selection is cleared, for example while its
			// items are emptied.
			if (shape != null)
			{
				var size = GetAdjustedMarkerPreviewSize(selectedStyle.markerSize);
				var innerSize = GetAdjustedMarkerPreviewSize(selectedStyle.innerMarkerSize);
				if (Equals(PreviousYearShape, combo))
				{
					selectedStyle.previousYear.markerShape = (Scenario.Shape)shape.Tag;
					SetMarkerShapePreview(PreviousYearMarkerCanvas, selectedStyle.previousYear.markerShape, selectedStyle.GetScenarioMarkerColor(selectedStyle.previousYear), innerSize);
					SetMarkerShapePreview(PreviousYearMarkerCanvas2, selectedStyle.previousYear.markerShape, selectedStyle.GetScenarioMarkerColor(selectedStyle.previousYear), size);
				}
				else if (Equals(ActualShape, combo))
				{
					selectedStyle.actual.markerShape = (Scenario.Shape)shape.Tag;
					SetMarkerShapePreview(ActualMarkerCanvas, selectedStyle.actual.markerShape, selectedStyle.GetScenarioMarkerColor(selectedStyle.actual), size);

					if (MarkersToggleButton.IsChecked != true)
					{
						PreviousYearShape.SelectedIndex = (int)selectedStyle.actual.markerShape;
						ForecastShape.SelectedIndex = (int)selectedStyle.actual.markerShape;
						TargetShape.SelectedIndex = (int)selectedStyle.actual.markerShape;
					}
				}
				else if (Equals(ForecastShape, combo))
				{
					selectedStyle.forecast.markerShape = (Scenario.Shape)shape.Tag;
					SetMarkerShapePreview(ForecastMarkerCanvas, selectedStyle.forecast.markerShape, selectedStyle.GetScenarioMarkerColor(selectedStyle.forecast), size);
				}
				else if (Equals(TargetShape, combo))
				{
					selectedStyle.target.markerShape = (Scenario.Shape)shape.Tag;
					SetMarkerShapePreview(TargetMarkerCanvas, selectedStyle.target.markerShape, selectedStyle.GetScenarioMarkerColor(selectedStyle.target), size);
				}

				IsDirty = true;
			}
		}

		/// <summary>
		/// Scales a marker size by 1.4 and by 96 over the horizontal screen DPI. Size 10 at 96 DPI
		/// gives 14. At 144 DPI it gives 10 × 1.4 × 0.667 ≈ 9.33, so a higher DPI gives a smaller
		/// value.
		/// </summary>
		private double GetAdjustedMarkerPreviewSize(int markerSize)
		{
			return markerSize * 1.4 * (96d / AddinModule.CurrentInstance.dpiX);
		}

		/// <summary>
		/// Replaces the canvas content with a single new shape. Fill and stroke share the color,
		/// except on the target canvas, whose stroke is white.
		/// </summary>
		private void SetMarkerShapePreview(Canvas container, Scenario.Shape shape, System.Drawing.Color color, double size)
		{
			container.Children.Clear();
			var fillBrush = StyleHelpers.ConvertColorToBrush(color);
			var strokeBrush = StyleHelpers.ConvertColorToBrush(color);
			if (Equals(TargetMarkerCanvas, container))
			{
				strokeBrush = Brushes.White;
			}

			var shapeImage = StyleHelpers.CreateShape(shape, strokeBrush, fillBrush, size);
			container.Children.Add(shapeImage);
		}

		/// <summary>
		/// decimal.ToInt32 truncates toward zero, so 7.9 would be stored as 7. All five previews
		/// are redrawn because four of them use the full marker size.
		/// </summary>
		private void MarkerSize_ValueChanged(object sender, EventArgs e)
		{
			if (initializationInProgress) return;

			var numUpDown = (System.Windows.Forms.NumericUpDown)sender;

			selectedStyle.markerSize = decimal.ToInt32(numUpDown.Value);
			RefreshAllMarkerPreviews();
			IsDirty = true;
		}

		/// <summary>
		/// Only the first previous-year preview uses the inner marker size, so it is the only one
		/// redrawn.
		/// </summary>
		private void InnerMarkerSize_ValueChanged(object sender, EventArgs e)
		{
			if (initializationInProgress) return;

			var numUpDown = (System.Windows.Forms.NumericUpDown)sender;

			selectedStyle.innerMarkerSize = decimal.ToInt32(numUpDown.Value);
			
			RefreshMarkerPreview(PreviousYearMarkerCanvas, selectedStyle.previousYear, 5, 77, true);
			IsDirty = true;
		}

		/// <summary>
		/// Each preview is placed at its own fixed anchor point. The first previous-year preview is
		/// drawn with the inner marker size.
		/// </summary>
		private void RefreshAllMarkerPreviews()
		{
			RefreshMarkerPreview(PreviousYearMarkerCanvas, selectedStyle.previousYear, 5, 77, true);
			RefreshMarkerPreview(PreviousYearMarkerCanvas2, selectedStyle.previousYear, 38, 76);
			RefreshMarkerPreview(ActualMarkerCanvas, selectedStyle.actual, 87, 67);
			RefreshMarkerPreview(ForecastMarkerCanvas, selectedStyle.forecast, 137, 52);
			RefreshMarkerPreview(TargetMarkerCanvas, selectedStyle.target, 187, 12);
		}

		/// <summary>
		/// The shape is drawn at the DPI-adjusted size but positioned using the raw marker size, as
		/// AdjustMarkerPreviewPosition shows.
		/// </summary>
		private void RefreshMarkerPreview(Canvas markerContainer, Scenario scenario, double leftMargin, double topMargin, bool useInnerMarkerSize = false)
		{
			int markerSize = useInnerMarkerSize ? selectedStyle.innerMarkerSize : selectedStyle.markerSize;
			var size = GetAdjustedMarkerPreviewSize(markerSize);

			SetMarkerShapePreview(markerContainer, scenario.markerShape, selectedStyle.GetScenarioMarkerColor(scenario), size);
			AdjustMarkerPreviewPosition(markerContainer, markerSize, leftMargin, topMargin);
		}

		/// <summary>
		/// Moves the canvas so the marker sits around the given point. The offset is half the size,
		/// truncated, plus 2. Example: size 9 at (87, 67) gives an offset of 4 + 2 = 6 and a margin
		/// of (81, 61). An empty canvas is left where it is.
		/// </summary>
		private void AdjustMarkerPreviewPosition(Canvas container, double size, double left, double top)
		{
			if (container.Children.Count == 0) return;

			var diff = (int)(size/2)+2;
			container.Margin = new Thickness(left-diff, top-diff, 0, 0);
		}


		/// <summary>
		/// Uses the same index-to-enum mapping as SetDifferenceDeviationShape.
		/// </summary>
		private void DifferenceHighlightShape_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (initializationInProgress) return;

			var combo = sender as ComboBox;
			selectedStyle.differenceDeviationShape = (DifferenceDeviationShape)combo.SelectedIndex;
			SetDifferenceDeviationShapePreview(selectedStyle.differenceDeviationShape);
			IsDirty = true;
		}

		/// <summary>
		/// At most one of the three positive-difference previews is visible. Hidden keeps each
		/// one's layout space.
		/// </summary>
		private void SetDifferenceDeviationShapePreview(DifferenceDeviationShape differenceDeviationShape)
		{
			DifferencePositiveBlock.Visibility = differenceDeviationShape == DifferenceDeviationShape.Block
				? Visibility.Visible
				: Visibility.Hidden;
			DifferencePositiveArrowOpen.Visibility = differenceDeviationShape == DifferenceDeviationShape.ArrowOpen
				? Visibility.Visible
				: Visibility.Hidden;
			DifferencePositiveArrowTriangle.Visibility = differenceDeviationShape == DifferenceDeviationShape.ArrowTriangle
				? Visibility.Visible
				: Visibility.Hidden;
		}

		/// <summary>
		/// The decimal value is narrowed to float for the style.
		/// </summary>
		private void AxisWeight_ValueChanged(object sender, EventArgs e)
		{
			if (initializationInProgress) return;

			var value = (float)((System.Windows.Forms.NumericUpDown)sender).Value;

			selectedStyle.axisWeight = value;
			IsDirty = true;
		}

		/// <summary>
		/// Flips the expanded state and relabels the button. The scenario color options stay
		/// visible when collapsed if any color combo already uses scenario colors, so a setting in
		/// use is not hidden.
		/// </summary>
		private void ColorsAdvanced_Click(object sender, RoutedEventArgs e)
		{
			showMoreColorOptions = !showMoreColorOptions;
			ColorsAdvanced.Content = showMoreColorOptions ? lessPrefix + " " + RalteTra.Localizations.Style.LessColors : morePrefix + " " + RalteTra.Localizations.Style.MoreColors;
			ShowAdvancedAxisOptions();
			DisplayAdvancedColorsOptions(showMoreColorOptions || ShouldDisplayAdvancedColorsOptions());
			DisplayRelativeMarkerCheckbox();
		}

		/// <summary>
		/// The semantic axis grid stays visible on the shapes tab even when the colors are
		/// collapsed.
		/// </summary>
		private void ShowAdvancedAxisOptions()
		{
			AxisColorPanel.Visibility = showMoreColorOptions ? Visibility.Visible : Visibility.Collapsed;
			SemanticAxisGrid.Visibility = showMoreColorOptions || ShapesTab.IsSelected ? Visibility.Visible : Visibility.Collapsed;
			SemanticAxisColorsPanel.Visibility = showMoreColorOptions ? Visibility.Visible : Visibility.Collapsed;
			ColorsAdvanced.Content = showMoreColorOptions ? lessPrefix + " " + RalteTra.Localizations.Style.LessColors : morePrefix + " " + RalteTra.Localizations.Style.MoreColors;
		}

		private void DisplayAdvancedColorsOptions(bool show)
		{
			DefaultColorAdvancedComboBox.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
			LineColorAdvancedComboBox.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
			MarkerColorAdvancedComboBox.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
			ScenarioColorsPanel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// True when the fill, line or marker combo is set to scenario colors. The semantic axis
		/// combo is not considered.
		/// </summary>
		private bool ShouldDisplayAdvancedColorsOptions()
		{
			return DefaultColorAdvancedComboBox.SelectedIndex == 1 ||
			       LineColorAdvancedComboBox.SelectedIndex == 1 ||
			       MarkerColorAdvancedComboBox.SelectedIndex == 1;
		}

		private void DisplayRelativeMarkerCheckbox()
		{
			UseVarianceColorsForMarkers.Visibility = showMoreColorOptions ? Visibility.Visible : Visibility.Collapsed;
		}
		
		/// <summary>
		/// Visibility is updated before the initialization guard, so the swatches match the stored
		/// setting during construction. The style itself is written only after the guard. The
		/// pattern previews are refreshed too, because they are painted with the fill colors.
		/// </summary>
		private void DefaultColorAdvancedCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var alternateStyleEnabled = DefaultColorAdvancedComboBox.SelectedIndex == 1;
			DefaultColor.Visibility = alternateStyleEnabled ? Visibility.Collapsed : Visibility.Visible;
			DefaultColorScenarios.Visibility = alternateStyleEnabled ? Visibility.Visible : Visibility.Collapsed;
			
			if (initializationInProgress) return;
			
			selectedStyle.useScenariosForFillColor = alternateStyleEnabled;
			SetDefaultColorsPreview();
			SetPatternCombos();
			IsDirty = true;
		}

		/// <summary>
		/// Reads the fill colors through the style's ActualFillColor-style properties rather than
		/// the raw color fields.
		/// </summary>
		private void SetDefaultColorsPreview()
		{
			ActualPreview.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.ActualFillColor);
			PreviousYearPreview.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.PreviousYearFillColor);
			ForecastPreview.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.ForecastFillColor);
			TargetPreview.Fill = StyleHelpers.ConvertColorToBrush(selectedStyle.TargetFillColor);
		}

		/// <summary>
		/// Unlike the fill combo, this handler has no initialization guard. It therefore also
		/// writes useScenariosForLineColor and sets IsDirty while the constructor fills the
		/// controls; the constructor clears the flag afterwards.
		/// </summary>
		private void LineColorAdvancedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var alternateStyleEnabled = LineColorAdvancedComboBox.SelectedIndex == 1;
			LineColor.Visibility = alternateStyleEnabled ? Visibility.Collapsed : Visibility.Visible;
			LineColorScenarios.Visibility = alternateStyleEnabled ? Visibility.Visible : Visibility.Collapsed;
			selectedStyle.useScenariosForLineColor = alternateStyleEnabled;

			SetLineColorsPreview();
			IsDirty = true;
		}

		/// <summary>
		/// Each scenario has two preview lines, which are used together for the double line
		/// pattern.
		/// </summary>
		private void SetLineColorsPreview()
		{
			PreviousYearLine.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.PreviousYearLineColor);
			PreviousYearLine2.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.PreviousYearLineColor);
			ActualLine.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.ActualLineColor);
			ActualLine2.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.ActualLineColor);
			ForecastLine.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.ForecastLineColor);
			ForecastLine2.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.ForecastLineColor);
			TargetLine.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.TargetLineColor);
			TargetLine2.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.TargetLineColor);
		}

		/// <summary>
		/// Like the line color combo, this handler runs without an initialization guard.
		/// </summary>
		private void MarkerColorAdvancedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var alternateStyleEnabled = MarkerColorAdvancedComboBox.SelectedIndex == 1;
			selectedStyle.useScenariosForMarkerColor = alternateStyleEnabled;
			MarkerColor.Visibility = alternateStyleEnabled ? Visibility.Collapsed : Visibility.Visible;
			MarkerColorScenarios.Visibility = alternateStyleEnabled ? Visibility.Visible : Visibility.Collapsed;

			SetMarkerColorsPreview();
			IsDirty = true;
		}

		private void SetMarkerColorsPreview()
		{
			SetPreviewMarkerColor(PreviousYearMarkerCanvas, selectedStyle.PreviousYearMarkerColor);
			SetPreviewMarkerColor(PreviousYearMarkerCanvas2, selectedStyle.PreviousYearMarkerColor);
			SetPreviewMarkerColor(ActualMarkerCanvas, selectedStyle.ActualMarkerColor);
			SetPreviewMarkerColor(ForecastMarkerCanvas, selectedStyle.ForecastMarkerColor);
			SetPreviewMarkerColor(TargetMarkerCanvas, selectedStyle.TargetMarkerColor);
		}

		/// <summary>
		/// Recolors the marker already drawn in the canvas instead of rebuilding it. Only a first
		/// child that is a WPF Shape is changed. An empty canvas, or one holding another kind of
		/// element, is left as it is.
		/// </summary>
		private void SetPreviewMarkerColor(Canvas markerContainer, System.Drawing.Color color)
		{
			if (markerContainer?.Children.Count > 0)
			{
				var shape = markerContainer.Children[0] as Shape;
				if (shape == null) return;

				var brush = StyleHelpers.ConvertColorToBrush(color);


				shape.Fill = brush;
				shape.Stroke = brush;
			}
		}

		/// <summary>
		/// Follows the same pattern as the other scenario color combos, also without an
		/// initialization guard.
		/// </summary>
		private void SemanticAxisColorComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var alternateStyleEnabled = SemanticAxisColorComboBox.SelectedIndex == 1;
			selectedStyle.useScenariosForAxisColor = alternateStyleEnabled;
			SemanticAxisColor.Visibility = alternateStyleEnabled ? Visibility.Collapsed : Visibility.Visible;
			SemanticAxisColorScenarios.Visibility = alternateStyleEnabled ? Visibility.Visible : Visibility.Collapsed;
			SetSemanticAxisColorsPreview();
			IsDirty = true;
		}

		private void SetSemanticAxisColorsPreview()
		{
			PreviousYearSemanticAxisPreview.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.PreviousYearSemanticAxisColor);
			ActualSemanticAxisPreview.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.ActualSemanticAxisColor);
			ForecastSemanticAxisPreview.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.ForecastSemanticAxisColor);
			TargetSemanticAxisPreview.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.TargetSemanticAxisColor);

			PreviousYearSemanticAxisPreview2.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.PreviousYearSemanticAxisColor);
			ActualSemanticAxisPreview2.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.ActualSemanticAxisColor);
			ForecastSemanticAxisPreview2.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.ForecastSemanticAxisColor);
			TargetSemanticAxisPreview2.Stroke = StyleHelpers.ConvertColorToBrush(selectedStyle.TargetSemanticAxisColor);
		}

		/// <summary>
		/// Opens the fill pattern picker just below the clicked button. The position is the
		/// window's Left and Top, plus the button's offset inside the window, plus the button's
		/// height. Example: a window at (100, 200) with the button at (40, 300) and 25 high opens
		/// the picker at (140, 525).
		/// </summary>
		private void FillPatternButton_Click(object sender, RoutedEventArgs e)
		{
			var button = sender as Button;

			var location = button.TransformToAncestor(this).Transform(new Point(0, 0));
			var left = Left + location.X;
			var top = Top + location.Y + button.Height;

			if (Equals(PreviousYearPatternButton, button))
			{
				ShowPatternControl(left, top, selectedStyle.previousYear, PreviousYearPatternRectangle);
			}
			else if (Equals(ActualPatternButton, button))
			{
				ShowPatternControl(left, top, selectedStyle.actual, ActualPatternRectangle);
			}
			else if (Equals(ForecastPatternButton, button))
			{
				ShowPatternControl(left, top, selectedStyle.forecast, ForecastPatternRectangle);
			}
			else if (Equals(TargetPatternButton, button))
			{
				ShowPatternControl(left, top, selectedStyle.target, TargetPatternRectangle);
			}
		}

		/// <summary>
		/// The picker is shown without blocking. Each PropertyChanged it raises marks the window
		/// dirty and redraws the pattern previews. Every click creates a new picker and a new
		/// subscription.
		/// </summary>
		private void ShowPatternControl(double left, double top, Scenario scenario, Rectangle rectangle)
		{
			var picker = new PatternControl(this, scenario);
			picker.PropertyChanged += PatternPicker_PropertyChanged;
			picker.Left = left;
			picker.Top = top;
			picker.Show();
		}

		private void PatternPicker_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			IsDirty = true;
			RefreshPatternsPreview();
		}

		/// <summary>
		/// For each scenario, the preview rectangle gets the pattern in the scenario's fill color
		/// and the button swatch gets the same pattern in black. CopyRectangle also copies the
		/// pattern rectangle's stroke thickness, so SetBorderValues runs last to restore each
		/// scenario's border width.
		/// </summary>
		private void RefreshPatternsPreview()
		{
			var rectangle = StyleHelpers.GetPatternRectangle(selectedStyle.previousYear.pattern, selectedStyle.PreviousYearFillColor);
			CopyRectangle(PreviousYearPreview, rectangle);

			rectangle = StyleHelpers.GetPatternRectangle(selectedStyle.previousYear.pattern, System.Drawing.Color.Black);
			CopyRectangle(PreviousYearPatternRectangle, rectangle);

			rectangle = StyleHelpers.GetPatternRectangle(selectedStyle.actual.pattern, selectedStyle.ActualFillColor);
			CopyRectangle(ActualPreview, rectangle);

			rectangle = StyleHelpers.GetPatternRectangle(selectedStyle.actual.pattern, System.Drawing.Color.Black);
			CopyRectangle(ActualPatternRectangle, rectangle);

			rectangle = StyleHelpers.GetPatternRectangle(selectedStyle.forecast.pattern, selectedStyle.ForecastFillColor);
			CopyRectangle(ForecastPreview, rectangle);

			rectangle = StyleHelpers.GetPatternRectangle(selectedStyle.forecast.pattern, System.Drawing.Color.Black);
			CopyRectangle(ForecastPatternRectangle, rectangle);

			rectangle = StyleHelpers.GetPatternRectangle(selectedStyle.target.pattern, selectedStyle.TargetFillColor);
			CopyRectangle(TargetPreview, rectangle);

			rectangle = StyleHelpers.GetPatternRectangle(selectedStyle.target.pattern, System.Drawing.Color.Black);
			CopyRectangle(TargetPatternRectangle, rectangle);

			SetBorderValues();
		}

		/// <summary>
		/// Places the line pattern picker the same way as FillPatternButton_Click places the fill
		/// pattern picker.
		/// </summary>
		private void LinePatternButton_Click(object sender, RoutedEventArgs e)
		{
			var button = sender as Button;

			var location = button.TransformToAncestor(this).Transform(new Point(0, 0));
			var left = Left + location.X;
			var top = Top + location.Y + button.Height;

			if (Equals(PreviousYearLinePatternButton, button))
			{
				ShowLinePatternControl(left, top, selectedStyle.previousYear);
			}
			else if (Equals(ActualLinePatternButton, button))
			{
				ShowLinePatternControl(left, top, selectedStyle.actual);
			}
			else if (Equals(ForecastLinePatternButton, button))
			{
				ShowLinePatternControl(left, top, selectedStyle.forecast);
			}
			else if (Equals(TargetLinePatternButton, button))
			{
				ShowLinePatternControl(left, top, selectedStyle.target);
			}
		}

		/// <summary>
		/// Semantic axis pickers redraw only the semantic axis previews. Line pickers redraw the
		/// line previews. While the style has no custom semantic axis style, line pickers also
		/// redraw the semantic axis previews, so those follow line changes in that mode.
		/// </summary>
		private void ShowLinePatternControl(double left, double top, Scenario scenario, bool isSemanticAxisSetting = false)
		{
			var picker = new LinePatternControl(this, scenario, isSemanticAxisSetting);
			if (isSemanticAxisSetting)
			{
				picker.PropertyChanged += SemanticAxisPatternControl_PropertyChanged;
			}
			else
			{
				picker.PropertyChanged += LinePatternControl_PropertyChanged;
				if (!selectedStyle.useCustomSemanticAxisStyle)
				{
					picker.PropertyChanged += SemanticAxisPatternControl_PropertyChanged;
				}
			}
			picker.Left = left;
			picker.Top = top;
			picker.Show();
		}

		/// <summary>
		/// Any change reported by a line pattern picker marks the window dirty and redraws all four
		/// line previews.
		/// </summary>
		private void LinePatternControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			IsDirty = true;
			RefreshLinePatternsPreview();
		}

		private void SemanticAxisPatternControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			IsDirty = true;
			ApplySemanticAxisPreview();
		}

		/// <summary>
		/// Each image is picked by casting the scenario's pattern to an index into linePatterns.
		/// </summary>
		private void RefreshLinePatternsPreview()
		{
			ActualLinePatternImage.Source = linePatterns[(int)selectedStyle.actual.linePattern];
			ForecastLinePatternImage.Source = linePatterns[(int)selectedStyle.forecast.linePattern];
			TargetLinePatternImage.Source = linePatterns[(int)selectedStyle.target.linePattern];
			PreviousYearLinePatternImage.Source = linePatterns[(int)selectedStyle.previousYear.linePattern];

			ApplyLinePreview(ActualLine, ActualLine2, selectedStyle.actual);
			ApplyLinePreview(PreviousYearLine, PreviousYearLine2, selectedStyle.previousYear);
			ApplyLinePreview(ForecastLine, ForecastLine2, selectedStyle.forecast);
			ApplyLinePreview(TargetLine, TargetLine2, selectedStyle.target);
		}

		/// <summary>
		/// A double line is drawn as two solid lines, each half the weight: weight 3 gives two
		/// lines of 1.5. Any other pattern draws the first line at full weight with that pattern's
		/// dash array and collapses the second.
		/// </summary>
		private void ApplyLinePreview(Line line1, Line line2, Scenario scenario)
		{
			if (scenario.linePattern == Scenario.LinePattern.DoubleLine)
			{
				line2.Visibility = Visibility.Visible;
				line1.StrokeThickness = scenario.lineWeight / 2f;
				line2.StrokeThickness = scenario.lineWeight / 2f;
				line1.StrokeDashArray = new DoubleCollection();
				line2.StrokeDashArray = new DoubleCollection();
			}
			else
			{
				line2.Visibility = Visibility.Collapsed;
				line1.StrokeThickness = scenario.lineWeight;
				line1.StrokeDashArray = GetDashValueFromLinePattern(scenario.linePattern);
			}
		}

		/// <summary>
		/// Follows the same drawing rules as ApplyLinePreview, with the pattern and weight passed
		/// in.
		/// </summary>
		private void ApplySemanticAxisLinePreview(Line line1, Line line2, Scenario.LinePattern linePattern, float lineWeight)
		{
			if (linePattern == Scenario.LinePattern.DoubleLine)
			{
				line2.Visibility = Visibility.Visible;
				line1.StrokeThickness = lineWeight / 2f;
				line2.StrokeThickness = lineWeight / 2f;
				line1.StrokeDashArray = new DoubleCollection();
				line2.StrokeDashArray = new DoubleCollection();
			}
			else
			{
				line2.Visibility = Visibility.Collapsed;
				line1.StrokeThickness = lineWeight;
				line1.StrokeDashArray = GetDashValueFromLinePattern(linePattern);
			}
		}

		/// <summary>
		/// WPF dash arrays are measured in multiples of the stroke thickness, so a dash line of
		/// weight 2 gives dashes 5 units long and gaps 4 units long. Solid, double and unknown
		/// patterns get an empty array, which draws a solid line.
		/// </summary>
		private DoubleCollection GetDashValueFromLinePattern(Scenario.LinePattern linePattern)
		{
			switch (linePattern)
			{
				case Scenario.LinePattern.SolidLine:
					return new DoubleCollection();
				case Scenario.LinePattern.DoubleLine:
					return new DoubleCollection();
				case Scenario.LinePattern.RoundDot:
					return new DoubleCollection(new List<double> { 0.5, 1 });
				case Scenario.LinePattern.SquareDot:
					return new DoubleCollection(new List<double> { 1, 1 });
				case Scenario.LinePattern.DashLine:
					return new DoubleCollection(new List<double> { 2.5, 2 });
				default:
					return new DoubleCollection();
			}
		}

		/// <summary>
		/// Checked means each scenario has its own marker. When the toggle is turned off, the
		/// actual shape is copied to the other three combos, and their SelectionChanged handler
		/// writes the shape into each scenario.
		/// </summary>
		private void MarkersToggleButton_Click(object sender, RoutedEventArgs e)
		{
			SetMarkersControlsLayout(MarkersToggleButton.IsChecked == true);

			if (MarkersToggleButton.IsChecked != true)
			{
				PreviousYearShape.SelectedIndex = (int)selectedStyle.actual.markerShape;
				ForecastShape.SelectedIndex = (int)selectedStyle.actual.markerShape;
				TargetShape.SelectedIndex = (int)selectedStyle.actual.markerShape;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Shows the three other shape combos only when each scenario has its own marker. The
		/// actual combo and the panel move to fixed margins for each layout.
		/// </summary>
		private void SetMarkersControlsLayout(bool showAll)
		{
			PreviousYearShape.Visibility = showAll ? Visibility.Visible : Visibility.Collapsed;
			ForecastShape.Visibility = showAll ? Visibility.Visible : Visibility.Collapsed;
			TargetShape.Visibility = showAll ? Visibility.Visible : Visibility.Collapsed;
			MarkersToggleButton.Content = showAll ? "<<" : ">>";
			ActualShape.Margin = showAll ? new Thickness(3, 20, 3, 20) : new Thickness(13, 20, 13, 20);
			MarkersPanel.Margin = showAll ? new Thickness(420, 15, 0, 0) : new Thickness(470, 15, 0, 0);
		}

		/// <summary>
		/// The panel is toggled before the guard so that it matches the stored setting during
		/// construction. The style is written only after the guard.
		/// </summary>
		private void SemanticAxisAdvancedPatternCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var alternateStyleEnabled = SemanticAxisAdvancedPatternCombobox.SelectedIndex == 1;
			SemanticAxisAdvancedPanel.Visibility = alternateStyleEnabled ? Visibility.Visible : Visibility.Collapsed;

			if (initializationInProgress) return;
			
			selectedStyle.useCustomSemanticAxisStyle = alternateStyleEnabled;

			ApplySemanticAxisPreview();
			IsDirty = true;
		}

		/// <summary>
		/// Places the semantic axis pattern picker under its button the same way as the fill
		/// pattern picker.
		/// </summary>
		private void SemanticAxisPatternButton_Click(object sender, RoutedEventArgs e)
		{
			var button = sender as Button;

			var location = button.TransformToAncestor(this).Transform(new Point(0, 0));
			var left = Left + location.X;
			var top = Top + location.Y + button.Height;

			if (Equals(PreviousYearSemanticAxisPatternButton, button))
			{
				ShowLinePatternControl(left, top, selectedStyle.previousYear, true);
			}
			else if (Equals(ActualSemanticAxisPatternButton, button))
			{
				ShowLinePatternControl(left, top, selectedStyle.actual, true);
			}
			else if (Equals(ForecastSemanticAxisPatternButton, button))
			{
				ShowLinePatternControl(left, top, selectedStyle.forecast, true);
			}
			else if (Equals(TargetSemanticAxisPatternButton, button))
			{
				ShowLinePatternControl(left, top, selectedStyle.target, true);
			}
		}

		/// <summary>
		/// Each scenario's custom semantic axis pattern indexes linePatterns in the same way as the
		/// line pattern images.
		/// </summary>
		private void SetSemanticAxisCustomPatternImages()
		{
			ActualSemanticAxisPatternImage.Source = linePatterns[(int)selectedStyle.actual.semanticAxisPattern];
			ForecastSemanticAxisPatternImage.Source = linePatterns[(int)selectedStyle.forecast.semanticAxisPattern];
			TargetSemanticAxisPatternImage.Source = linePatterns[(int)selectedStyle.target.semanticAxisPattern];
			PreviousYearSemanticAxisPatternImage.Source = linePatterns[(int)selectedStyle.previousYear.semanticAxisPattern];
		}

		/// <summary>
		/// Redraws the custom pattern images and the four preview line pairs. Each scenario's
		/// pattern and weight come from the style's GetSemanticAxisPattern and
		/// GetSemanticAxisWeight.
		/// </summary>
		private void ApplySemanticAxisPreview()
		{
			SetSemanticAxisCustomPatternImages();

			ApplySemanticAxisLinePreview(ActualSemanticAxisPreview, ActualSemanticAxisPreview2,
				selectedStyle.GetSemanticAxisPattern(selectedStyle.actual), selectedStyle.GetSemanticAxisWeight(selectedStyle.actual));

			ApplySemanticAxisLinePreview(PreviousYearSemanticAxisPreview, PreviousYearSemanticAxisPreview2,
				selectedStyle.GetSemanticAxisPattern(selectedStyle.previousYear), selectedStyle.GetSemanticAxisWeight(selectedStyle.previousYear));

			ApplySemanticAxisLinePreview(ForecastSemanticAxisPreview, ForecastSemanticAxisPreview2,
				selectedStyle.GetSemanticAxisPattern(selectedStyle.forecast), selectedStyle.GetSemanticAxisWeight(selectedStyle.forecast));

			ApplySemanticAxisLinePreview(TargetSemanticAxisPreview, TargetSemanticAxisPreview2,
				selectedStyle.GetSemanticAxisPattern(selectedStyle.target), selectedStyle.GetSemanticAxisWeight(selectedStyle.target));
		}

		/// <summary>
		/// Wraps each alias of the four scenarios for editing, and each wrapper gets Alias_Changed
		/// at construction. Fresh collections are built on every load and replace the grids' item
		/// sources.
		/// </summary>
		private void LoadAliasesDataGrids()
		{
			ActualAliasesSource = new ObservableCollection<AliasWrapper>(selectedStyle.actual.aliases.Select(a =>
				new AliasWrapper(a, Alias_Changed)));
			ActualAliasesSource.CollectionChanged += AliasesSource_CollectionChanged;
			ActualAliasesGrid.ItemsSource = ActualAliasesSource;

			PreviousYearAliasesSource = new ObservableCollection<AliasWrapper>(selectedStyle.previousYear.aliases.Select(a =>
				new AliasWrapper(a, Alias_Changed)));
			PreviousYearAliasesSource.CollectionChanged += AliasesSource_CollectionChanged;
			PreviousYearAliasesGrid.ItemsSource = PreviousYearAliasesSource;

			ForecastAliasesSource = new ObservableCollection<AliasWrapper>(selectedStyle.forecast.aliases.Select(a =>
				new AliasWrapper(a, Alias_Changed)));
			ForecastAliasesSource.CollectionChanged += AliasesSource_CollectionChanged;
			ForecastAliasesGrid.ItemsSource = ForecastAliasesSource;

			TargetAliasesSource = new ObservableCollection<AliasWrapper>(selectedStyle.target.aliases.Select(a =>
				new AliasWrapper(a, Alias_Changed)));
			TargetAliasesSource.CollectionChanged += AliasesSource_CollectionChanged;
			TargetAliasesGrid.ItemsSource = TargetAliasesSource;
		}

		/// <summary>
		/// A property change on any alias wrapper rewrites all four alias lists.
		/// </summary>
		private void Alias_Changed(object sender, PropertyChangedEventArgs e)
		{
			UpdateAliases();
		}

		/// <summary>
		/// Rows added later get Alias_Changed here, but only the first item of NewItems is
		/// subscribed. An added row is not copied to the style until one of its properties changes,
		/// whereas a removal copies the lists back at once.
		/// </summary>
		private void AliasesSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					var newItem = (e.NewItems.Count > 0 ? e.NewItems[0] : null) as AliasWrapper;
					if (newItem != null)
					{
						newItem.PropertyChanged += Alias_Changed;
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					UpdateAliases();
					break;
			}
		}

		/// <summary>
		/// Rebuilds all four scenario alias lists from the grid collections, dropping null rows and
		/// blank or whitespace-only aliases. Example: rows "AC", "" and "Actual" give ["AC",
		/// "Actual"].
		/// </summary>
		private void UpdateAliases()
		{
			selectedStyle.actual.aliases = ActualAliasesSource
				.Where(a => !string.IsNullOrWhiteSpace(a?.Alias))
				.Select(a => a.Alias)
				.ToList();

			selectedStyle.previousYear.aliases = PreviousYearAliasesSource
				.Where(a => !string.IsNullOrWhiteSpace(a?.Alias))
				.Select(a => a.Alias)
				.ToList();

			selectedStyle.forecast.aliases = ForecastAliasesSource
				.Where(a => !string.IsNullOrWhiteSpace(a?.Alias))
				.Select(a => a.Alias)
				.ToList();

			selectedStyle.target.aliases = TargetAliasesSource
				.Where(a => !string.IsNullOrWhiteSpace(a?.Alias))
				.Select(a => a.Alias)
				.ToList();

			IsDirty = true;
		}

		/// <summary>
		/// On commit, a blank value cancels the edit without a message. A value equal, ignoring
		/// case, to any alias of any of the four scenarios is cancelled with a message. The list is
		/// read from the style before the edit, so it still holds the edited cell's previous value;
		/// changing "AC" to "ac" is therefore rejected as a duplicate.
		/// </summary>
		private void AliasesGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
		{
			if (e.EditAction == DataGridEditAction.Commit)
			{
				var newValue = (e.EditingElement as System.Windows.Controls.TextBox)?.Text;
				var aliases = selectedStyle.actual.aliases.Concat(selectedStyle.previousYear.aliases)
					.Concat(selectedStyle.target.aliases)
					.Concat(selectedStyle.forecast.aliases)
					.ToList();

				if (string.IsNullOrWhiteSpace(newValue))
				{
					e.Cancel = true;
					return;
				}

				if (aliases.Any(a => string.Equals(a, newValue, StringComparison.OrdinalIgnoreCase)))
				{
					e.Cancel = true;
					new MessageBox(RalteTra.Localizations.Style.AliasDuplicateMsg, this).ShowDialog();
				}
			}
		}

		/// <summary>
		/// Delete on a selected cell is blocked when the grid has only one row, so a scenario keeps
		/// at least one alias row. Tab is swallowed while a cell's text box is being edited.
		/// </summary>
		private void AliasesGrid_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			var grid = (DataGrid)sender;
			
			if (e.Key == Key.Delete && e.OriginalSource is DataGridCell)
			{
				if (grid.ItemsSource.Cast<AliasWrapper>().Count() == 1)
				{
					e.Handled = true;
					new MessageBox(Notifications.CannotDeleteLastAlias, this).ShowDialog();
				}
			}
			else if (e.Key == Key.Tab && e.OriginalSource is System.Windows.Controls.TextBox)
			{
				e.Handled = true;
			}
		}

		private void SetFontControlsLabels()
		{
			ChartTitleFont.FontApplyToLabel.Text = RalteTra.Localizations.Style.ChartTitle;
			ReportTitleFont.FontApplyToLabel.Text = RalteTra.Localizations.Style.ReportTitle;
			ReportMessageFont.FontApplyToLabel.Text = RalteTra.Localizations.Style.ReportMessage;
			LabelsFont.FontApplyToLabel.Text = RalteTra.Localizations.Style.Labels;
			CommentsFont.FontApplyToLabel.Text = RalteTra.Localizations.Style.Comments;
			AxisFont.FontApplyToLabel.Text = RalteTra.Localizations.Style.Axes;
		}
	
		/// <summary>
		/// Keeps only system font families whose first typeface yields a glyph typeface. Families
		/// with no typeface, with no glyph typeface, or that throw are excluded. Exceptions are
		/// logged as they occur, and the excluded names are logged at the end.
		/// </summary>
		private void LoadFontsCombo()
		{
			var validFonts = new List<FontFamily>();
			var invalidFonts = new List<FontFamily>();

			foreach (var font in Fonts.SystemFontFamilies)
			{
				try
				{
					var typeface = font.GetTypefaces().FirstOrDefault();
					if (typeface != null)
					{
						GlyphTypeface glyphTypeface;
						if (typeface.TryGetGlyphTypeface(out glyphTypeface))
						{
							validFonts.Add(font);
						}
						else
						{
							invalidFonts.Add(font);
						}
					}
					else
					{
						invalidFonts.Add(font);
					}
				}
				catch (Exception ex)
				{
					invalidFonts.Add(font);
					LogHelper.Write(Logging.DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
				}
			}

			// The ordering is deferred, so each ToList below runs it again and every combo gets
			// its own list.
			var orderedFonts = validFonts.OrderBy(f => f.Source);

			ChartTitleFont.FontFamilyCombo.ItemsSource = orderedFonts.ToList();
			ReportTitleFont.FontFamilyCombo.ItemsSource = orderedFonts.ToList();
			ReportMessageFont.FontFamilyCombo.ItemsSource = orderedFonts.ToList();
			LabelsFont.FontFamilyCombo.ItemsSource = orderedFonts.ToList();
			AxisFont.FontFamilyCombo.ItemsSource = orderedFonts.ToList();
			CommentsFont.FontFamilyCombo.ItemsSource = orderedFonts.ToList();
			LogHelper.Write(Logging.DebugLogger.LogOutput.Other, "Filtered fonts: " + string.Join(",", invalidFonts));
		}

		/// <summary>
		/// Any font control that raises PropertyChanged marks the window dirty.
		/// </summary>
		private void SetFontsControlsEventHandlers()
		{
			ChartTitleFont.PropertyChanged += (o, e) =>
			{
				IsDirty = true;
			};
			ReportTitleFont.PropertyChanged += (o, e) =>
			{
				IsDirty = true;
			};
			ReportMessageFont.PropertyChanged += (o, e) =>
			{
				IsDirty = true;
			};
			LabelsFont.PropertyChanged += (o, e) =>
			{
				IsDirty = true;
			};
			AxisFont.PropertyChanged += (o, e) =>
			{
				IsDirty = true;
			};
			CommentsFont.PropertyChanged += (o, e) =>
			{
				IsDirty = true;
			};
		}

		/// <summary>
		/// The localized text marks its italic part with "**". For example, "Show **relative**
		/// labels" splits into three parts and the middle one is set in italics. Any other number
		/// of parts shows the text as it is, markers included.
		/// </summary>
		private void SetItalicRelativeLabelsText()
		{
			var text = RalteTra.Localizations.Style.ItalicRelativeLabels;
			var separator = "**";
			ItalicRelativeLabelsTextBlock.Inlines.Clear();
			var lines = text.Split(new[] {separator}, StringSplitOptions.None);
			if (lines.Length == 3)
			{
				var line = new System.Windows.Documents.Run(lines[0]);
				ItalicRelativeLabelsTextBlock.Inlines.Add(line);
				line = new System.Windows.Documents.Run(lines[1]) { FontStyle = System.Windows.FontStyles.Italic };
				ItalicRelativeLabelsTextBlock.Inlines.Add(line);
				line = new System.Windows.Documents.Run(lines[2]);
				ItalicRelativeLabelsTextBlock.Inlines.Add(line);
			}
			else
			{
				ItalicRelativeLabelsTextBlock.Text = text;
			}
		}
		/// <summary>
		/// A failure in one control is logged, and the controls after it are then not loaded.
		/// </summary>
		private void LoadFonts()
		{
			try
			{
				ChartTitleFont.SetFontSettings(selectedStyle.chartTitleFontSettings);
				ReportTitleFont.SetFontSettings(selectedStyle.reportTitleFontSettings);
				ReportMessageFont.SetFontSettings(selectedStyle.reportMessageFontSettings);
				LabelsFont.SetFontSettings(selectedStyle.labelsFontSettings);
				AxisFont.SetFontSettings(selectedStyle.axisFontSettings);
				CommentsFont.SetFontSettings(selectedStyle.commentsFontSettings);
			}
			catch (Exception e)
			{
				LogHelper.Write(Logging.DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
			}
		}

		/// <summary>
		/// Selects the first item whose FontFamily.Source equals the name exactly. With no match,
		/// the selection stays as it was.
		/// </summary>
		private void SetSelectedFont(ComboBox comboBox, string fontName)
		{
			foreach (var font in comboBox.Items)
			{
				if ((font as FontFamily)?.Source == fontName)
				{
					comboBox.SelectedItem = font;
					return;
				}
			}
		}

		/// <summary>
		/// Copies only stroke, stroke thickness and fill; the target keeps its own size and
		/// position.
		/// </summary>
		private void CopyRectangle(Rectangle target, Rectangle source)
		{
			target.Stroke = source.Stroke;
			target.StrokeThickness = source.StrokeThickness;
			target.Fill = source.Fill;
		}

		/// <summary>
		/// Returns null when the text is not a whole number.
		/// </summary>
		private int? GetFontSize(TextBox textBox)
		{
			int size;
			var isInt = int.TryParse(textBox.Text, out size);
			return isInt ? size : (int?)null;
		}

		/// <summary>
		/// A Windows Forms NumericUpDown throws ArgumentOutOfRangeException when the value is
		/// outside its Minimum and Maximum.
		/// </summary>
		private void SetBorder(System.Windows.Forms.NumericUpDown upDownBorder, float border)
		{
			upDownBorder.Value = (decimal)border;
		}

		/// <summary>
		/// Builds the color dialog's custom color slots as OLE color integers, starting with the
		/// six semantic swatches. When no sheet in the active workbook has protected contents, ten
		/// workbook theme colors are placed before them, giving sixteen in all. If anything throws,
		/// the exception is logged and the colors collected so far are returned.
		/// </summary>
		private int[] GetCustomColors()
		{
			var list = new List<int>();
			try
			{
				// ColorTranslator.ToOle packs the red, green and blue bytes with red in the lowest
				// byte, which is the form ColorDialog.CustomColors takes.
				var colors = new[]
				{
					ColorTranslator.ToOle(StyleHelpers.ConvertBrushToOpaqueColor(NeutralChart.Fill)),
					ColorTranslator.ToOle(StyleHelpers.ConvertBrushToOpaqueColor(GoodColor.Fill)),
					ColorTranslator.ToOle(StyleHelpers.ConvertBrushToOpaqueColor(BadColor.Fill)),
					ColorTranslator.ToOle(StyleHelpers.ConvertBrushToOpaqueColor(PositiveColor.Fill)),
					ColorTranslator.ToOle(StyleHelpers.ConvertBrushToOpaqueColor(NegativeColor.Fill)),
					ColorTranslator.ToOle(StyleHelpers.ConvertBrushToOpaqueColor(HighlightColor.Fill))
				};

				list.AddRange(colors);

				var wb = WorkbookHelpers.GetActiveWorkbook();

				//append in the 'Custom Colors' section the workbook theme colors 
				var isProtected = false;
				// A single sheet with protected contents is enough to skip the theme colors.
				foreach (var x in wb.Sheets)
				{
					var sheet = x as Microsoft.Office.Interop.Excel.Worksheet;
					if (sheet != null)
						if (sheet.ProtectContents)
						{
							isProtected = true;
						}
				}
				if (!isProtected)
				{
					var theme = wb?.Theme?.ThemeColorScheme;

					if (theme != null)
					{
						// InsertRange at index 0 puts the theme colors ahead of the six swatches.
						list.InsertRange(0, new[]
						{
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeDark2).RGB,
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeLight2).RGB,
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeAccent1).RGB,
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeAccent2).RGB,
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeAccent3).RGB,
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeAccent4).RGB,
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeAccent5).RGB,
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeAccent6).RGB,
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeHyperlink).RGB,
							theme.Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.msoThemeFollowedHyperlink).RGB
						});
					}
				}

				return list.ToArray();
			}
			catch (Exception e)
			{
				LogHelper.Write(Logging.DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
				return list.ToArray();
			}
		}

		/// <summary>
		/// The order of these resources must match the numeric values of Scenario.LinePattern,
		/// because patterns are cast to an index into this array.
		/// </summary>
		private void SetLinePatterns()
		{
			linePatterns = new[]
			{
				(ImageSource)Resources["SolidLine"],
				(ImageSource)Resources["DoubleLine"],
				(ImageSource)Resources["RoundDot"],
				(ImageSource)Resources["SquareDot"],
				(ImageSource)Resources["DashLine"]
			};
		}
		#endregion private methods
	}
}
