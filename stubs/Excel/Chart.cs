// Stands in for Microsoft.Office.Interop.Excel.Chart (Excel object model) with an in-memory implementation:
// an embedded chart with its series, axes, title, chart and plot areas, and the chart events (RaiseResize fires Resize as Excel would).
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for an Excel chart.</summary>
    public interface Chart
    {
        string Name { get; set; }
        dynamic Parent { get; }
        ChartArea ChartArea { get; }
        PlotArea PlotArea { get; }
        bool PlotVisibleOnly { get; set; }
        XlChartType ChartType { get; set; }
        bool HasLegend { get; set; }
        dynamic DisplayBlanksAs { get; set; }
        bool HasTitle { get; set; }
        ChartTitle ChartTitle { get; }
        void SetElement(MsoChartElementType Element);
        dynamic Select(object Replace = null);
        dynamic Axes(object Type = null, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary);
        dynamic SeriesCollection(object Index = null);
        dynamic ChartGroups(object Index = null);
        void GetChartElement(int x, int y, ref int ElementID, ref int Arg1, ref int Arg2);
        dynamic CopyPicture(XlPictureAppearance Appearance = XlPictureAppearance.xlScreen, XlCopyPictureFormat Format = XlCopyPictureFormat.xlPicture, XlPictureAppearance Size = XlPictureAppearance.xlScreen);
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null, object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null);

        event ChartEvents_ResizeEventHandler Resize;
        event ChartEvents_MouseDownEventHandler MouseDown;
        event ChartEvents_MouseMoveEventHandler MouseMove;
        event ChartEvents_DeactivateEventHandler Deactivate;
    }

    /// <summary>The in-memory chart of a chart object.</summary>
    public class ChartClass : Chart
    {
        private readonly ChartObjectClass chartObject;
        private readonly Dictionary<string, AxisClass> axes = new Dictionary<string, AxisClass>();
        private readonly List<ChartGroupClass> chartGroups = new List<ChartGroupClass>();
        private ChartTitleClass chartTitle;

        public ChartClass(ChartObjectClass chartObject)
        {
            this.chartObject = chartObject;
            ChartArea = new ChartAreaClass(chartObject);
            PlotArea = new PlotAreaClass(chartObject);
            Series = new SeriesCollectionClass(this);
            PlotVisibleOnly = true;
        }

        public ChartObjectClass ChartObject => chartObject;
        public SeriesCollectionClass Series { get; private set; }

        /// <summary>As in Excel, "Sheet1 Chart 1"; throws once the chart was deleted.</summary>
        public string Name
        {
            get
            {
                ThrowIfDeleted();
                return chartObject.Sheet.Name + " " + chartObject.Name;
            }
            set { }
        }

        public dynamic Parent
        {
            get
            {
                ThrowIfDeleted();
                return chartObject;
            }
        }

        private void ThrowIfDeleted()
        {
            if (chartObject.IsDeleted)
            {
                throw new System.Runtime.InteropServices.COMException("Object required (the chart was deleted).");
            }
        }
        public ChartArea ChartArea { get; private set; }
        public PlotArea PlotArea { get; private set; }
        public bool PlotVisibleOnly { get; set; }
        public XlChartType ChartType { get; set; } = XlChartType.xlColumnClustered;
        public bool HasLegend { get; set; } = true;
        public dynamic DisplayBlanksAs { get; set; } = XlDisplayBlanksAs.xlNotPlotted;
        public bool HasTitle { get; set; }

        /// <summary>The title; as in Excel, asking for it while HasTitle is false throws.</summary>
        public ChartTitle ChartTitle
        {
            get
            {
                if (!HasTitle) throw new System.Runtime.InteropServices.COMException("Exception from HRESULT: 0x800A03EC");
                return chartTitle ?? (chartTitle = new ChartTitleClass(this));
            }
        }

        /// <summary>Selects the chart, as its chart object's Select does.</summary>
        public dynamic Select(object Replace = null)
        {
            return chartObject.Select(Replace);
        }

        public void SetElement(MsoChartElementType Element)
        {
            // Only the centred overlay title is acted on; every other element is ignored, unlike
            // Excel, which applies each chart element type, such as legends and axis titles.
            if (Element == MsoChartElementType.msoElementChartTitleCenteredOverlay)
            {
                HasTitle = true;
            }
        }

        /// <summary>Axes(type, group) gives that axis; Axes() gives all axes made so far.</summary>
        public dynamic Axes(object Type = null, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary)
        {
            if (Type == null || Type == System.Type.Missing)
            {
                return new List<AxisClass>(axes.Values);
            }
            string key = Convert.ToInt32(Type) + "/" + (int)AxisGroup;
            // Any type and group asked for is created on first use, even a secondary axis, whereas
            // Excel throws when the chart has no such axis.
            if (!axes.TryGetValue(key, out AxisClass axis))
            {
                axis = new AxisClass((XlAxisType)Convert.ToInt32(Type), this);
                axes[key] = axis;
            }
            return axis;
        }

        public dynamic SeriesCollection(object Index = null)
        {
            if (Index == null || Index == Type.Missing)
            {
                return Series;
            }
            return Series.Item(Index);
        }

        public dynamic ChartGroups(object Index = null)
        {
            // One group is made on first call whatever the series are, while Excel keeps a group
            // per chart type in use.
            if (chartGroups.Count == 0)
            {
                chartGroups.Add(new ChartGroupClass());
            }
            if (Index == null || Index == Type.Missing)
            {
                return new List<ChartGroupClass>(chartGroups);
            }
            return chartGroups[Convert.ToInt32(Index) - 1];
        }

        internal void CopyTo(ChartClass copy, string oldSheetName, string newSheetName)
        {
            copy.ChartType = ChartType;
            copy.HasLegend = HasLegend;
            copy.HasTitle = HasTitle;
            if (HasTitle)
            {
                copy.ChartTitle.Caption = ExcelReference.RenameSheet(ChartTitle.Caption, oldSheetName, newSheetName);
            }
            copy.PlotVisibleOnly = PlotVisibleOnly;
            foreach (var series in Series.items)
            {
                var seriesCopy = (SeriesClass)copy.Series.NewSeries();
                seriesCopy.Formula = ExcelReference.RenameSheet(series.Formula, oldSheetName, newSheetName);
                seriesCopy.ChartType = series.ChartType;
                seriesCopy.AxisGroup = series.AxisGroup;
                seriesCopy.MarkerStyle = series.MarkerStyle;
            }
        }

        /// <summary>Hit test in chart coordinates: the plot area, the chart area, or nothing.</summary>
        public void GetChartElement(int x, int y, ref int ElementID, ref int Arg1, ref int Arg2)
        {
            // Only the plot area, the chart area or nothing is reported, with both arguments
            // always 0; Excel also reports series, axes, titles and legends with their indexes.
            Arg1 = 0;
            Arg2 = 0;
            if (x >= PlotArea.Left && x <= PlotArea.Left + PlotArea.Width && y >= PlotArea.Top && y <= PlotArea.Top + PlotArea.Height)
            {
                ElementID = (int)XlChartItem.xlPlotArea;
            }
            else if (x >= 0 && y >= 0 && x <= chartObject.Width && y <= chartObject.Height)
            {
                ElementID = (int)XlChartItem.xlChartArea;
            }
            else
            {
                ElementID = (int)XlChartItem.xlNothing;
            }
        }

        /// <summary>Puts a picture of the chart on the clipboard (the stand-in keeps the chart itself).</summary>
        public dynamic CopyPicture(XlPictureAppearance Appearance = XlPictureAppearance.xlScreen, XlCopyPictureFormat Format = XlCopyPictureFormat.xlPicture, XlPictureAppearance Size = XlPictureAppearance.xlScreen)
        {
            // Appearance, Format and Size are ignored; Excel uses them to choose the screen or
            // printer look and picture or bitmap output.
            chartObject.Sheet.Workbook.App.Clipboard = this;
            return true;
        }

        /// <summary>The stand-in cannot render a PDF: the export does nothing.</summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null, object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
        {
        }

        public event ChartEvents_ResizeEventHandler Resize;
        /// <summary>
        /// Only Resize is ever raised, through RaiseResize; nothing here raises MouseDown,
        /// MouseMove or Deactivate.
        /// </summary>
        public event ChartEvents_MouseDownEventHandler MouseDown;
        public event ChartEvents_MouseMoveEventHandler MouseMove;
        public event ChartEvents_DeactivateEventHandler Deactivate;

        internal void RaiseResize() => Resize?.Invoke();
    }
}
