// Stands in for Microsoft.Office.Interop.Excel.Points (Excel object model): the points of a chart series.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a series' points.</summary>
    public interface Points : IEnumerable
    {
        int Count { get; }
        Point Item(int Index);
    }

    /// <summary>The in-memory points: one per value of the series, each kept once made.</summary>
    public class PointsClass : Points
    {
        private readonly SeriesClass series;
        private readonly Dictionary<int, PointClass> made = new Dictionary<int, PointClass>();

        public PointsClass(SeriesClass series)
        {
            this.series = series;
        }

        public int Count => series.PointCount;

        public Point Item(int Index)
        {
            if (Index < 1 || (Count > 0 && Index > Count)) throw new COMException("Exception from HRESULT: 0x800A03EC");
            if (!made.TryGetValue(Index, out PointClass point))
            {
                point = new PointClass(series, Index);
                made[Index] = point;
            }
            return point;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++) yield return Item(i);
        }
    }
}
