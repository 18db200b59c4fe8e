// Stands in for Microsoft.Office.Interop.Excel.Dialogs (Excel object model): Excel's built-in dialogs.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for Excel's built-in dialogs.</summary>
    public interface Dialogs
    {
        Dialog this[XlBuiltInDialog Index] { get; }
    }

    /// <summary>The in-memory dialogs.</summary>
    public class DialogsClass : Dialogs
    {
        public Dialog this[XlBuiltInDialog Index] => new DialogClass();
    }
}
