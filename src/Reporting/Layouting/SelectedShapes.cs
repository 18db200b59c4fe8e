using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.Reporting.Layouting
{
    /// <summary>
    /// The shapes selected on the active sheet, for the layouters and for making a report of
    /// the selected charts.
    /// </summary>
    internal static class SelectedShapes
    {
        /// <summary>
        /// The selected shapes in selection order; none when cells are selected.
        /// </summary>
        public static List<Shape> Get()
        {
            var shapes = new List<Shape>();
            ShapeRange shapeRange = null;
            try
            {
                shapeRange = AddinModule.CurrentInstance.ExcelApp.Selection.ShapeRange;
                for (var i = 1; i <= shapeRange.Count; i++)
                {
                    shapes.Add(shapeRange.Item(i));
                }
            }
            catch (Exception e)
            {
                // A selection without shapes (cells) has no ShapeRange.
                LogHelper.Write(DebugLogger.LogOutput.Other, "No shapes selected: " + e.Message);
            }
            finally
            {
                Helpers.Helpers.ReleaseComObject(shapeRange);
            }
            return shapes;
        }

        public static void Release(List<Shape> shapes)
        {
            foreach (var shape in shapes)
            {
                Helpers.Helpers.ReleaseComObject(shape);
            }
        }
    }
}
