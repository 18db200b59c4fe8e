/*
 * Inserts a copy of the first worksheet of a user-chosen template workbook after the active
 * worksheet of the active workbook. Add asks for the file and turns off calculation, screen
 * updating and add-in events. It then records the destination workbook and sheet, opens the
 * template (migrating it if needed) and copies the sheet. The three instance fields carry that
 * state from Add to its helpers, so the helpers only work after Add has set them. A template
 * reported as newer is shown to the user as a message and nothing is copied.
 */
using System;
using System.IO;
using RalteTra.Forms;
using RalteTra.Helpers;
using RalteTra.Localizations;
using Microsoft.Office.Interop.Excel;
using RalteTra.Logging;
using RalteTra.Migration;
using RalteTra.src.ExceptionHandling;
using RalteTra.ExcelHandlers.EventHandlers;
using RalteTra.ExcelHandlers.WorksheetCopy;

namespace RalteTra.ExcelHandlers
{
    internal class AddPage
    {
        /// <summary>
        /// Templates are read from the user's Documents folder under "My RalteTra\Templates".
        /// </summary>
        private static string templatesFolderLocation = Path.Combine(Environment.ExpandEnvironmentVariables("%userprofile%") + "\\Documents\\My RalteTra\\Templates");

        /// <summary>
        /// Set by OpenAndMigrateTheTemplateWorkbook and closed either there (for a newer document)
        /// or at the end of AddTemplateWorksheet; the other two fields are captured in Add before
        /// the template is opened.
        /// </summary>
        private Workbook templateWorkbook;
        private Workbook destinationWorkbook;

        private Worksheet currentWorksheet = null;

        internal void Add()
        {
            var excelState = new ExcelState();
            // Records whether events were actually turned off, so the finally block re-enables
            // them only in that case; an early return still runs finally with the flag false.
            bool eventsDisabled = false;

            try
            {
                var fileName = FilesystemHelpers.GetFileName(templatesFolderLocation);
                // A null file name ends the command before any Excel setting is changed.
                if(fileName == null)
                    return;

                excelState.DisableCalulationsAndScreenUpdating();
                AddinModule.CurrentInstance.DisableEvents();
                eventsDisabled = true;
                
                // Captured before the template is opened, because opening a workbook makes it the
                // active one; read afterwards, these would point at the template.
                destinationWorkbook = WorkbookHelpers.GetActiveWorkbook();
                currentWorksheet = WorksheetHelpers.GetActiveWorksheet();

                OpenAndMigrateTheTemplateWorkbook(fileName);

                AddTemplateWorksheet();
            }                  
            catch (NewerDocumentException ex)
            {
                // A template reported as newer is shown to the user, while any other failure is
                // only logged.
                new MessageBox(ex.Message).ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }
            finally
            {
                if (eventsDisabled)
                    AddinModule.CurrentInstance.EnableEvents();
                excelState.RestoreCalculationsAndScreenUpdating();
            }
        }

        private void OpenAndMigrateTheTemplateWorkbook(string fileName)
        {
            templateWorkbook = AddinModule.CurrentInstance.ExcelApp.Workbooks.Open(fileName, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
           
            var migration = new Migrations();

            // A newer template is closed unsaved and the command is aborted through
            // NewerDocumentException, which Add turns into a message box.
            if (migration.CheckIfNewerDocument(templateWorkbook))
            {
                templateWorkbook.Close(false, System.Type.Missing, System.Type.Missing);
                throw new NewerDocumentException(Notifications.NewerVersionOfDocument);
            }

            // The migrated template is saved back to its file on close and reopened, so the sheet
            // that gets copied comes from the upgraded version.
            if (migration.MigrationNeeded(templateWorkbook))
            {
                migration.MigrateToCurrentVersion(templateWorkbook);

                templateWorkbook.Close(true, System.Type.Missing, System.Type.Missing);
                templateWorkbook = AddinModule.CurrentInstance.ExcelApp.Workbooks.Open(fileName, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
            }
        }
        
        private void AddTemplateWorksheet()
        {
            // Excel collections are 1-based, so this is the first sheet of the template; any other
            // sheets are ignored.
            Worksheet templateWorksheet = templateWorkbook.Worksheets[1];

            RalteTra.ExcelHandlers.WorksheetCopy.WorksheetRenamer renamer =
                new RalteTra.ExcelHandlers.WorksheetCopy.WorksheetRenamer(templateWorksheet, templateWorkbook, destinationWorkbook);
            // The template sheet is renamed before copying and the name is restored on the copy
            // afterwards, so the rename only affects the copying step.
            renamer.Rename();

            // The Before argument is left missing so the copy lands after the sheet that was
            // active when Add started; Excel then activates the copy, which the next line relies
            // on.
            templateWorksheet.Copy(System.Type.Missing, currentWorksheet);
            Worksheet newWorksheet = WorksheetHelpers.GetActiveWorksheet();

            // Taken from the newly active copy and re-selected at the end, once the activate
            // handling has run.
            dynamic selection = AddinModule.CurrentInstance.ExcelApp.Selection;
            
            DifferentWorkbookCopy copy = new DifferentWorkbookCopy();
            // A failure while updating charts and properties is logged and does not prevent the
            // template from being closed below.
            try
            {
                copy.UpdateChartsAndPropertes(templateWorksheet, newWorksheet,
                                                CopyType.CopyInADifferentWorkbook);
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }

            templateWorkbook.Close(false, System.Type.Missing, System.Type.Missing);
            

            renamer.RestoreName(newWorksheet);

            // Add disabled add-in events, so the activate logic for the new sheet is invoked
            // directly here.
            EventHandleWrapper.HandleEvent(SheetActivateHandler.Handle, true,
                "Sheet activate: " + WorksheetHelpers.GetActiveWorksheetName());

            selection.Select();

            if (newWorksheet != null)
            {
                newWorksheet.DisplayPageBreaks = true;
                AddinModule.CurrentInstance.ExcelApp.ActiveWindow.Zoom = 100;
            }
        }
    }
}
