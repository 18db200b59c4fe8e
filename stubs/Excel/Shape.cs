// Stands in for Microsoft.Office.Interop.Excel.Shape (Excel object model): a drawing object on a worksheet
// (a chart frame's shape, a group of shapes, a text box, a rectangle, a pasted picture).
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a shape.</summary>
    public interface Shape
    {
        string Name { get; set; }
        string AlternativeText { get; set; }
        string Title { get; set; }
        MsoTriState Visible { get; set; }
        int ZOrderPosition { get; }
        float Left { get; set; }
        float Top { get; set; }
        float Width { get; set; }
        float Height { get; set; }
        float Rotation { get; set; }
        Range TopLeftCell { get; }
        Range BottomRightCell { get; }
        FillFormat Fill { get; }
        LineFormat Line { get; }
        TextFrame2 TextFrame2 { get; }
        Chart Chart { get; }
        void Delete();
        void Select(object Replace = null);
        ShapeRange Ungroup();
    }

    /// <summary>The in-memory shape; a chart frame's shape follows its chart object, a group's box is its members' bounds.</summary>
    public class ShapeClass : Shape
    {
        private string name;
        private float left, top, width, height;

        public ShapeClass(ShapesClass owner, string name, float left, float top, float width, float height, ChartObjectClass chartObject)
        {
            Owner = owner;
            this.name = name;
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
            ChartObject = chartObject;
            Visible = MsoTriState.msoTrue;
            AlternativeText = string.Empty;
            Title = string.Empty;
        }

        public ShapesClass Owner { get; private set; }
        public ChartObjectClass ChartObject { get; private set; }

        /// <summary>The shapes of a group; null for other shapes.</summary>
        public List<ShapeClass> GroupMembers { get; internal set; }

        public string Name
        {
            get { return ChartObject != null ? ChartObject.Name : name; }
            set
            {
                name = value;
                if (ChartObject != null) ChartObject.Name = value;
            }
        }

        public string AlternativeText { get; set; }
        public string Title { get; set; }
        public MsoTriState Visible { get; set; }
        public int ZOrderPosition => Owner.items.IndexOf(this) + 1;

        public float Left
        {
            get
            {
                if (GroupMembers != null) return Bound(s => s.Left, Math.Min);
                return ChartObject != null ? (float)ChartObject.Left : left;
            }
            set
            {
                if (GroupMembers != null)
                {
                    float shift = value - Left;
                    GroupMembers.ForEach(s => s.Left += shift);
                }
                else if (ChartObject != null) ChartObject.Left = value;
                else left = value;
            }
        }

        public float Top
        {
            get
            {
                if (GroupMembers != null) return Bound(s => s.Top, Math.Min);
                return ChartObject != null ? (float)ChartObject.Top : top;
            }
            set
            {
                if (GroupMembers != null)
                {
                    float shift = value - Top;
                    GroupMembers.ForEach(s => s.Top += shift);
                }
                else if (ChartObject != null) ChartObject.Top = value;
                else top = value;
            }
        }

        public float Width
        {
            get
            {
                if (GroupMembers != null) return Bound(s => s.Left + s.Width, Math.Max) - Left;
                return ChartObject != null ? (float)ChartObject.Width : width;
            }
            // Setting Width on a group only changes a field its getter never reads, so the group
            // keeps its members' bounds, unlike Excel, which scales the members; Height does the
            // same.
            set
            {
                if (ChartObject != null) ChartObject.Width = value;
                else width = value;
            }
        }

        public float Height
        {
            get
            {
                if (GroupMembers != null) return Bound(s => s.Top + s.Height, Math.Max) - Top;
                return ChartObject != null ? (float)ChartObject.Height : height;
            }
            set
            {
                if (ChartObject != null) ChartObject.Height = value;
                else height = value;
            }
        }

        public float Rotation { get; set; }

        public Range TopLeftCell => Cell(Left, Top);
        public Range BottomRightCell => Cell(Left + Width, Top + Height);

        public FillFormat Fill { get; } = new FillFormatClass();
        public LineFormat Line { get; } = new LineFormatClass();
        public TextFrame2 TextFrame2 { get; } = new TextFrame2Class();
        public Chart Chart => ChartObject?.Chart;

        public void Delete()
        {
            Owner.Remove(this);
        }

        /// <summary>A chart frame selects its chart; a group becomes a GroupObject selection; another shape a DrawingObjects of it.</summary>
        public void Select(object Replace = null)
        {
            if (ChartObject != null)
            {
                ChartObject.Select();
                return;
            }
            // Replace is ignored and the shape always replaces the selection, unlike Excel, where
            // Replace set to false adds the shape to the current selection.
            Owner.Sheet.Workbook.App.Selection = GroupMembers != null
                ? (object)new GroupObjectClass(this)
                : new DrawingObjectsClass(new ShapeRangeClass(Owner, new List<ShapeClass> { this }));
        }

        public ShapeRange Ungroup()
        {
            if (GroupMembers == null) throw new System.Runtime.InteropServices.COMException("This member can only be accessed for a group.");
            return Owner.Ungroup(this);
        }

        private float Bound(Func<ShapeClass, float> edge, Func<float, float, float> pick)
        {
            float result = edge(GroupMembers[0]);
            foreach (var member in GroupMembers) result = pick(result, edge(member));
            return result;
        }

        private Range Cell(float x, float y)
        {
            int column = (int)(x / RangeClass.ColumnWidthPoints) + 1;
            int row = (int)(y / RangeClass.RowHeightPoints) + 1;
            return new RangeClass(Owner.Sheet, new List<CellBlock> { new CellBlock(row, column, row, column) });
        }
    }
}
