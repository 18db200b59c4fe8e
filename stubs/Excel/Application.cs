// Stands in for Microsoft.Office.Interop.Excel.Application (Excel object model) with an in-memory implementation:
// workbooks, the active workbook and sheet, the selection, the window, events on/off, status bar.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for Excel's Application.</summary>
    public interface Application : _Application
    {
    }

    /// <summary>The in-memory Excel application.</summary>
    public class ApplicationClass : Application
    {
        private dynamic selection;

        public ApplicationClass()
        {
            Workbooks = new WorkbooksClass(this);
            ActiveWindow = new WindowClass();
            AddIns = new AddInsClass();
            Dialogs = new DialogsClass();
            WorksheetFunction = new WorksheetFunctionClass();
            EnableEvents = true;
            ScreenUpdating = true;
            DisplayStatusBar = true;
            StatusBar = false;
            WindowState = XlWindowState.xlNormal;
            UserName = Environment.UserName;
        }

        public Application Application => this;
        public Workbooks Workbooks { get; private set; }
        public Workbook ActiveWorkbook { get; set; }
        public dynamic ActiveSheet => ActiveWorkbook?.ActiveSheet;

        public Chart ActiveChart => selection as Chart;

        /// <summary>What is selected: a Range, a Chart; set by Select() and Activate().</summary>
        public dynamic Selection
        {
            get { return selection; }
            set { selection = value; }
        }

        /// <summary>What the stand-in's Copy/CopyPicture put on the clipboard (a Chart or a Range).</summary>
        public object Clipboard
        {
            get { return Microsoft.Office.Core.OfficeClipboard.Content; }
            set { Microsoft.Office.Core.OfficeClipboard.Content = value; }
        }

        public Window ActiveWindow { get; private set; }
        public bool EnableEvents { get; set; }
        public bool ScreenUpdating { get; set; }
        public XlCalculation Calculation { get; set; } = XlCalculation.xlCalculationAutomatic;

        /// <summary>The top-left cell of the selected range; null when no range is selected.</summary>
        public Range ActiveCell => selection is RangeClass range ? (Range)range[1, 1] : null;

        public IndexedInternational International { get; } = new IndexedInternational();

        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBarsClass();
        public bool DisplayStatusBar { get; set; }
        public dynamic StatusBar { get; set; }
        public bool DisplayFullScreen { get; set; }
        public XlWindowState WindowState { get; set; }
        public double Top { get; set; }
        public double Left { get; set; }
        public string UserName { get; set; }
        public AddIns AddIns { get; private set; }
        public Dialogs Dialogs { get; private set; }
        public WorksheetFunction WorksheetFunction { get; private set; }

        /// <summary>Excel's version number as Excel gives it: "16.0" (Excel 2016 and later).</summary>
        public string Version { get; } = "16.0";

        /// <summary>There is no user to answer: every input box is cancelled (Excel returns False).</summary>
        public dynamic InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null, object HelpFile = null, object HelpContextID = null, object Type = null)
        {
            return false;
        }

        /// <summary>The stand-in has no window handle of its own.</summary>
        public int Hwnd => 0;

        /// <summary>The cells both ranges share; null when they share none (as Excel gives Nothing).</summary>
        public Range Intersect(Range Arg1, Range Arg2)
        {
            var a = (RangeClass)Arg1;
            var b = (RangeClass)Arg2;
            if (a.Sheet != b.Sheet)
            {
                throw new System.Runtime.InteropServices.COMException("Intersect of ranges on different sheets.");
            }
            var blocks = new List<CellBlock>();
            foreach (var x in a.Blocks)
            {
                foreach (var y in b.Blocks)
                {
                    int r1 = Math.Max(x.Row1, y.Row1), r2 = Math.Min(x.Row2, y.Row2);
                    int c1 = Math.Max(x.Column1, y.Column1), c2 = Math.Min(x.Column2, y.Column2);
                    if (r1 <= r2 && c1 <= c2)
                    {
                        blocks.Add(new CellBlock(r1, c1, r2, c2));
                    }
                }
            }
            return blocks.Count == 0 ? null : new RangeClass(a.Sheet, blocks);
        }

        public Range Union(Range Arg1, Range Arg2)
        {
            var a = (RangeClass)Arg1;
            var b = (RangeClass)Arg2;
            if (a.Sheet != b.Sheet)
            {
                throw new System.Runtime.InteropServices.COMException("Union of ranges on different sheets.");
            }
            var blocks = new List<CellBlock>(a.Blocks);
            blocks.AddRange(b.Blocks);
            return new RangeClass(a.Sheet, blocks);
        }

        /// <summary>Formulas are not evaluated in the stand-in, so a full calculation has nothing to do.</summary>
        public void CalculateFull()
        {
        }
    }
}
