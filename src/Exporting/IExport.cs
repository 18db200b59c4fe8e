using Excel = Microsoft.Office.Interop.Excel;

namespace RalteTra.Exporting
{
    /// <summary>
    /// A target the selected chart, report group or cell range can be exported to
    /// (Exporter.Export picks which).
    /// </summary>
    public interface IExport
    {
        void Export(Excel.Chart chart);

        void Export(Excel.GroupObject group);

        void Export(Excel.Range range);
    }
}
