// Stands in for Microsoft.Office.Interop.Excel.GroupObject (Excel object model): a group of drawing objects, as the selection.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a selected group of drawing objects.</summary>
    public interface GroupObject
    {
        string Name { get; set; }
        Range TopLeftCell { get; }
        Range BottomRightCell { get; }
        ShapeRange ShapeRange { get; }
        dynamic Select(object Replace = null);
        dynamic CopyPicture(XlPictureAppearance Appearance = XlPictureAppearance.xlScreen, XlCopyPictureFormat Format = XlCopyPictureFormat.xlPicture);
    }

    /// <summary>The in-memory group selection: a view of the group shape.</summary>
    public class GroupObjectClass : GroupObject
    {
        private readonly ShapeClass group;

        public GroupObjectClass(ShapeClass group)
        {
            this.group = group;
        }

        public string Name
        {
            get { return group.Name; }
            set { group.Name = value; }
        }

        public Range TopLeftCell => group.TopLeftCell;
        public Range BottomRightCell => group.BottomRightCell;
        public ShapeRange ShapeRange => new ShapeRangeClass(group.Owner, new System.Collections.Generic.List<ShapeClass> { group });

        public dynamic Select(object Replace = null)
        {
            group.Select(Replace);
            return true;
        }

        /// <summary>Puts a picture of the group on the clipboard (the stand-in keeps the group shape itself).</summary>
        public dynamic CopyPicture(XlPictureAppearance Appearance = XlPictureAppearance.xlScreen, XlCopyPictureFormat Format = XlCopyPictureFormat.xlPicture)
        {
            group.Owner.Sheet.Workbook.App.Clipboard = group;
            return true;
        }
    }
}
