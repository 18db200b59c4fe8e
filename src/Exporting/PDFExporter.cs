using System.IO;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using Excel = Microsoft.Office.Interop.Excel;

namespace RalteTra.Exporting
{
    /// <summary>
    /// Saves the selected chart, report or cells as a PDF file the user names, and opens it.
    /// </summary>
    public class PDFExporter : IExport
    {
        private const string PdfFilter = "PDF|*.pdf";

        public void Export(Excel.Chart chart)
        {
            var fileName = AskForFileName(WorksheetHelpers.GetActiveWorksheetName() + ".pdf", PdfFilter);
            if (fileName != null)
            {
                chart.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, fileName, OpenAfterPublish: true);
            }
        }

        /// <summary>
        /// A group is exported with the cells under it.
        /// </summary>
        public void Export(GroupObject group)
        {
            var worksheet = WorksheetHelpers.GetActiveWorksheet();
            Range cells = null;
            try
            {
                cells = worksheet.Range[group.TopLeftCell, group.BottomRightCell];
                Export(cells);
            }
            finally
            {
                Helpers.Helpers.ReleaseComObject(cells);
                Helpers.Helpers.ReleaseComObject(worksheet);
            }
        }

        public void Export(Range range)
        {
            var fileName = AskForFileName(WorksheetHelpers.GetActiveWorksheetName() + ".pdf", PdfFilter);
            if (fileName != null)
            {
                range.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, fileName, OpenAfterPublish: true);
            }
        }

        /// <summary>
        /// The file the user chooses to save to; null when the dialog is cancelled.
        /// </summary>
        internal static string AskForFileName(string defaultFileName, string filter)
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog())
            {
                dialog.FileName = defaultFileName;
                dialog.DefaultExt = Path.GetExtension(defaultFileName);
                dialog.Filter = filter;
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || dialog.FileName == string.Empty)
                {
                    return null;
                }
                return dialog.FileName;
            }
        }
    }
}
