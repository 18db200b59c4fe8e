/*
 * Runs a WPF dialog, owned by a chart's settings window, for the chart's data series, categories
 * and title, each of which is a worksheet name made from the chart name plus a fixed suffix. When
 * the dialog becomes visible it builds the list and gathers those names' ranges into chartRanges,
 * keyed by highlight colour. It then draws see-through rectangles over the ranges on the active
 * sheet. Edit handlers clear the rectangles, change names and chart data, save the data under the
 * chart id, then regather and redraw. DoNotHide is raised while such work runs.
 */
using AddinExpress.MSO;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using RalteTra.DataParsing.ColumnTypes;
using RalteTra.DataParsing.VisualizationData.ProgramDataHandlers;
using RalteTra.DataParsing.VisualizationData.ChartDataHandlers;
using RalteTra.ExcelHandlers;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;
using Chart = RalteTra.VisualizationLogic.Chart;
using ListBox = System.Windows.Controls.ListBox;
using RalteTra.Logging;

namespace RalteTra.Forms.VisualizationSettings.CommonForms
{
    using CommonControls = RalteTra.Localizations.CommonControls;

    public partial class ChartDataEditorForm : IRefreshable
    {
        #region Fields

        /// <summary>
        /// Supplies the chart, the anchor position and the owner window; both this dialog and that
        /// window are disabled while an Excel input box is open.
        /// </summary>
        private readonly ChartSettingsButtons chartSettingsButtons;
        /// <summary>
        /// The chart's data object, captured once in the constructor; handlers change its flags and
        /// series and persist it with SaveData under the chart id.
        /// </summary>
        private readonly VisualizationData chartData;
        /// <summary>
        /// Highlight colour (an OLE colour integer) mapped to the union of ranges drawn in that
        /// colour; GetChartDataRanges fills it and SetChartDataRectangles draws one rectangle per
        /// area of each value.
        /// </summary>
        private Dictionary<int, Range> chartRanges;
        /// <summary>
        /// Set each time the dialog becomes visible; it turns on the part-to-whole column controls
        /// and makes resize and edit also repoint the matching series' columnRange.
        /// </summary>
        private bool isPartToWholeHorizontalChart;

