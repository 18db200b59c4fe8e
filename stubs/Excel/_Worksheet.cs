// Stands in for Microsoft.Office.Interop.Excel._Worksheet (Excel object model): the members of a worksheet the add-in calls.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for Excel's worksheet interface. The in-memory implementation is WorksheetClass.</summary>
    public interface _Worksheet
    {
        Application Application { get; }
        dynamic Parent { get; }
        string Name { get; set; }
        int Index { get; }
        IndexedRange Range { get; }
        Range Cells { get; }
        Names Names { get; }
        CustomProperties CustomProperties { get; }
        Shapes Shapes { get; }
        bool DisplayPageBreaks { get; set; }
        bool ProtectContents { get; }
        void Activate();
        void Copy(object Before = null, object After = null);
        void Delete();
        void Paste(object Destination = null, object Link = null);
        dynamic ChartObjects(object Index = null);
        dynamic Evaluate(object Name);
    }
}
