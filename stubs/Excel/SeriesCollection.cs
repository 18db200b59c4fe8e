// Stands in for Microsoft.Office.Interop.Excel.SeriesCollection (Excel object model): the series of a chart.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a chart's series collection.</summary>
    public interface SeriesCollection : IEnumerable
    {
        int Count { get; }
        Series Item(object Index);
        Series NewSeries();
    }

    /// <summary>The in-memory series list.</summary>
    public class SeriesCollectionClass : SeriesCollection
    {
        private readonly ChartClass chart;
        internal readonly List<SeriesClass> items = new List<SeriesClass>();

        public SeriesCollectionClass(ChartClass chart)
        {
            this.chart = chart;
        }

        public int Count => items.Count;

        /// <summary>By 1-based index or by name; throws when there is none.</summary>
        public Series Item(object Index)
        {
            if (Index is string name)
            {
                var found = items.Find(s => s.Name == name);
                if (found == null) throw new COMException("Exception from HRESULT: 0x800A03EC");
                return found;
            }
            int i = Convert.ToInt32(Index);
            if (i < 1 || i > items.Count) throw new COMException("Exception from HRESULT: 0x800A03EC");
            return items[i - 1];
        }

        /// <summary>A new empty series at the end ("Series N", plot order N).</summary>
        public Series NewSeries()
        {
            var series = new SeriesClass(chart, this, "Series" + (items.Count + 1));
            items.Add(series);
            return series;
        }

        internal void Remove(SeriesClass series)
        {
            items.Remove(series);
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }
}