        /// <summary>
        /// ColorTranslator.ToOle packs the RGB into the integer form Excel's ForeColor.RGB expects,
        /// so these values go straight into shape colours and also serve as chartRanges keys.
        /// </summary>
        private readonly int DATA_RANGE_COLOR = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(237, 140, 95));
        private readonly int HEADERS_RANGE_COLOR = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(96, 94, 235));
        private readonly int CATEGORIES_RANGE_COLOR = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(194, 97, 141));
        /// <summary>
        /// Given as a raw integer in that same OLE form rather than built from an RGB triple.
        /// </summary>
        private readonly int TITLE_RANGE_COLOR = 36095;

        /// <summary>
        /// Every shape this dialog has drawn on the sheet; ClearRectangles deletes what is listed
        /// here, so any new drawing must be added to this list or it stays on the sheet.
        /// </summary>
        private List<Shape> rectangles = new List<Shape>();

        /// <summary>
        /// Read through the settings window on each access, so it follows whatever chart that
        /// window currently holds.
        /// </summary>
        private Chart chart { get { return chartSettingsButtons.chart; } }
        /// <summary>
        /// Prefix of every worksheet name this dialog reads or writes; a full name is the chart
        /// name followed by a suffix such as Series2, Title or CategoriesColumn.
        /// </summary>
        private string chartNamePrefix { get { return chartSettingsButtons?.chart?.name; } }
        /// <summary>
        /// True only while an operation that hands focus to Excel or changes shapes is running;
        /// every place that raises it lowers it again in a finally block.
        /// </summary>
        public bool DoNotHide { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// The settings window becomes the owner, and the chart data is read from it before
        /// InitializeComponent runs.
        /// </summary>
        public ChartDataEditorForm(ChartSettingsButtons chartSettingsButtons)
        {
            this.chartSettingsButtons = chartSettingsButtons;
            chartData = chartSettingsButtons?.chart?.data;
            Owner = chartSettingsButtons;
            chartRanges = new Dictionary<int, Range>();
            this.InitializeComponent();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        /// <summary>
        /// Places the dialog beside the settings window's edit-data anchor: left of it by its own
        /// width plus 5 when that window is shown on the left, else 40 to the right. Then it lifts
        /// the dialog so the bottom stays 50 above the virtual screen height; e.g. height 400, top
        /// 800, screen 1080 gives 1200 &gt; 1030, so top becomes 630. The check is skipped while
        /// Height is NaN, as it is when not set explicitly.
        /// </summary>
        public void RefreshPosition()
        {
            var pos = chartSettingsButtons.GetEditDataPosition();

            var isChoosedNegativePosition = chartSettingsButtons?.IsShownOnTheLeft ?? false; // is true if the upper left corner of this window would be outside of the excel window otherwise it is false
            Left = (isChoosedNegativePosition) ? pos.Left - this.Width - 5 : pos.Left + 40;
            Top = pos.Top;

            // move window position if bottom is out of screen
            if (!Double.IsNaN(this.Height) && Top + this.Height > SystemParameters.VirtualScreenHeight - 50)
            {
                Top = SystemParameters.VirtualScreenHeight - this.Height - 50;
            }
        }

        private void Title_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so dragging starts only on a left
            // press; the title area acts as the drag handle.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        /// <summary>
        /// Showing rebuilds the list and highlights from the chart; hiding removes the sheet
        /// rectangles so none remain while the dialog is hidden.
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Visibility == Visibility.Visible)
            {
                // Computed first because SetPartToWholeControls and the later handlers read it.
                isPartToWholeHorizontalChart = chart.ChartTask == ChartTask.PartToWhole && chart.ChartOrientation == ChartOrientation.Horizontal;

                SetPartToWholeControls();
                LoadDataSeriesListBox();
                // Must run before SetChartDataRectangles, which only draws what is already in
                // chartRanges.
                GetChartDataRanges();
                SetChartDataRectangles();

                // The caption follows HasTitle, while the branch EditTitle_Click takes depends on
                // whether the Title name exists.
                if (!chartData.HasTitle)
                {
                    EditTitle.Content = CommonControls.AddTitle;
                }
                RemoveTitle.Visibility = (chartData.HasTitle) ? Visibility.Visible : Visibility.Collapsed;
                // Stays hidden until a category item whose range exists is selected.
                RemoveCategories.Visibility = Visibility.Collapsed;
            }
            else
            {

                ClearRectangles();
            }
        }

        /// <summary>
        /// Horizontal part-to-whole charts keep one series per column, so the add/remove column
        /// controls appear and the label reads columns instead of rows; PartToWholeRowsCount shows
        /// the series count, e.g. 3 for three series.
        /// </summary>
        private void SetPartToWholeControls()
        {
            ExpandPartToWholeData.Visibility = (isPartToWholeHorizontalChart) ? Visibility.Visible : Visibility.Collapsed;
            ReducePartToWholeData.Visibility = (isPartToWholeHorizontalChart) ? Visibility.Visible : Visibility.Collapsed;
            PartToWholeRowsCount.Visibility = (isPartToWholeHorizontalChart) ? Visibility.Visible : Visibility.Collapsed;
            PartToWholeRowsControl.Visibility = (isPartToWholeHorizontalChart) ? Visibility.Visible : Visibility.Collapsed;
            DataRowsOrColumns.Text = isPartToWholeHorizontalChart ? CommonControls.DataColumns : CommonControls.DataRows;
            if (isPartToWholeHorizontalChart)
            {
                PartToWholeRowsCount.Text = chartData.series.Count.ToString();
            }
        }

        /// <summary>
        /// Rebuilds the list from the chart data. Each item's Tag is the worksheet name for that
        /// entry and its Content is the caption from AddSeriesListBoxItem. Entries go in a fixed
        /// order: segments, base, comparison columns 1 to 3, series, then the two category entries
        /// last.
        /// </summary>
        private void LoadDataSeriesListBox()
        {
            DataSeriesListBox.Items.Clear();
            // Shared by segments and series, so series numbering continues after the segments;
            // with no segments, three series get Series1, Series2 and Series3.
            int segmentsCount = 1;
            if (chartData.segments != null)
            {
                foreach (SeriesColumn segment in chartData.segments)
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}Segment{segmentsCount}", segment);
                    segmentsCount++;
                }
            }
            // Variance area plus-minus charts name their base Base, others BaseColumn, matching
            // the suffixes from GetChartDataRangesNames.
            if (chartData.HasBase && chartData.BaseColumn != null)
            {
                if (ChartHelpers.IsVarianceAreaPlusMinusChart(chart))
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}Base", chartData.BaseColumn);
                }
                else
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}BaseColumn", chartData.BaseColumn);
                }
            }
            // Each comparison column's suffix depends on the chart kind: SegmentN for
            // time-and-structure multiples, ValueN for variance area plus-minus (ComparisonColumn1
            // there when there is no base), ComparisonColumnN otherwise.
            if (chartData.ComparisonColumn1 != null)
            {
                if (ChartHelpers.IsTimeAndStructureMultipleChart(chart))
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}Segment1", chartData.ComparisonColumn1);
                }
                else if (ChartHelpers.IsVarianceAreaPlusMinusChart(chart))
                {
                    if (chartData.HasBase)
                    {
                        AddSeriesListBoxItem($"{chartNamePrefix}Value1", chartData.ComparisonColumn1);
                    }
                    else
                    {
                        AddSeriesListBoxItem($"{chartNamePrefix}ComparisonColumn1", chartData.ComparisonColumn1);
                    }
                }
                else
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}ComparisonColumn1", chartData.ComparisonColumn1);
                }
            }
            if (chartData.ComparisonColumn2 != null)
            {
                if (ChartHelpers.IsTimeAndStructureMultipleChart(chart))
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}Segment2", chartData.ComparisonColumn2);
                }
                else if (ChartHelpers.IsVarianceAreaPlusMinusChart(chart))
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}Value2", chartData.ComparisonColumn2);
                }
                else
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}ComparisonColumn2", chartData.ComparisonColumn2);
                }
            }
            if (chartData.ComparisonColumn3 != null)
            {
                if (ChartHelpers.IsTimeAndStructureMultipleChart(chart))
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}Segment3", chartData.ComparisonColumn3);
                }
                else if (ChartHelpers.IsVarianceAreaPlusMinusChart(chart))
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}Value3", chartData.ComparisonColumn3);
                }
                else
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}ComparisonColumn3", chartData.ComparisonColumn3);
                }
            }
            if (chartData.series != null)
            {
                foreach (SeriesColumn series in chartData.series)
                {
                    AddSeriesListBoxItem($"{chartNamePrefix}Series{segmentsCount}", series);
                    segmentsCount++;
                }
            }
            // Category items are always added, even without a category range, so selecting one can
            // offer to add it; their captions are what IsCategoryListBoxItem and
            // IsCategoryClassListBoxItem compare against.
            AddCategoriesListBoxItem(CommonControls.ChartCategories, $"{chartNamePrefix}CategoriesColumn");
            AddCategoriesListBoxItem(CommonControls.ChartCategoriesClass, $"{chartNamePrefix}CategoriesClass1");
        }

        /// <summary>
        /// The caption is the value of the name with a Header suffix when that gives non-blank
        /// text, otherwise the series scenario; the Tag keeps the name without the suffix.
        /// </summary>
        private void AddSeriesListBoxItem(string seriesName, SeriesColumn series)
        {
            var seriesCaption = WorksheetHelpers.GetValuesFromNamedRange(seriesName + "Header");
            var caption = (seriesCaption != null && !string.IsNullOrWhiteSpace(seriesCaption.ToString())) ? seriesCaption.ToString() : series?.scenario.ToString();
            DataSeriesListBox.Items.Add(new ListBoxItem { Content = caption, Tag = seriesName });
        }

        private void AddCategoriesListBoxItem(string content, string tag)
        {
            DataSeriesListBox.Items.Add(new ListBoxItem { Content = content, Tag = tag });
        }

        /// <summary>
        /// Highlights one range in the data colour after clearing earlier rectangles; only areas on
        /// the active worksheet are drawn, and nothing happens without an active worksheet. Errors
        /// are logged, and the chart-event flag and DoNotHide are restored in finally.
        /// </summary>
        private void SetRangeRectangles(Range range)
        {
            var worksheet = WorksheetHelpers.GetActiveWorksheet();

            if (worksheet == null)
            {
                return;
            }
            try
            {
                DoNotHide = true;
                AddinModule.CurrentInstance.triggerChartEvents = false;
                ClearRectangles();
                // A multi-area range such as A1:A5 plus C1:C5 gets two rectangles, each sized from
                // its area's Left, Top, Width and Height in points.
                foreach (var area in range.Areas)
                {
                    if (area is Range)
                    {
                        var _area = area as Range;
                        if (_area.Worksheet == worksheet)
                        {
                            var _rectangle = worksheet.Shapes.AddShape(Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle,
                                                                                     _area.Left, _area.Top, _area.Width, _area.Height);
                            // A 0.9 fill transparency lets the cells show through, while the
                            // outline is opaque in the same colour.
                            _rectangle.Fill.Transparency = 0.9F;
                            _rectangle.Fill.ForeColor.RGB = DATA_RANGE_COLOR;
                            _rectangle.Line.ForeColor.RGB = DATA_RANGE_COLOR;
                            _rectangle.Line.Transparency = 0F;
                            _rectangle.Line.Weight = 1;
                            rectangles.Add(_rectangle);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                AddinModule.CurrentInstance.triggerChartEvents = true;
                DoNotHide = false;
            }
        }

        /// <summary>
        /// Draws like SetRangeRectangles but over every chartRanges entry, using each key as that
        /// entry's colour, so data, headers, categories and title each get their own colour.
        /// </summary>
        private void SetChartDataRectangles()
        {
            var worksheet = WorksheetHelpers.GetActiveWorksheet();

            if (worksheet == null)
            {
                return;
            }
            try
            {
                DoNotHide = true;
                AddinModule.CurrentInstance.triggerChartEvents = false;
                ClearRectangles();
                foreach (var namePair in chartRanges)
                {
                    foreach (var area in namePair.Value.Areas)
                    {
                        if (area is Range)
                        {
                            var _area = area as Range;
                            if (_area.Worksheet == worksheet)
                            {
                                var _rectangle = worksheet.Shapes.AddShape(Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle,
                                                                                         _area.Left, _area.Top, _area.Width, _area.Height);
                                _rectangle.Fill.Transparency = 0.9F;
                                _rectangle.Fill.ForeColor.RGB = namePair.Key;
                                _rectangle.Line.ForeColor.RGB = namePair.Key;
                                _rectangle.Line.Transparency = 0F;
                                _rectangle.Line.Weight = 1;
                                rectangles.Add(_rectangle);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                AddinModule.CurrentInstance.triggerChartEvents = true;
                DoNotHide = false;
            }
        }

        /// <summary>
        /// Deletes every rectangle this dialog drew, with screen updating off so the sheet doesn't
        /// flicker. A shape that can't be deleted, e.g. one the user removed already, is logged
        /// and skipped, so the others still go and the list is cleared.
        /// </summary>
        private void ClearRectangles()
        {
            var disabler = new ExcelState();
            try
            {
                disabler.DisableScreenUpdating();
                if (rectangles != null && rectangles.Count > 0)
                {
                    foreach (var rectangle in rectangles)
                    {
                        try
                        {
                            rectangle.Delete();
                        }
                        catch (Exception e)
                        {
                            LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
                        }
                    }
                    rectangles.Clear();
                }
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                disabler.RestoreScreenUpdating();
            }
        }
        /// <summary>
        /// Collects the chart's named ranges from the active worksheet: all data names united into
        /// one range, their Header names into another, categories and both class names into a
        /// third, plus the title cell. Suffixes come from GetChartDataRangesNames. chartRanges is
        /// only written at the end, so an exception partway, e.g. from Union, is logged and leaves
        /// the map as it was.
        /// </summary>
        private void GetChartDataRanges()
        {
            Range dataRange = null, headersRange = null, categoryRange = null, titleRange = null;
            try
            {
                foreach (var name in GetChartDataRangesNames(chart))
                {
                    var dataRangeName = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}{name}");
                    if (dataRangeName != null)
                    {
                        Range _range = null;
                        try
                        {
                            // A name that does not refer to cells, such as a constant, throws on
                            // RefersToRange and is skipped.
                            _range = dataRangeName.RefersToRange;
                        }
                        catch
                        {
                            continue;
                        }
                        if (dataRange == null)
                        {
                            dataRange = _range;
                        }
                        else
                        {
                            dataRange = AddinModule.CurrentInstance.ExcelApp.Union(dataRange, _range);
                        }
                        // Overwritten for each found name, so the count shown is that of the last
                        // data name, e.g. 12 for a 12-row series.
                        RowsCount.Text = _range.Count.ToString();
                        // Only names that resolved to cells have their Header name looked up.
                        var dataHeaderName = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}{name}Header");
                        if (dataHeaderName != null)
                        {
                            if (headersRange == null)
                            {
                                headersRange = dataHeaderName.RefersToRange;
                            }
                            else
                            {
                                headersRange = AddinModule.CurrentInstance.ExcelApp.Union(headersRange, dataHeaderName.RefersToRange);
                            }
                        }
                    }
                }
                // Categories, class 1 and class 2 are united into one range so they share the
                // categories colour.
                if (chartData.HasCategories)
                {
                    var _cageories = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}CategoriesColumn");
                    if (_cageories != null)
                    {
                        categoryRange = (categoryRange == null) ? _cageories.RefersToRange : AddinModule.CurrentInstance.ExcelApp.Union(categoryRange, _cageories.RefersToRange);
                    }
                }
                if (chartData.HasCategoriesClass1)
                {
                    var _categoryClass1 = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}CategoriesClass1");
                    if (_categoryClass1 != null)
                    {
                        categoryRange = (categoryRange == null) ? _categoryClass1.RefersToRange : AddinModule.CurrentInstance.ExcelApp.Union(categoryRange, _categoryClass1.RefersToRange);
                    }
                }
                if (chartData.HasCategoriesClass2)
                {
                    var _categoryClass2 = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}CategoriesClass2");
                    if (_categoryClass2 != null)
                    {
                        categoryRange = (categoryRange == null) ? _categoryClass2.RefersToRange : AddinModule.CurrentInstance.ExcelApp.Union(categoryRange, _categoryClass2.RefersToRange);
                    }
                }
                
                var titleName = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}Title");
                // The title is highlighted only when the name exists and HasTitle is set; a title
                // name that does not refer to a cell is ignored.
                if (titleName != null && chartData.HasTitle)
                {
                    try
                    {
                        titleRange = titleName.RefersToRange;
                    }
                    catch { }
                }
                
                if (dataRange != null)
                {
                    chartRanges[DATA_RANGE_COLOR] = dataRange;
                }
                if (headersRange != null)
                {
                    chartRanges[HEADERS_RANGE_COLOR] = headersRange;
                }
                // Categories and title are removed when absent, so a removed category or title
                // stops being highlighted at the next redraw.
                if (categoryRange != null)
                {
                    chartRanges[CATEGORIES_RANGE_COLOR] = categoryRange;
                }
                else
                {
                    chartRanges.Remove(CATEGORIES_RANGE_COLOR);
                }
                if (titleRange != null)
                {
                    chartRanges[TITLE_RANGE_COLOR] = titleRange;
                }
                else
                {
                    chartRanges.Remove(TITLE_RANGE_COLOR);
                }
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
            }
        }

        /// <summary>
        /// Grows every data and category name by one row or column, then regathers and redraws so
        /// the highlight matches the new size.
        /// </summary>
        private void ExpandData_Click(object sender, RoutedEventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Expand data click", chart);
            ResizeChartData(chartData);
            GetChartDataRanges();
            SetChartDataRectangles();
        }

        /// <summary>
        /// Shrinks by one; ResizeNameRange refuses a change that would leave a name with no cells.
        /// </summary>
        private void ReduceData_Click(object sender, RoutedEventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Reduce data click", chart);
            ResizeChartData(chartData, -1);
            GetChartDataRanges();
            SetChartDataRectangles();
        }

        /// <summary>
        /// Resizes each data name, the categories name and both class names by change (1 or -1)
        /// along the categories direction, with calculation and screen updating off until finally.
        /// resized records whether anything changed and categoriesCount feeds
        /// ResizeChartOnDataChange. The RowsCount display moves by change.
        /// </summary>
        private void ResizeChartData(VisualizationData data, int change = 1)
        {
            var disabler = new ExcelState();
            try
            {
                var resized = false;
                var categoriesCount = 0;
                var rangeNames = GetChartDataRangesNames(chart);
                
                disabler.DisableCalulationsAndScreenUpdating();
                foreach (var rangeName in rangeNames)
                {
                    var dataRangeName = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}{rangeName}");
                    // A name holding the text constant #NA has no cells to resize and is skipped.
                    if (dataRangeName != null && (dataRangeName.RefersToLocal == "=\"#NA\""))
                    {
                        continue;
                    }
                    if (dataRangeName != null)
                    {
                        ResizeNameRange(data.Orientation, dataRangeName, change, ref resized);
                        var _range = dataRangeName.RefersToRange;
                        if (_range != null)
                        {
                            // With categories in columns each category is a row, so the row count
                            // is the category count; otherwise the column count. Each found name
                            // overwrites it.
                            categoriesCount = (data.Orientation == VisualizationDataOrganizer.CategoriesLocation.InColumns) ? _range.Rows.Count : _range.Columns.Count;
                        }
                        if (isPartToWholeHorizontalChart)
                        {
                            // Part-to-whole series are matched by header equal to the suffix, e.g.
                            // Series2, and pointed at the resized range.
                            var partToWholeSeries = chartData.series.FirstOrDefault(s => s.header == rangeName);
                            if (partToWholeSeries != null)
                            {
                                partToWholeSeries.columnRange = dataRangeName.RefersToRange;
                            }
                        }
                    }
                }

                var categoriesName = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}CategoriesColumn");
                // When categories exist the count is taken before resizing, so growing 6
                // categories to 7 scales the chart from 6.
                if ((data.HasCategories) && categoriesName != null)
                {
                    categoriesCount = categoriesName.RefersToRange.Count;
                    ResizeNameRange(data.Orientation, categoriesName, change, ref resized);
                }
                else if (categoriesName == null)
                {
                    // No categories name means nothing is resized here, but resized is still set
                    // so the chart grows, or shrinks while more than one category was counted.
                    if (change == 1 || (change == -1 && categoriesCount > 1))
                    {
                        resized = true;
                    }
                }
                else
                {
                    // array formula, e.g. ={1,2,3}
                    var refersTo = categoriesName.RefersTo;
                    // A name holding a constant array is rebuilt one item longer or shorter:
                    // ={1;2;3} has two separators, so 3 items, and change 1 writes ={1;2;3;4}.
                    if (refersTo is string && ((string) refersTo).EndsWith("}"))
                    {
                        var listSeparator = ";";
                        categoriesCount = ((string) refersTo).Count(s => s.ToString() == listSeparator) + 1;
                        categoriesName.RefersTo = "={" + String.Join(listSeparator, Enumerable.Range(1, categoriesCount + change)) + "}";
                        resized = true;
                    }
                }

                if (data.HasCategoriesClass1)
                {
                    var _categoriesClass1 = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}CategoriesClass1");

                    if (_categoriesClass1 != null)
                    {
                        ResizeNameRange(data.Orientation, _categoriesClass1, change, ref resized);
                    }
                }

                if (data.HasCategoriesClass2)
                {
                    var _categoriesClass2 = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}CategoriesClass2");

                    if (_categoriesClass2 != null)
                    {
                        ResizeNameRange(data.Orientation, _categoriesClass2, change, ref resized);
                    }
                }

                // Parses the displayed count, so RowsCount must hold an integer; a parse failure
                // is caught and logged below.
                RowsCount.Text = (int.Parse(RowsCount.Text) + change).ToString();
                // The chart is scaled only when something was resized and the user ticked the
                // option.
                if (resized && ShouldResizeChart.IsChecked == true)
                {
                    ResizeChartOnDataChange(categoriesCount, change);
                }
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                disabler.RestoreCalculationsAndScreenUpdating();
            }
        }

        /// <summary>
        /// Keeps the top-left cell and resizes the name by change rows (categories in columns) or
        /// columns (otherwise), then sets changeApplied. The guard uses the larger dimension: a 5x1
        /// range with -1 becomes 4x1, while a 1x1 range with -1 is left alone since 1 + -1 is not
        /// above 0.
        /// </summary>
        private static void ResizeNameRange(VisualizationDataOrganizer.CategoriesLocation orientation, Name name, int change, ref bool changeApplied)
        {
            var range = name.RefersToRange;
            if (range != null && Math.Max(range.Rows.Count, range.Columns.Count) + change > 0)
            {
                name.RefersTo = orientation == VisualizationDataOrganizer.CategoriesLocation.InColumns ? range.Resize[range.Rows.Count + change, range.Columns.Count] : range.Resize[range.Rows.Count, range.Columns.Count + change];
                changeApplied = true;
            }
        }

        /// <summary>
        /// Grows or shrinks the chart area by the current plot size per category: vertical charts
        /// change width, others height. E.g. plot width 300 over 6 categories gives 50, so adding
        /// one category widens the chart area by 50 points. With no count, 25 (width) or 15
        /// (height) is used. Both area COM wrappers are released at the end.
        /// </summary>
        private void ResizeChartOnDataChange(int categoriesCount, int categoriesChanged)
        {
            var chartArea = chart.chart.ChartArea;
            var plotArea = chart.chart.PlotArea;
            if (chart.ChartOrientation == ChartOrientation.Vertical)
            {
                var sizeForAdditionalCategory = (categoriesCount > 0) ? (plotArea.Width / categoriesCount) : 25;
                chartArea.Width += categoriesChanged * sizeForAdditionalCategory;
            }
            else
            {
                var sizeForAdditionalCategory = (categoriesCount > 0) ? (plotArea.Height / categoriesCount) : 15;
                chartArea.Height += categoriesChanged * sizeForAdditionalCategory;
            }
            Helpers.Helpers.ReleaseComObject(chartArea);
            Helpers.Helpers.ReleaseComObject(plotArea);

        }

        /// <summary>
        /// Suffixes of the data names for each chart task, each appended to the chart name prefix.
        /// Callers skip suffixes with no matching name on the sheet. Tasks not listed get an empty
        /// array, so nothing is resized or highlighted as data for them.
        /// </summary>
        private string[] GetChartDataRangesNames(Chart chart)
        {
            var emptyNames = new string[] { };

            switch (chart.ChartTask)
            {
                case ChartTask.Structure:
                    if (chart.ChartOptions == ChartOptions.Single)
                    {
                        return new string[] { "Segment1", "Segment2", "Segment3", "Segment4" };
                    }
                    return new string[] { "ComparisonColumn1", "ComparisonColumn2", "ComparisonColumn3", "BaseColumn", "Segment1", "Segment2", "Segment3", "Segment4" };
                case ChartTask.Variance:
                case ChartTask.VarianceACT:
                case ChartTask.VarianceArea:
                    if (ChartHelpers.IsVarianceAreaPlusMinusChart(chart))
                    {
                        if (chart.data.HasBase)
                        {
                            return new string[] { "Base", "Value1", "Value2", "Value3" };
                        }
                        return new string[] { "Base", "ComparisonColumn1", "ComparisonColumn2", "ComparisonColumn3" };
                    }
                    else
                    {
                        return new string[] { "ComparisonColumn1", "ComparisonColumn2", "ComparisonColumn3", "BaseColumn" };
                    }
                case ChartTask.PlusMinusDot:
                case ChartTask.PlusMinus:
                case ChartTask.Butterfly:
                    return new string[] { "ComparisonColumn1", "ComparisonColumn2", "ComparisonColumn3", "BaseColumn" };
                case ChartTask.Contribution:
                    if (chart.ChartOptions == ChartOptions.ContributionDeviation)
                    {
                        return new string[] { "ComparisonColumn1", "ComparisonColumn2", "ComparisonColumn3", "BaseColumn" };
                    }
                    else
                    {
                        return new string[] { "Segment1", "Segment2", "Segment3", "Segment4" };
                    }
                case ChartTask.PartToWhole:
                    // Eight names, matching the eight-series limit in ExpandPartToWholeData_Click.
                    return new string[] { "Series1", "Series2", "Series3", "Series4", "Series5", "Series6", "Series7", "Series8" };
                default:
                    break;
            }
            return emptyNames;
        }

        /// <summary>
        /// The Edit button doubles as an add button: DataSeriesListBox_SelectionChanged sets its
        /// caption to AddCategory or AddCategoryClass when a category item has no range, and that
        /// caption picks the branch here.
        /// </summary>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = DataSeriesListBox.SelectedItem as ListBoxItem;
            if (selectedItem == null || selectedItem.Tag == null)
            {
                return;
            }
            if (IsCategoryTypeListBoxItem(selectedItem) && Edit.Content.ToString() == CommonControls.AddCategory)
            {
                AddCategories();
            }
            else if (IsCategoryTypeListBoxItem(selectedItem) && Edit.Content.ToString() == CommonControls.AddCategoryClass)
            {
                AddCategories(addCategoryClass: true);
            }
            else
            {
                EditChartRange(selectedItem.Tag.ToString(), selectedItem.Content);
            }
        }

        /// <summary>
        /// Lets the user pick a new range for rangeName through Excel's range input box (Type 8),
        /// titled with caption and defaulting to the current reference. Excel events are off and
        /// both windows disabled while the box is open; finally restores them. A new pick is
        /// resized to the old shape before the name is repointed; cancelling redraws the old range.
        /// </summary>
        private void EditChartRange(string rangeName, object caption)
        {
            try
            {
                AddinModule.CurrentInstance.ExcelEvents.Enabled = false;
                DoNotHide = true;
                Range rangeToEdit = null;
                var rangeNameName = WorksheetHelpers.GetNameFromActiveWorksheet(rangeName);
                rangeToEdit = rangeNameName.RefersToRange;

                ClearRectangles();
                IsEnabled = false;
                chartSettingsButtons.IsEnabled = false;
                // On cancel Excel's InputBox returns False rather than a Range, so the as-cast
                // yields null and the else branch runs.
                var inputResult = AddinModule.CurrentInstance.ExcelApp.InputBox(string.Empty, Title: caption, Default: rangeNameName.RefersTo, Type: 8) as Range;
                if(inputResult != null)
                {
                    LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Edit chart data series", chart);
                    // E.g. old B1:B8 and a pick of A1:A10 gives A1:A8: the new top-left cell with
                    // the old row and column counts.
                    if (inputResult.Count != rangeToEdit.Count)
                    {
                        // add or remove row/column to match previous size
                        inputResult = inputResult.Resize[rangeToEdit.Rows.Count, rangeToEdit.Columns.Count];
                    }
                    rangeNameName.RefersTo = inputResult;
                    if (isPartToWholeHorizontalChart)
                    {
                        // The tag's last character is the series number, e.g. a tag ending in
                        // Series3 gives Series3; one digit suffices because part-to-whole charts
                        // stop at eight series.
                        var partToWholeSeriesName = "Series" + rangeName.Last();
                        RefreshPartToWholeSeries(partToWholeSeriesName, inputResult);
                    }
                    // Regathers so later full redraws use the new range, while only the edited
                    // range is highlighted now.
                    GetChartDataRanges();
                    SetRangeRectangles(inputResult);
                }
                else
                {
                    SetRangeRectangles(rangeToEdit);
                }
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(e));
            }
            finally
            {
                chartSettingsButtons.IsEnabled = true;
                IsEnabled = true;
                AddinModule.CurrentInstance.ExcelEvents.Enabled = true;
                DoNotHide = false;
            }
        }

        /// <summary>
        /// Points the data object's series with that header at the new range, then on the chart
        /// series of that name shows values as centred labels, and on Excel 2013 and 2016 turns off
        /// label word wrap. Each COM wrapper obtained here is released once used.
        /// </summary>
        private void RefreshPartToWholeSeries(string seriesName, Range newRange)
        {
            var partToWholeSeries = chartData.series.FirstOrDefault(s => s.header == seriesName);
            if (partToWholeSeries != null)
            {
                partToWholeSeries.columnRange = newRange;
            }
            var namedSeries = chart.GetSeries();
            Series series = null;
            if (namedSeries.TryGetValue(seriesName, out series))
            {
                series.ApplyDataLabels(Microsoft.Office.Interop.Excel.XlDataLabelsType.xlDataLabelsShowValue);
                var seriesDataLabels = series.DataLabels();
                seriesDataLabels.Position = XlDataLabelPosition.xlLabelPositionCenter;
                if (Helpers.Helpers.IsExcel2013() || Helpers.Helpers.IsExcel2016())
                {
                    var dataLabels = series.DataLabels();
                    var dataLabelFormat = dataLabels.Format;
                    var dataLabelTextFrame2 = dataLabelFormat.TextFrame2;
                    dataLabelTextFrame2.WordWrap = Microsoft.Office.Core.MsoTriState.msoFalse;

                    RalteTra.Helpers.Helpers.ReleaseComObject(dataLabelTextFrame2);
                    RalteTra.Helpers.Helpers.ReleaseComObject(dataLabelFormat);
                    RalteTra.Helpers.Helpers.ReleaseComObject(dataLabels);
                }

                RalteTra.Helpers.Helpers.ReleaseComObject(seriesDataLabels);
                Helpers.Helpers.ReleaseComObject(series);
            }
        }

        /// <summary>
        /// Highlights the selected entry's range and sets the Edit button: Edit when the name
        /// resolves to cells, otherwise the add caption for category items. Remove appears only for
        /// category items whose range exists. When no name exists, only category items keep Edit
        /// enabled.
        /// </summary>
        private void DataSeriesListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                var selectedItem = (sender as ListBox)?.SelectedItem as ListBoxItem;
                if (selectedItem != null && selectedItem.Tag != null)
                {
                    var dataSeriesName = WorksheetHelpers.GetNameFromActiveWorksheet(selectedItem.Tag.ToString());
                    if (dataSeriesName != null)
                    {
                        Range _range = null;
                        try
                        {
                            // Names holding constants, such as a #NA marker or a number array,
                            // throw here and count as having no range.
                            _range = dataSeriesName.RefersToRange;
                        }
                        catch { }
                        if (_range != null)
                        {
                            SetRangeRectangles(_range);
                        }
                        else
                        {
                            ClearRectangles();
                        }
                        Edit.IsEnabled = true;
                        Edit.Content = (_range == null) ? GetEditButtonCaption(selectedItem.Content.ToString()) : CommonControls.Edit;
                        RemoveCategories.Visibility = (IsCategoryTypeListBoxItem(selectedItem) && _range != null) ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else 
                    {
                        Edit.IsEnabled = IsCategoryTypeListBoxItem(selectedItem);
                        Edit.Content = GetEditButtonCaption(selectedItem.Content.ToString());
                        RemoveCategories.Visibility = Visibility.Collapsed;
                        ClearRectangles();
                    }
                }
                else
                {
                    Edit.IsEnabled = false;
                    RemoveCategories.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception exception)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
            }
        }
        /// <summary>
        /// Category items are recognised by their caption matching the localized strings used in
        /// LoadDataSeriesListBox, not by their Tag.
        /// </summary>
        private bool IsCategoryTypeListBoxItem(ListBoxItem item)
        {
            return (IsCategoryListBoxItem(item) || IsCategoryClassListBoxItem(item));
        }

        private bool IsCategoryListBoxItem(ListBoxItem item)
        {
            return item?.Content.ToString() == CommonControls.ChartCategories;
        }

        private bool IsCategoryClassListBoxItem(ListBoxItem item)
        {
            return item?.Content.ToString() == CommonControls.ChartCategoriesClass;
        }

        /// <summary>
        /// Maps an item caption to the Edit button caption: add-category or add-class for the two
        /// category entries, plain Edit otherwise.
        /// </summary>
        private string GetEditButtonCaption(string selectedItem)
        {
            if (selectedItem == CommonControls.ChartCategories)
            {
                return CommonControls.AddCategory;
            }
            else if (selectedItem == CommonControls.ChartCategoriesClass)
            {
                return CommonControls.AddCategoryClass;
            }
            else
            {
                return CommonControls.Edit;
            }
        }

        /// <summary>
        /// Edits the title when the chart's Title name exists, otherwise asks for text and adds a
        /// title. The box takes a formula (Type 0), so the answer may be a Range or a string; text
        /// keeps only what precedes the first colon, e.g. Sales: Q1 becomes Sales. Both windows are
        /// disabled while the box is open and re-enabled in finally.
        /// </summary>
        private void EditTitle_Click(object sender, RoutedEventArgs e)
        {
            var nonDeletableChartNameTitle = WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}Title");
            try
            {
                DoNotHide = true;
                ClearRectangles();
                IsEnabled = false;
                chartSettingsButtons.IsEnabled = false;
                
                // only allow users to edit the title if there is the Excel name for the title
                if (nonDeletableChartNameTitle != null)
                {
                    var inputResult = AddinModule.CurrentInstance.ExcelApp.InputBox(string.Empty, Title: CommonControls.EditTitle, Default: nonDeletableChartNameTitle.RefersTo, Type: 0);
                    if (inputResult != null)
                    {
                        LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Edit chart title", chart);
                        // Cut to one cell, e.g. B2:D2 becomes B2, so the title refers to a single
                        // cell.
                        if (inputResult is Range)
                        {
                            var _range = inputResult as Range;
                            if (_range.Count != 1)
                            {
                                _range = _range.Resize[1, 1];
                            }
                            nonDeletableChartNameTitle.RefersTo = _range;
                        }
                        else if (inputResult is string)
                        {
                            var titleText = (string)inputResult ;
                            if (titleText.Contains(':'))
                            {
                                titleText = titleText.Split(':')[0];
                            }
                            // RefersToLocal reads the text in the user's local formula syntax.
                            nonDeletableChartNameTitle.RefersToLocal = titleText;
                        }
                        GetChartDataRanges();
                    }
                }
                else
                {
                    var titleText = AddinModule.CurrentInstance.ExcelApp.InputBox(string.Empty, Title: CommonControls.EditTitle, Type: 0);
                    if (titleText != null && titleText is string)
                    {
                        LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Add chart title", chart);
                        var titleString = (string)titleText;
                        if (titleString.Contains(':'))
                        {
                            titleString = titleString.Split(':')[0];
                        }
                        // Adding a title also sets HasTitle and saves the data, then switches the
                        // button to edit and shows Remove.
                        chart.AddTitle(true, titleString);
                        chart.UpdateTitle();

                        chartData.HasTitle = true;
                        chartData.SaveData(chart.id);
                        GetChartDataRanges();
                        EditTitle.Content = CommonControls.EditTitle;
                        RemoveTitle.Visibility = Visibility.Visible;
                    }
                }
                // Redraws in both branches, also after a cancelled box, since the rectangles were
                // cleared at the start.
                SetChartDataRectangles();
            }
            catch (Exception exception)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
            }
            finally
            {
                chartSettingsButtons.IsEnabled = true;
                IsEnabled = true;
                DoNotHide = false;
            }
        }

        /// <summary>
        /// Removes the title from the chart, clears HasTitle and saves, then puts the buttons back
        /// in the add state. Regathering drops the title entry from chartRanges because its range
        /// is now absent.
        /// </summary>
        private void RemoveTitle_Click(object sender, RoutedEventArgs e)
        {
            // safeguard, don't allow a button callback if there is no title name
            if (WorksheetHelpers.GetNameFromActiveWorksheet($"{chartNamePrefix}Title") == null)
            {
                return;
            }
            try
            {
                DoNotHide = true;
                ClearRectangles();
                IsEnabled = false;
                chartSettingsButtons.IsEnabled = false;
                chart.RemoveTitle();
                chartData.HasTitle = false;
                chartData.SaveData(chart.id);

                RemoveTitle.Visibility = Visibility.Collapsed;
                EditTitle.Content = CommonControls.AddTitle;
                GetChartDataRanges();
                SetChartDataRectangles();
            }
            catch (Exception exception)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
            }
            finally
            {
                chartSettingsButtons.IsEnabled = true;
                IsEnabled = true;
                DoNotHide = false;
            }
        }

        /// <summary>
        /// Adds a part-to-whole series one column right of the last, up to eight; e.g. with three
        /// series and the last in column D, Series4 goes in column E and its header one cell right
        /// of the last header. The data is saved, names created, min/max and sum names reset for
        /// the longer list, the series added to the chart, and a legend series added when a header
        /// exists and a first or last point legend is on.
        /// </summary>
        private void ExpandPartToWholeData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Expand PartToWhole data click", chart);
                if (chartData.series.Count >= 8)
                {
                    return;
                }
                DoNotHide = true;
                ClearRectangles();
                var series = chartData.series;
                var lastSeries = series.Last();
                var newSeriesNumber = series.Count + 1;
                var seriesName = "Series" + newSeriesNumber;

                Range headerRange = null;
                var partRange = lastSeries.columnRange.Offset[0, 1];
                if (lastSeries.headerRange != null)
                {
                    headerRange = lastSeries.headerRange.Offset[0, 1];
                }
                var part = new SeriesColumn(headerRange, partRange, chart.Style) { header = seriesName };

                series.Add(part);
                chartData.SaveData(chart.id);
                WorksheetHelpers.AddRangeNameToActiveWorksheet($"{chartNamePrefix}{seriesName}", partRange);

                if (headerRange != null)
                {
                    WorksheetHelpers.AddRangeNameToActiveWorksheet($"{chartNamePrefix}{seriesName}Header", headerRange);
                }

                var partToWholeChart = chart as PartToWholeChart;
                partToWholeChart.SetPartToWholeMinMaxNames(series);
                partToWholeChart.constructor.SetSumUdfNames(series, partToWholeChart.AbsoluteFormat);
                partToWholeChart.constructor.AddSeries(seriesName);
                if (headerRange != null)
                {
                    if (partToWholeChart.HasLastPointLegend)
                    {
                        // Passes newSeriesNumber - 1, e.g. 3 for Series4.
                        partToWholeChart.AddSingleLegendSeries(part, newSeriesNumber - 1, lastPointLegend: true);
                    }
                    else if (partToWholeChart.HasFirstPointLegend)
                    {
                        partToWholeChart.AddSingleLegendSeries(part, newSeriesNumber - 1, lastPointLegend: false);
                    }
                }
                // Style, highlights, list and count are refreshed last so they reflect the added
                // series.
                chart.ApplyStyle();
                GetChartDataRanges();
                SetChartDataRectangles();

                LoadDataSeriesListBox();
                PartToWholeRowsCount.Text = series.Count.ToString();
            }
            catch (Exception exception)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
            }
            finally
            {
                DoNotHide = false;
            }
        }

        /// <summary>
        /// Removes the last part-to-whole series but keeps at least one: the data is saved, min/max
        /// and sum names recomputed from the shorter list, the Header and Legend names and legend
        /// series removed when the series had a header, then its data name and chart series
        /// deleted. The header cell's value identifies the legend series to remove.
        /// </summary>
        private void ReducePartToWholeData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Reduce PartToWhole data click", chart);
                if (chartData.series.Count == 1)
                {
                    return;
                }
                DoNotHide = true;
                ClearRectangles();
                var series = chartData.series;
                var lastSeries = series.Last();
                // Read before the series is removed; it is the suffix of every name deleted below.
                var seriesName = lastSeries.header;
                series.Remove(lastSeries);
                chartData.SaveData(chart.id);
                
                var partToWholeChart = chart as PartToWholeChart;
                partToWholeChart.SetPartToWholeMinMaxNames(series);
                partToWholeChart.constructor.SetSumUdfNames(series, partToWholeChart.AbsoluteFormat);

                if (lastSeries.headerRange != null)
                {
                    WorksheetHelpers.DeleteNameFromActiveWorksheet($"{chartNamePrefix}{seriesName}Header");
                    WorksheetHelpers.DeleteNameFromActiveWorksheet($"{chartNamePrefix}{seriesName}Legend");

                    if (partToWholeChart.HasLastPointLegend)
                    {
                        partToWholeChart.RemoveSingleLegendSeries(lastSeries.headerRange.Value2, true);
                    }
                    else if (partToWholeChart.HasFirstPointLegend)
                    {
                        partToWholeChart.RemoveSingleLegendSeries(lastSeries.headerRange.Value2, false);
                    }
                }
                WorksheetHelpers.DeleteNameFromActiveWorksheet($"{chartNamePrefix}{seriesName}");
                partToWholeChart.constructor.SeriesCollection.Item(seriesName).Delete();
                chart.ApplyStyle();
                GetChartDataRanges();
                SetChartDataRectangles();

                LoadDataSeriesListBox();
                PartToWholeRowsCount.Text = series.Count.ToString();
            }
            catch (Exception exception)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
            }
            finally
            {
                DoNotHide = false;
            }
        }

        /// <summary>
        /// Removes the categories or category class of the selected item. Categories go only when
        /// HasCategories is set; chart kinds in ShouldAddNumberSequenceCategoriesName get a 1..n
        /// number array in place of the name. Class 1 becomes #NA for the kinds in
        /// ShouldAddNAAsCategoriesClass, or is deleted. Calculation, screen updating, Excel events
        /// and both windows are restored in finally.
        /// </summary>
        private void RemoveCategories_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = DataSeriesListBox.SelectedItem as ListBoxItem;
            if (selectedItem == null || selectedItem.Tag == null)
            {
                return;
            }
            var disabler = new ExcelState();
            try
            {
                var tag = selectedItem.Tag.ToString();
                disabler.DisableCalulationsAndScreenUpdating();
                AddinModule.CurrentInstance.ExcelEvents.Enabled = false;
                DoNotHide = true;

                // Fetched before any deletion so AddNumberSequenceCategoriesName can still count
                // the old categories cells.
                Name rangeName = WorksheetHelpers.GetNameFromActiveWorksheet(tag);

                ClearRectangles();
                IsEnabled = false;
                chartSettingsButtons.IsEnabled = false;
                if (chartData.HasCategories && tag == $"{chartNamePrefix}CategoriesColumn")
                {
                    chartData.HasCategories = false;
                    // The flag is cleared first, so the axes are rebuilt without categories.
                    chart.SetAxisAndCategories();
                    WorksheetHelpers.DeleteNameFromActiveWorksheet($"{chartNamePrefix}Categories");
                    if (ShouldAddNumberSequenceCategoriesName())
                    {
                        AddNumberSequenceCategoriesName(rangeName);
                    }
                    else
                    {
                        WorksheetHelpers.DeleteNameFromActiveWorksheet($"{chartNamePrefix}CategoriesColumn");
                    }
                }
                else if (tag == $"{chartNamePrefix}CategoriesClass1")
                {
                    chartData.HasCategoriesClass1 = false;
                    chart.SetAxisAndCategories();
                    if (ShouldAddNAAsCategoriesClass())
                    {
                        WorksheetHelpers.AddNameToActiveWorksheet($"{chartNamePrefix}CategoriesClass1", "#NA");
                    }
                    else
                    {
                        WorksheetHelpers.DeleteNameFromActiveWorksheet($"{chartNamePrefix}CategoriesClass1");
                    }
                }
                // Saved and redrawn whichever branch ran; an item matching neither leaves the data
                // unchanged.
                chartData.SaveData(chart.id);
                GetChartDataRanges();
                SetChartDataRectangles();
                LoadDataSeriesListBox();
            }
            catch (Exception exception)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
            }
            finally
            {
                chartSettingsButtons.IsEnabled = true;
                IsEnabled = true;
                AddinModule.CurrentInstance.ExcelEvents.Enabled = true;
                DoNotHide = false;
                disabler.RestoreCalculationsAndScreenUpdating();
            }
        }

        private bool ShouldAddNumberSequenceCategoriesName()
        {
            return ChartHelpers.IsStructureChart(chart) || ChartHelpers.IsVarianceAreaChart(chart) || ChartHelpers.IsVarianceACTChart(chart);
        }

        /// <summary>
        /// Replaces the categories name with a constant array counting 1 to the old cell count,
        /// joined with Excel's row separator; e.g. 4 cells give {1;2;3;4} where that separator is a
        /// semicolon. The name is written in local syntax to match that separator.
        /// </summary>
        private void AddNumberSequenceCategoriesName(Name categoriesName)
        {
            var categoriesCount = categoriesName.RefersToRange.Count;
            var delimiter = Helpers.Helpers.GetExcelRowSeparator();
            var arrayFormula = "{" + String.Join(delimiter, Enumerable.Range(1, categoriesCount)) + "}";
            WorksheetHelpers.AddNameToActiveWorksheet($"{chartNamePrefix}CategoriesColumn", arrayFormula, refersToLocal: true);
        }

        private bool ShouldAddNAAsCategoriesClass()
        {
            return ChartHelpers.IsStructureChart(chart) || ChartHelpers.IsVarianceACTChart(chart);
        }

        /// <summary>
        /// Asks for a range (Type 8) and makes it the categories column or category class 1. The
        /// pick is resized to the shape of the first list item's name, which is the first data
        /// entry when any exist since category items come last; e.g. a 10-row pick against an 8-row
        /// series becomes 8 rows. Then data is saved, ranges regathered, the new range highlighted
        /// and the list rebuilt.
        /// </summary>
        private void AddCategories(bool addCategoryClass = false)
        {
            var disabler = new ExcelState();
            try
            {
                ClearRectangles();
                DoNotHide = true;
                IsEnabled = false;
                chartSettingsButtons.IsEnabled = false;
                var caption = (addCategoryClass) ? CommonControls.AddCategoryClass : CommonControls.AddCategory;
                var inputResult = AddinModule.CurrentInstance.ExcelApp.InputBox(string.Empty, Title: caption, Type: 8) as Range;
                if (inputResult != null)
                {
                    disabler.DisableCalulationsAndScreenUpdating();
                    var dataRangeName = WorksheetHelpers.GetNameFromActiveWorksheet((DataSeriesListBox.Items[0] as ListBoxItem)?.Tag.ToString());
                    if (inputResult.Count != dataRangeName.RefersToRange.Count)
                    {
                        // add or remove row/column to match the size of the data range
                        inputResult = inputResult.Resize[dataRangeName.RefersToRange.Rows.Count, dataRangeName.RefersToRange.Columns.Count];
                    }
                    if (addCategoryClass)
                    {
                        AddCategoriesClass(inputResult);
                    }
                    else
                    {
                        AddCategoryColumn(inputResult);
                    }
                    chartData.SaveData(chart.id);
                    GetChartDataRanges();
                    SetRangeRectangles(inputResult);
                    LoadDataSeriesListBox();
                }
            }
            catch (Exception exception)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
            }
            finally
            {
                disabler.RestoreCalculationsAndScreenUpdating();
                chartSettingsButtons.IsEnabled = true;
                IsEnabled = true;
                DoNotHide = false;
            }
        }

        /// <summary>
        /// Names the range, stores it as the categories column with an empty header, sets
        /// HasCategories, then rebuilds and restyles the chart axes.
        /// </summary>
        private void AddCategoryColumn(Range newRange)
        {
            LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Add chart categories", chart);
            WorksheetHelpers.AddRangeNameToActiveWorksheet($"{chartNamePrefix}CategoriesColumn", newRange);
            chartData.categories = new CategoriesColumn(string.Empty, newRange);
            chartData.HasCategories = true;
            chart.SetAxisAndCategories();
            chart.ApplyStyleToAxis();
        }

        /// <summary>
        /// Same steps as AddCategoryColumn, applied to category class 1.
        /// </summary>
        private void AddCategoriesClass(Range newRange)
        {
            LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Add chart categories class", chart);
            WorksheetHelpers.AddRangeNameToActiveWorksheet($"{chartNamePrefix}CategoriesClass1", newRange);
            chartData.categoryClass1 = new CategoriesColumn(string.Empty, newRange);
            chartData.HasCategoriesClass1 = true;
            chart.SetAxisAndCategories();
            chart.ApplyStyleToAxis();
        }
        #endregion
    }
}
