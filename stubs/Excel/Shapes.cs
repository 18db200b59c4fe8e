// Stands in for Microsoft.Office.Interop.Excel.Shapes (Excel object model): the drawing objects of a worksheet (chart frames and groups included).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a worksheet's shapes.</summary>
    public interface Shapes : IEnumerable
    {
        /// <summary>
        /// The numbered lines cover the Shapes, Workbook, Workbooks and Worksheet stubs.
        /// </summary>
        int Count { get; }
        IndexedShapeRange Range { get; }
        Shape Item(object Index);
        Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height);
        Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height);
    }

    /// <summary>The in-memory shapes, in z-order; grouped shapes live inside their group.</summary>
    public class ShapesClass : Shapes
    {
        internal readonly List<ShapeClass> items = new List<ShapeClass>();
        private int created;

        public ShapesClass(WorksheetClass sheet)
        {
            Sheet = sheet;
            Range = new IndexedShapeRange(index => new ShapeRangeClass(this, Find(index)));
        }

        public WorksheetClass Sheet { get; private set; }
        public int Count => items.Count;
        public IndexedShapeRange Range { get; private set; }

        public Shape Item(object Index)
        {
            if (Index is string name)
            {
                var found = items.Find(s => s.Name == name);
                if (found == null) throw new COMException("The item with the specified name wasn't found.");
                return found;
            }
            // A number below 1 or above Count throws ArgumentOutOfRangeException in this stub,
            // unlike Excel, which throws a COMException for an invalid index.
            return items[Convert.ToInt32(Index) - 1];
        }

        public Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height)
        {
            // The Type argument is ignored in this stub, so every shape is named "Rectangle" plus
            // a counter. Excel names the shape after its autoshape type.
            return Add("Rectangle", Left, Top, Width, Height);
        }

        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            // Orientation is ignored in this stub, unlike Excel, which applies it to the text
            // box's text.
            return Add("TextBox", Left, Top, Width, Height);
        }

        /// <summary>A pasted picture.</summary>
        internal Shape AddPicture()
        {
            return Add("Picture", 0, 0, 100, 100);
        }

        internal void AddForChart(ChartObjectClass chartObject)
        {
            items.Add(new ShapeClass(this, chartObject.Name, (float)chartObject.Left, (float)chartObject.Top, (float)chartObject.Width, (float)chartObject.Height, chartObject));
        }

        internal void RemoveForChart(ChartObjectClass chartObject)
        {
            items.RemoveAll(s => s.ChartObject == chartObject);
            foreach (var group in items.FindAll(s => s.GroupMembers != null))
            {
                group.GroupMembers.RemoveAll(s => s.ChartObject == chartObject);
            }
        }

        internal void Remove(ShapeClass shape)
        {
            items.Remove(shape);
            if (shape.ChartObject != null)
            {
                shape.ChartObject.Delete();
            }
            if (shape.GroupMembers != null)
            {
                foreach (var member in shape.GroupMembers.ToArray())
                {
                    member.Delete();
                }
            }
        }

        /// <summary>Replaces the shapes by one group shape holding them.</summary>
        internal ShapeClass Group(List<ShapeClass> members)
        {
            created++;
            // The group is given zero position and size in this stub. In Excel, a group's Left,
            // Top, Width and Height are the bounds of its members.
            var group = new ShapeClass(this, "Group " + created, 0, 0, 0, 0, null) { GroupMembers = new List<ShapeClass>(members) };
            int position = items.IndexOf(members[members.Count - 1]);
            items.Insert(Math.Max(0, position + 1), group);
            items.RemoveAll(members.Contains);
            return group;
        }

        /// <summary>Puts a group's shapes back on the sheet in its place.</summary>
        internal ShapeRange Ungroup(ShapeClass group)
        {
            int position = items.IndexOf(group);
            items.Remove(group);
            items.InsertRange(Math.Max(0, position), group.GroupMembers);
            return new ShapeRangeClass(this, new List<ShapeClass>(group.GroupMembers));
        }

        private Shape Add(string kind, float left, float top, float width, float height)
        {
            created++;
            var shape = new ShapeClass(this, kind + " " + created, left, top, width, height, null);
            items.Add(shape);
            return shape;
        }

        /// <summary>Shapes by name or 1-based index, one or an array of them.</summary>
        private List<ShapeClass> Find(object index)
        {
            var found = new List<ShapeClass>();
            if (index is Array array)
            {
                foreach (object item in array) found.Add((ShapeClass)Item(item));
            }
            else
            {
                found.Add((ShapeClass)Item(index));
            }
            return found;
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }
}
