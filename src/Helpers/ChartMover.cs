/*
 * Moves an existing chart object onto the cells the user has selected in Excel, once a move has
 * been armed. Callers hand over the chart with SetChartToMove, choose which side keeps its size
 * with SetMaintain and arm the move with InitializeMove; MoveChart then checks the selection
 * through ShouldMoveChart and MoveInProgress. If the move goes ahead, the chart is placed and
 * sized on the selection and the armed flag is cleared; if not, CancelMove clears both the flag
 * and the chart. After a move the chart redraws itself and a running tutorial completes or
 * advances.
 */
using Microsoft.Office.Interop.Excel;
using System;
using RalteTra.ExcelHandlers;
using RalteTra.Forms;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;
using Dialog = RalteTra.Forms.Dialog;

namespace RalteTra.Helpers
{
    public class ChartMover
    {
        /// <summary>
        /// Set by InitializeMove; cleared after the chart is placed or by CancelMove.
        /// </summary>
        bool moveInitiated = false;
        VisualizationLogic.Chart chartToMove;
        /// <summary>
        /// Says which side of the chart keeps its current size when it is fitted to the selection.
        /// </summary>
        Maintain maintain;

        public void MoveChart(TutorialController tutorialController)
        {
            bool zoomReset = false;
            double formerZoom = 100;
            // Read once and used for both the checks and the new position, so both see the same
            // selection.
            dynamic selection = AddinModule.CurrentInstance.ExcelApp.Selection;
            if (this.ShouldMoveChart(selection))
            {
                {
                    // Chart events stay off while the chart object is repositioned.
                    AddinModule.CurrentInstance.triggerChartEvents = false;
                    ExcelState excelState = new ExcelState();
                    try
                    {
                        LogHelper.Write(Logging.DebugLogger.LogOutput.ChartSettingAction, "Move chart", chart: chartToMove);
                        excelState.DisableScreenUpdating();
                        // Only report charts get the zoom reset to 100 before the move. The old
                        // zoom is put back in finally, also when the move fails.
                        if ((chartToMove.IsInReport) && (AddinModule.CurrentInstance.ExcelApp.ActiveWindow.Zoom != 100))
                        {
                            formerZoom = AddinModule.CurrentInstance.ExcelApp.ActiveWindow.Zoom;
                            AddinModule.CurrentInstance.ExcelApp.ActiveWindow.Zoom = 100;
                            zoomReset = true;
                        }

                        // The chart's Parent is the ChartObject that holds its position and size
                        // on the sheet; its top-left corner goes to the selection's top-left
                        // corner.
                        ChartObject co = chartToMove.chart.Parent;
                        co.Top = selection.Top;
                        co.Left = selection.Left;
                        // For a 200 by 100 point selection with Maintain.Height, the width becomes
                        // 200 and the height stays as it was; Maintain.None makes it 200 by 100.
                        switch (maintain)
                        {
                            case Maintain.Height:
                                co.Width = selection.Width;
                                break;
                            case Maintain.Width:
                                co.Height = selection.Height;
                                break;
                            case Maintain.None:
                                co.Height = selection.Height;
                                co.Width = selection.Width;
                                break;
                        }


                        this.moveInitiated = false;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Write(Logging.DebugLogger.LogOutput.Exceptions, Helpers.FormatExceptionMessage(ex));
                    }
                    finally
                    {
                        if (zoomReset)
                            AddinModule.CurrentInstance.ExcelApp.ActiveWindow.Zoom = formerZoom;
                        excelState.RestoreScreenUpdating();
                        AddinModule.CurrentInstance.triggerChartEvents = true;
                    }
                    // Runs after events are back on and also when the move threw, since the catch
                    // above only logs the error.
                    chartToMove.ChartOnResize();
                    this.CompleteTutorialIfNeeded(tutorialController);

                }


            }
            else
            {
                this.CancelMove();
            }
        }

        private void CompleteTutorialIfNeeded(TutorialController tutorialController)
        {

            // The move tutorial holds the moved chart only while it is being completed and is then
            // reset to null; the multi-step tutorials just advance one step.
            if (Helpers.IsTutorialStarted(tutorialController))
            {
                Tutorial tutorial = tutorialController.GetCurrentTutorial();
                if (tutorial is MoveChartTutorial)
                {
                    ((MoveChartTutorial)tutorial).SetMovedChart(this.chartToMove);
                    tutorialController.CompleteTutorial<MoveChartTutorial>();
                    ((MoveChartTutorial)tutorial).SetMovedChart(null);
                }
                if (tutorial is InsertEmbeddedChartTutorial || tutorial is ScaleChartsTutorial || tutorial is WaterfallBreakTutorial)
                {
                    (tutorial as MultiStepTutorial).NextStep();
                }
            }
        }
        /// <summary>
        /// A single-cell selection asks the user first, and Cancel stops the move; with OK the
        /// chart is sized to that one cell. A whole row or column is rejected without any message.
        /// </summary>
        private bool ShouldMoveChart(dynamic selection)
        {
            if (!this.MoveInProgress(AddinModule.CurrentInstance.ExcelApp)) { return false; }

            Range sel = selection as Range;
            if (sel.Count == 1)
            {
                Dialog d = new Dialog(Notifications.OnlyOneCellSelected, Notifications.OK, Notifications.Cancel);
                d.ShowDialog();
                if (d.DialogResult == false)
                {
                    return false;
                }
            }
            else if (RangeHelpers.IsRangeARowOrColumn(sel))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// MoveChart also calls this when the selection is rejected, so a rejected selection
        /// disarms the move and drops the chart.
        /// </summary>
        public void CancelMove()
        {
            this.moveInitiated = false;
            this.chartToMove = null;
        }
        private bool MoveInProgress(Microsoft.Office.Interop.Excel._Application app)
        {
            // All three must hold: the current selection is a range, a move is armed, and a chart
            // is set.
            return app.Selection is Range && this.moveInitiated && this.chartToMove != null;
        }
        public void InitializeMove()
        {
            this.moveInitiated = true;
        }

        public void SetChartToMove(VisualizationLogic.Chart chart)
        {
            this.chartToMove = chart;
        }

        public void SetMaintain(Maintain maintainToSet)
        {
            this.maintain = maintainToSet;
        }

    }
}
