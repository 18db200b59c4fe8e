// Stands in for Microsoft.Office.Interop.Excel.AddIn (Excel object model): one Excel add-in.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for an Excel add-in.</summary>
    public interface AddIn
    {
        string Title { get; }
        string FullName { get; }
        bool Installed { get; set; }
    }

    /// <summary>The in-memory add-in.</summary>
    public class AddInClass : AddIn
    {
        public AddInClass(string title, string fullName)
        {
            Title = title;
            FullName = fullName;
        }

        public string Title { get; private set; }
        public string FullName { get; private set; }
        public bool Installed { get; set; }
    }
}
