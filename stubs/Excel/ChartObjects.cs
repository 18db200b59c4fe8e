// Stands in for Microsoft.Office.Interop.Excel.ChartObjects (Excel object model): the embedded charts of a worksheet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a worksheet's chart objects.</summary>
    public interface ChartObjects : IEnumerable
    {
        int Count { get; }
        ChartObject Add(double Left, double Top, double Width, double Height);
        dynamic Item(object Index);
    }

    /// <summary>The in-memory chart objects; each also appears in the sheet's Shapes.</summary>
    public class ChartObjectsClass : ChartObjects
    {
        private readonly WorksheetClass sheet;
        internal readonly List<ChartObjectClass> items = new List<ChartObjectClass>();
        private int created;

        public ChartObjectsClass(WorksheetClass sheet)
        {
            this.sheet = sheet;
        }

        public int Count => items.Count;

        public ChartObject Add(double Left, double Top, double Width, double Height)
        {
            created++;
            var chartObject = new ChartObjectClass(sheet, this, "Chart " + created, Left, Top, Width, Height);
            items.Add(chartObject);
            ((ShapesClass)sheet.Shapes).AddForChart(chartObject);
            return chartObject;
        }

        public dynamic Item(object Index)
        {
            if (Index is string name)
            {
                var found = items.Find(c => c.Name == name);
                if (found == null) throw new COMException("No chart object named " + name + ".");
                return found;
            }
            // A position out of range throws the list's ArgumentOutOfRangeException here, where
            // Excel throws a COMException.
            return items[Convert.ToInt32(Index) - 1];
        }

        internal void Remove(ChartObjectClass chartObject)
        {
            items.Remove(chartObject);
            ((ShapesClass)sheet.Shapes).RemoveForChart(chartObject);
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }
}
