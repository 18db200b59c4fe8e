// Stands in for Microsoft.Office.Interop.Excel.Series (Excel object model) with an in-memory implementation:
// a chart series keeping its name, values and category references as text (its SERIES formula is built from them).
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a chart series.</summary>
    public interface Series
    {
        string Name { get; set; }
        dynamic Values { get; set; }
        dynamic XValues { get; set; }
        string Formula { get; set; }
        XlChartType ChartType { get; set; }
        XlAxisGroup AxisGroup { get; set; }
        int PlotOrder { get; set; }
        XlMarkerStyle MarkerStyle { get; set; }
        int MarkerSize { get; set; }
        int MarkerForegroundColor { get; set; }
        int MarkerBackgroundColor { get; set; }
        bool HasDataLabels { get; set; }
        ChartFormat Format { get; }
        ChartFillFormat Fill { get; }
        dynamic Points(object Index = null);
        dynamic DataLabels(object Index = null);
        dynamic ApplyDataLabels(XlDataLabelsType Type = XlDataLabelsType.xlDataLabelsShowValue, object LegendKey = null, object AutoText = null, object HasLeaderLines = null, object ShowSeriesName = null, object ShowCategoryName = null, object ShowValue = null, object ShowPercentage = null, object ShowBubbleSize = null, object Separator = null);
        dynamic Delete();
    }

    /// <summary>The in-memory series.</summary>
    public class SeriesClass : Series
    {
        private readonly ChartClass chart;
        private readonly SeriesCollectionClass owner;
        private string nameReference;
        private string name;
        private string valuesReference = "{1}";
        private string xValuesReference = string.Empty;
        private PointsClass points;
        private DataLabelsClass dataLabels;

        public ChartClass Chart => chart;

        public SeriesClass(ChartClass chart, SeriesCollectionClass owner, string name)
        {
            this.chart = chart;
            this.owner = owner;
            this.name = name;
            // A new series starts as clustered columns on the primary axis whatever the chart's
            // type, where Excel gives it the chart's type.
            ChartType = XlChartType.xlColumnClustered;
            AxisGroup = XlAxisGroup.xlPrimary;
            MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
            MarkerSize = 5;
        }

        /// <summary>The name; set to "=reference" it shows what the reference holds.</summary>
        public string Name
        {
            get
            {
                if (nameReference == null) return name;
                object value = chart.ChartObject.Sheet.Workbook.EvaluateReference(nameReference, chart.ChartObject.Sheet);
                if (value is object[,] array) value = array[array.GetLowerBound(0), array.GetLowerBound(1)];
                return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            }
            set
            {
                if (value != null && value.StartsWith("="))
                {
                    nameReference = value;
                }
                else
                {
                    nameReference = null;
                    name = value;
                }
            }
        }

        /// <summary>Set: a "=reference" or "={...}" text, or values. Get: the values (1-based) where they can be found, else the reference text.</summary>
        public dynamic Values
        {
            get { return Evaluate(valuesReference); }
            set { valuesReference = ToReference(value); }
        }

        public dynamic XValues
        {
            get { return Evaluate(xValuesReference); }
            set { xValuesReference = ToReference(value); }
        }

        /// <summary>=SERIES(name,categories,values,plot order), built from what was set.</summary>
        public string Formula
        {
            get
            {
                string nameText = nameReference != null ? nameReference.Substring(1) : "\"" + name + "\"";
                return "=SERIES(" + nameText + "," + xValuesReference + "," + valuesReference + "," + PlotOrder.ToString(CultureInfo.InvariantCulture) + ")";
            }
            set
            {
                string text = value.Trim();
                if (!text.StartsWith("=SERIES(", StringComparison.OrdinalIgnoreCase) || !text.EndsWith(")")) throw new System.Runtime.InteropServices.COMException("Exception from HRESULT: 0x800A03EC");
                // The fourth argument, the plot order, is not read, so the series keeps its place,
                // unlike Excel, which moves it.
                var parts = SplitArguments(text.Substring(8, text.Length - 9));
                if (parts.Count > 0) Name = parts[0].StartsWith("\"") ? parts[0].Trim('"') : "=" + parts[0];
                if (parts.Count > 1) xValuesReference = parts[1];
                if (parts.Count > 2) valuesReference = parts[2];
            }
        }

        public XlChartType ChartType { get; set; }
        public XlAxisGroup AxisGroup { get; set; }

        public int PlotOrder
        {
            // Plot order counts every series of the chart, unlike Excel, where it counts only the
            // series of the same chart group.
            get { return owner.items.IndexOf(this) + 1; }
            set
            {
                owner.items.Remove(this);
                owner.items.Insert(Math.Max(0, Math.Min(value - 1, owner.items.Count)), this);
            }
        }

        public XlMarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; }
        public int MarkerForegroundColor { get; set; }
        public int MarkerBackgroundColor { get; set; }
        public bool HasDataLabels { get; set; }
        public ChartFormat Format { get; } = new ChartFormatClass();
        public ChartFillFormat Fill { get; } = new ChartFillFormatClass();

        /// <summary>The number of values the series shows (0 when they cannot be found).</summary>
        public int PointCount
        {
            get
            {
                object values = Values;
                return values is Array array ? array.Length : values == null || values is string ? 0 : 1;
            }
        }

        public dynamic Points(object Index = null)
        {
            points = points ?? new PointsClass(this);
            if (Index == null || Index == Type.Missing) return points;
            return points.Item(Convert.ToInt32(Index));
        }

        public dynamic DataLabels(object Index = null)
        {
            HasDataLabels = true;
            dataLabels = dataLabels ?? new DataLabelsClass(this);
            if (Index == null || Index == Type.Missing) return dataLabels;
            return dataLabels.Item(Index);
        }

        public dynamic ApplyDataLabels(XlDataLabelsType Type = XlDataLabelsType.xlDataLabelsShowValue, object LegendKey = null, object AutoText = null, object HasLeaderLines = null, object ShowSeriesName = null, object ShowCategoryName = null, object ShowValue = null, object ShowPercentage = null, object ShowBubbleSize = null, object Separator = null)
        {
            var labels = (DataLabelsClass)DataLabels();
            // Only Type is read; LegendKey, ShowSeriesName, ShowCategoryName, Separator and the
            // other arguments are ignored, unlike Excel, which applies them.
            labels.ShowValue = Type == XlDataLabelsType.xlDataLabelsShowValue;
            HasDataLabels = Type != XlDataLabelsType.xlDataLabelsShowNone;
            return true;
        }

        public dynamic Delete()
        {
            owner.Remove(this);
            return true;
        }

        private object Evaluate(string reference)
        {
            if (string.IsNullOrEmpty(reference)) return null;
            object value = chart.ChartObject.Sheet.Workbook.EvaluateReference(reference, chart.ChartObject.Sheet);
            if (value == null) return "=" + reference;
            var list = new List<object>();
            if (value is Array array)
            {
                foreach (object item in array) list.Add(item);
            }
            else
            {
                list.Add(value);
            }
            var result = Array.CreateInstance(typeof(object), new[] { list.Count }, new[] { 1 });
            for (int i = 0; i < list.Count; i++) result.SetValue(list[i], i + 1);
            return result;
        }

        private static string ToReference(object value)
        {
            if (value is RangeClass range) return range.ExternalReference();
            if (value is string text) return text.StartsWith("=") ? text.Substring(1) : "{" + text + "}";
            if (value is Array array)
            {
                var items = new List<string>();
                foreach (object item in array) items.Add(Convert.ToString(item, CultureInfo.InvariantCulture));
                return "{" + string.Join(",", items) + "}";
            }
            return "{" + Convert.ToString(value, CultureInfo.InvariantCulture) + "}";
        }

        private static List<string> SplitArguments(string text)
        {
            var parts = new List<string>();
            int depth = 0;
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (ch == '"' || ch == '\'') quoted = !quoted;
                else if (!quoted && (ch == '(' || ch == '{')) depth++;
                else if (!quoted && (ch == ')' || ch == '}')) depth--;
                else if (!quoted && depth == 0 && ch == ',')
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }
    }
}
