using System;
using RalteTra.Forms;
using RalteTra.Localizations;
using RalteTra.Logging;
using RalteTra.Reporting;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Holds one pending move between the user picking a report and picking a target range;
    /// CancelMove clears it whether or not the move happened.
    /// </summary>
    public class ReportMover
    {
        public bool MoveInitiated { get; private set; }
        private SmallMultiples reportToMove;
        private Maintain maintain;

        /// <summary>
        /// Initializes the state of the Move Report action
        /// </summary>
        /// <param name="report">The report that should be moved</param>
        public void InitializeMove(SmallMultiples report)
        {
            MoveInitiated = true;
            this.reportToMove = report;
        }
        /// <summary>
        /// Checks if the Move Report action has been initiated
        /// </summary>
        private bool MoveInProgress()
        {
            // All three conditions must hold: a range is selected, a move was started, and a
            // report is still attached.
            return AddinModule.CurrentInstance.ExcelApp.Selection is Microsoft.Office.Interop.Excel.Range && MoveInitiated && reportToMove != null;
        }

        public void SetMaintain(Maintain maintainToSet)
        {
            this.maintain = maintainToSet;
        }

        private bool ShouldMoveReport(object selection)
        {
            if (!MoveInProgress())
                return false;

            var range = selection as Microsoft.Office.Interop.Excel.Range;
            // A single-cell target asks for confirmation first; only an explicit Cancel
            // (DialogResult false) aborts, so confirming moves the group onto that one cell.
            if (range != null && range.Count == 1)
            {
                var errorMessageDialog = new Dialog(Notifications.OnlyOneCellSelected, Notifications.OK, Notifications.Cancel);
                errorMessageDialog.ShowDialog();

                if (errorMessageDialog.DialogResult == false)
                {
                    return false;
                }
            }
            else if (RangeHelpers.IsRangeARowOrColumn(range))
                return false;
            
            return true;
        }

        public void CancelMove()
        {
            MoveInitiated = false;
            reportToMove = null;
        }

        public void MoveReport()
        {
            var selection = AddinModule.CurrentInstance.ExcelApp.Selection as Microsoft.Office.Interop.Excel.Range;
            if (ShouldMoveReport(selection))
            {
                // Chart events are switched off so the resize below does not re-enter the add-in's
                // chart handlers; they are switched back on whether or not the move succeeded.
                AddinModule.CurrentInstance.triggerChartEvents = false;
                var excelState = new ExcelHandlers.ExcelState();
                try
                {
                    LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Move report", reportToMove);
                    excelState.DisableScreenUpdating();

                    var reportParent = reportToMove.group;
                    reportParent.Top = (float)selection.Top;
                    reportParent.Left = (float)selection.Left;
                    // Maintain.Height keeps the current height and only takes the range width;
                    // Maintain.Width keeps the width and only takes the height.
                    switch (maintain)
                    {
                        case Maintain.Height:
                            reportParent.Width = (float)selection.Width;
                            break;
                        case Maintain.Width:
                            reportParent.Height = (float)selection.Height;
                            break;
                        case Maintain.None:
                            reportParent.Height = (float)selection.Height;
                            reportParent.Width = (float)selection.Width;
                            break;
                    }

                    MoveInitiated = false;
                }
                catch (Exception e)
                {
                    // Errors are logged and swallowed, so the report is still resized and the move
                    // state is still cleared afterwards.
                    LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.FormatExceptionMessage(e));
                }
                finally
                {
                    excelState.RestoreScreenUpdating();
                    AddinModule.CurrentInstance.triggerChartEvents = true;
                }
                //The setting "AutoSize" must be called outside the finally block, otherwise it will be set to false in the previous statemnet of reportParent.height / width.
                reportToMove.ReportOnResize();
                // Reset happens on every path, so a failed or declined move never stays pending.
                CancelMove();
            }
            else
                CancelMove();


        }
    }


}
