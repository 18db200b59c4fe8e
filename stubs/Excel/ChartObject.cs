// Stands in for Microsoft.Office.Interop.Excel.ChartObject (Excel object model): the frame of an embedded chart on a worksheet.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for an embedded chart's frame.</summary>
    public interface ChartObject
    {
        string Name { get; set; }
        dynamic Parent { get; }
        Chart Chart { get; }
        double Left { get; set; }
        double Top { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        dynamic Select(object Replace = null);
        dynamic Delete();
    }

    /// <summary>The in-memory chart frame; resizing it raises the chart's Resize event.</summary>
    public class ChartObjectClass : ChartObject
    {
        private readonly ChartObjectsClass owner;
        private double width;
        private double height;

        public ChartObjectClass(WorksheetClass sheet, ChartObjectsClass owner, string name, double left, double top, double width, double height)
        {
            Sheet = sheet;
            this.owner = owner;
            Name = name;
            Left = left;
            Top = top;
            this.width = width;
            this.height = height;
            ChartImpl = new ChartClass(this);
        }

        public WorksheetClass Sheet { get; private set; }
        public ChartClass ChartImpl { get; private set; }

        public string Name { get; set; }
        public dynamic Parent => Sheet;
        public Chart Chart => ChartImpl;
        public double Left { get; set; }
        public double Top { get; set; }

        public double Width
        {
            get { return width; }
            set
            {
                width = value;
                ChartImpl.RaiseResize();
            }
        }

        public double Height
        {
            get { return height; }
            set
            {
                height = value;
                ChartImpl.RaiseResize();
            }
        }

        /// <summary>A copy of this chart object on another sheet (as a sheet copy makes), with the series' references to the
        /// old sheet turned into references to the new one.</summary>
        internal void CopyTo(WorksheetClass target, string oldSheetName, string newSheetName)
        {
            var copy = (ChartObjectClass)target.ChartObjectList.Add(Left, Top, width, height);
            copy.Name = Name;
            ChartImpl.CopyTo(copy.ChartImpl, oldSheetName, newSheetName);
        }

        /// <summary>Selects the chart: it becomes the application's selection and active chart.</summary>
        public dynamic Select(object Replace = null)
        {
            Sheet.Workbook.SetActiveSheet(Sheet);
            Sheet.Workbook.App.ActiveWorkbook = Sheet.Workbook;
            Sheet.Workbook.App.Selection = ChartImpl;
            return true;
        }

        /// <summary>True once deleted: like a released COM object, its chart then throws on use.</summary>
        public bool IsDeleted { get; internal set; }

        public dynamic Delete()
        {
            IsDeleted = true;
            owner.Remove(this);
            if (ReferenceEquals((object)Sheet.Workbook.App.Selection, ChartImpl))
            {
                Sheet.Workbook.App.Selection = null;
            }
            return true;
        }
    }
}
