// Stands in for Microsoft.Office.Interop.Excel.Borders (Excel object model): a range's borders by edge.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a range's borders.</summary>
    public interface Borders
    {
        Border this[XlBordersIndex Index] { get; }
    }

    /// <summary>The in-memory borders: one Border per edge, kept.</summary>
    public class BordersClass : Borders
    {
        private readonly Dictionary<XlBordersIndex, Border> edges = new Dictionary<XlBordersIndex, Border>();

        public Border this[XlBordersIndex Index]
        {
            get
            {
                if (!edges.TryGetValue(Index, out Border border))
                {
                    border = new BorderClass();
                    edges[Index] = border;
                }
                return border;
            }
        }
    }
}
