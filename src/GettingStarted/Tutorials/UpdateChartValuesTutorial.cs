/*
 * Runs an interactive tutorial around a worksheet range named "UpdateRange". ShouldPerform
 * resolves that name on the active sheet and takes a snapshot of the range's Value2; it has to run
 * before StartTutorial, because only ShouldPerform sets updateRange. StartTutorial shows a
 * guidance window and subscribes to selection changes. The first handler waits until the user
 * selects exactly that range, then replaces itself with a second handler. The second handler
 * completes the tutorial once the range holds a number that differs from the snapshot. Stop
 * unsubscribes both handlers and closes the open windows.
 */
using System;
using System.Windows;
using Excel = Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Forms.GettingStarted;
using RalteTra.Localizations;

namespace RalteTra.GettingStarted.Tutorials
{
    public class UpdateChartValuesTutorial : Tutorial
    {
        private Forms.GettingStarted.UpdateChartValuesTutorial updateChartValues;
        private Excel.Range updateRange;
        /// <summary>
        /// Snapshot of the range's Value2, taken in ShouldPerform and compared against in
        /// DetectInput.
        /// </summary>
        private object value2;
        public Excel.Range UpdateRange
        {
            get
            {
                return updateRange;
            }
        }
        private TutorialController tutorialController;
        private Window settingsWindow;
        private TutorialStepMessage completedMsg;
        public double Left, Top, Width, Height;

        public UpdateChartValuesTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
        }

        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            this.tutorialController = tutorialController;
            this.settingsWindow = settingsWindow;
            // Without a resolved range nothing is shown or subscribed, so the tutorial stays idle.
            if (updateRange != null)
            {
                Left = updateRange.Left;
                Top = updateRange.Top;
                Width = updateRange.Width;
                Height = updateRange.Height;
                updateChartValues = new Forms.GettingStarted.UpdateChartValuesTutorial(updateRange, this);
                AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange += DetectClick;
            }
        }

        private void DetectClick(object sender, object sheet, object changedRange)
        {
            // Matches on the external local A1 address text, with workbook and sheet, so only a
            // selection of exactly the marked range on its own sheet counts.
            if ((updateRange?.get_AddressLocal(null, null, Excel.XlReferenceStyle.xlA1, true, null) == (changedRange as Excel.Range)?.get_AddressLocal(null, null, Excel.XlReferenceStyle.xlA1, true, null)))
            {
                updateChartValues?.Stop();
                updateChartValues = null;
                // Handlers are swapped so that input is checked only after the user has reached
                // the cell.
                AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick;
                AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange += DetectInput;
            }
        }

        /// <summary>
        /// Edits are noticed on selection change, not on a cell-change event. For example, with a
        /// snapshot of 5, typing 7 and pressing Enter moves the selection; Value2 is then 7.0,
        /// which is unequal, so the tutorial completes.
        /// </summary>
        private void DetectInput(object sender, object sheet, object range)
        {
            if (updateRange != null)
            {
                // Text entries are ignored because they are not a double, and so are multi-cell
                // ranges, whose Value2 is an array. Boxed Equals treats 5.0 and 5.0 as equal, so
                // re-entering the same number does not count.
                if (updateRange.Value2 is double && !Equals(updateRange.Value2, value2))
                {
                    Complete();
                    AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectInput;
                }
            }
        }

        public override bool ShouldPerform()
        {
            // If the name is missing, updateRange keeps whatever an earlier call set.
            Excel.Name nm = WorksheetHelpers.GetNameFromActiveWorksheet("UpdateRange");
            if (nm != null)
            {
                updateRange = nm.RefersToRange;
            }
            if (updateRange != null && gettingStarted.ShouldShowUpdateChartValuesTutorial())
            {
                value2 = UpdateRange.Value2;
                return true;
            }
            return false;
        }

        /// <summary>
        /// This tutorial is never offered just because a workbook was activated.
        /// </summary>
        public override bool ShouldPerformOnWorkbookActivate()
        {
            return false;
        }

        public override void Skip()
        {
            gettingStarted.SkipUpdateChartValuesTutorial();
        }

        public override void Complete()
        {
            gettingStarted.CompleteUpdateChartValuesTutorial();
            completedMsg = new TutorialStepMessage(Localizations.Tutorials.UpdateChartValuesCompletedHeader, Localizations.Tutorials.UpdateChartValuesCompletedDescription, false, true);
            // Uses settingsWindow, so it relies on StartTutorial having run; the message is placed
            // 250 units to the left of that window.
            completedMsg.Left = settingsWindow.Left - 250;
            completedMsg.Top = settingsWindow.Top;
            completedMsg.ShouldAnimateWindow = true;
            completedMsg.ShowMessage();
        }

        public override void Stop()
        {
            // After DetectClick has cleared updateChartValues, this call does nothing.
            HideWindow(updateChartValues);
            completedMsg?.Close();
            completedMsg = null;
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectClick;
            AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= DetectInput;
        }

        private void HideWindow(Window w)
        {
            if (w != null)
            {
                w.Hide();
                w.Close();
                w = null;
            }
        }
    }
}
