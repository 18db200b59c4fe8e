// Stands in for Microsoft.Office.Interop.Excel._Application (Excel object model): the members of Excel's Application the add-in calls.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for Excel's application interface. The in-memory implementation is ApplicationClass.</summary>
    public interface _Application
    {
        Application Application { get; }
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        dynamic ActiveSheet { get; }
        Chart ActiveChart { get; }
        dynamic Selection { get; }
        Window ActiveWindow { get; }
        bool EnableEvents { get; set; }
        bool ScreenUpdating { get; set; }
        XlCalculation Calculation { get; set; }
        Range ActiveCell { get; }
        IndexedInternational International { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        bool DisplayStatusBar { get; set; }
        dynamic StatusBar { get; set; }
        bool DisplayFullScreen { get; set; }
        XlWindowState WindowState { get; set; }
        double Top { get; set; }
        double Left { get; set; }
        string UserName { get; set; }
        AddIns AddIns { get; }
        Dialogs Dialogs { get; }
        WorksheetFunction WorksheetFunction { get; }
        string Version { get; }

        dynamic InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null, object HelpFile = null, object HelpContextID = null, object Type = null);

        Range Union(Range Arg1, Range Arg2);

        void CalculateFull();
        Range Intersect(Range Arg1, Range Arg2);
        int Hwnd { get; }
    }
}
