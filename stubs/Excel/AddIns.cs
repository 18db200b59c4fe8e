// Stands in for Microsoft.Office.Interop.Excel.AddIns (Excel object model): the add-ins Excel knows.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for Excel's add-in list.</summary>
    public interface AddIns : IEnumerable
    {
        int Count { get; }
        AddIn Add(string Filename, object CopyFile = null);
    }

    /// <summary>The in-memory add-in list.</summary>
    public class AddInsClass : AddIns
    {
        private readonly List<AddIn> items = new List<AddIn>();

        public int Count => items.Count;

        /// <summary>Adds an existing add-in file to the list (not installed yet); its title is the file name without extension.</summary>
        public AddIn Add(string Filename, object CopyFile = null)
        {
            if (!File.Exists(Filename))
            {
                throw new COMException("'" + Filename + "' could not be found.");
            }
            var addIn = new AddInClass(Path.GetFileNameWithoutExtension(Filename), Filename);
            items.Add(addIn);
            return addIn;
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }
}
