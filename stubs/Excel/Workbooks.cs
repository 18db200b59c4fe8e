// Stands in for Microsoft.Office.Interop.Excel.Workbooks (Excel object model): the open workbooks.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for Excel's collection of open workbooks.</summary>
    public interface Workbooks : IEnumerable
    {
        int Count { get; }
        Workbook this[object Index] { get; }
        Workbook Add(object Template = null);
        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null);
    }

    /// <summary>The in-memory workbook list.</summary>
    public class WorkbooksClass : Workbooks
    {
        private readonly ApplicationClass application;
        internal readonly List<WorkbookClass> items = new List<WorkbookClass>();

        public WorkbooksClass(ApplicationClass application)
        {
            this.application = application;
        }

        public int Count => items.Count;

        public Workbook this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    var found = items.Find(w => string.Equals(w.Name, name, System.StringComparison.OrdinalIgnoreCase));
                    if (found == null) throw new COMException("No workbook named " + name + ".");
                    return found;
                }
                // A number below 1 or above Count throws ArgumentOutOfRangeException in this stub,
                // unlike Excel's COMException.
                return items[System.Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>A new workbook with one sheet, made active.</summary>
        public Workbook Add(object Template = null)
        {
            // Template is ignored here, and the number comes from the current count, so a name can
            // repeat after a workbook is closed. Excel keeps counting up within a session.
            var workbook = new WorkbookClass(application, "Book" + (items.Count + 1), null);
            workbook.AddSheet("Sheet1");
            items.Add(workbook);
            workbook.Activate();
            return workbook;
        }

        /// <summary>The stand-in cannot read workbook files: it opens an empty one-sheet workbook named after an existing file.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            if (!File.Exists(Filename))
            {
                throw new COMException("'" + Filename + "' could not be found.");
            }
            // Every argument but Filename is ignored in this stub, so ReadOnly, Password and the
            // rest have no effect.
            var workbook = new WorkbookClass(application, Path.GetFileName(Filename), Path.GetFullPath(Filename));
            workbook.AddSheet("Sheet1");
            items.Add(workbook);
            workbook.Activate();
            return workbook;
        }

        internal void Remove(WorkbookClass workbook)
        {
            items.Remove(workbook);
            if (application.ActiveWorkbook == workbook)
            {
                application.ActiveWorkbook = items.Count > 0 ? items[items.Count - 1] : null;
                application.Selection = null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }
}
