/*
 * Drives the two-step move-chart tutorial. It checks whether the user's selection ended on the
 * range that the active worksheet defines under the name MoveTo1. The constructor resolves that
 * range once and makes CheckIfMovedToCorrectRange the completion delegate, so completion is
 * recorded only when Excel's current selection has the same local address. That check also sets
 * chartMovedCorrectly, which picks between the two sets of congratulation texts. The second step's
 * callout is placed over the target range and has no highlight. SetMovedChart stores a chart that
 * keeps ShouldPerform true without an active chart and that is passed to the congratulation step.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Windows;
using RalteTra.Forms;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;

namespace RalteTra.GettingStarted.Tutorials
{
    class MoveChartTutorial : TwoStepTutorial
    {
        private const string MOVE_TO_NAME = "MoveTo1";
        private bool chartMovedCorrectly;
        private VisualizationLogic.Chart chartToMove;
        /// <summary>
        /// Null when the worksheet active at construction has no MoveTo1 name; then completion
        /// never fires and step two falls back to the window position.
        /// </summary>
        private readonly Range moveRange;

        public MoveChartTutorial(GettingStarted gettingStarted) : base(gettingStarted)
        {
            CompleteTutorialDelegate = CheckIfMovedToCorrectRange;

            // Looked up once, on whichever worksheet is active when the tutorial is constructed.
            var moveName = WorksheetHelpers.GetNameFromActiveWorksheet(MOVE_TO_NAME);
            if (moveName != null) {
                moveRange = moveName.RefersToRange;
            }
        }

        private void CheckIfMovedToCorrectRange()
        {
            if (moveRange != null)
            {
                var selectedRange = AddinModule.CurrentInstance.ExcelApp.Selection as Microsoft.Office.Interop.Excel.Range;
                // Addresses are compared as strings, so the selection must match the named range
                // exactly; a larger, smaller or shifted selection does not complete the tutorial.
                if (selectedRange != null && selectedRange.get_AddressLocal() == moveRange.get_AddressLocal())
                {
                    chartMovedCorrectly = true;
                    // Applies xlLineStyleNone to the selection's edges through the helper, before
                    // the try block below sets a thin continuous bottom edge.
                    RangeHelpers.SetRangeEdgeBorders(selectedRange, XlLineStyle.xlLineStyleNone, XlBorderWeight.xlThin, Color.FromArgb(0));
                    // Errors while setting the bottom border are logged and swallowed, so the
                    // tutorial is still marked complete afterwards.
                    try
                    {
                        selectedRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                        selectedRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    }
                    catch (Exception ex)
                    {
                        Helpers.LogHelper.Write(Logging.DebugLogger.LogOutput.Exceptions, ex.FormatExceptionMessage());
                    }
                    // Reached only on a matching selection; a mismatch leaves the tutorial
                    // incomplete and chartMovedCorrectly unchanged.
                    gettingStarted.CompleteMoveChartTutorial();
                }
            }
        }
        
        public override bool ShouldPerform()
        {
            // A chart stored through SetMovedChart keeps the tutorial eligible even when no chart
            // is active.
            return (ChartHelpers.GetActiveChart() != null || chartToMove != null) && gettingStarted.ShouldShowMoveChartTutorial();
        }

        public override bool ShouldPerformOnWorkbookActivate()
        {
            return gettingStarted.ShouldShowMoveChartTutorial() && ChartHelpers.GetActiveChart() != null;
        }

        protected override TutorialStep1 GetFirstStep()
        {
            return new TutorialStep1(this, false);
        }

        protected override TutorialStep2 GetSecondStep()
        {
            return new TutorialStep2(this);
        }

        protected override TutorialCongratulate GetCongratulate()
        {
            // The congratulation step receives the moved chart, which is null if SetMovedChart was
            // never called.
            return new TutorialCongratulate(this, false, chartToMove);
        }

        public override string GetStep1Header()
        {
            return Localizations.Tutorials.MoveChartStep1Header;
        }

        public override string GetStep2Header()
        {
            return Localizations.Tutorials.MoveChartStep2Header;
        }

        public override string GetStep1Description()
        {
            return Localizations.Tutorials.MoveChartStep1Description;
        }
        public override string GetStep2Description()
        {
            return Localizations.Tutorials.MoveChartStep2Description;
        }

        public override string GetCongratulationsDescription()
        {
            // Only CheckIfMovedToCorrectRange sets chartMovedCorrectly, so before a matching
            // selection the not-correct texts are returned.
            if (chartMovedCorrectly)
            {
                return Localizations.Tutorials.MoveChartCongratulations;
            }

            return Localizations.Tutorials.MoveChartCongratulationsNotCorrect;
        }
        public override string GetCongratulationsHeader()
        {
            if (chartMovedCorrectly)
            {
                return Localizations.Tutorials.MoveChartCongratulationsHeader;
            }

            return Localizations.Tutorials.MoveChartCongratulationsHeaderNotCorrect;
        }

        public override Position GetStep1Position(System.Windows.Window settingsWindow)
        {
            return GetRightButtonPosition(GetMoveChartPosition(settingsWindow));
        }
        
        public override Position GetStep2Position(IReturnPosition window)
        {
            if (moveRange != null)
            {
                // Converts the range's top-centre point from points to screen pixels. Example:
                // Left 100, Width 60 and Top 50 give the point (130, 50) before conversion, and
                // the callout's left edge is then 35 pixels left of the converted x.
                Position target = DpiHelpers.PointsToScreenPixels(moveRange.Left + (moveRange.Width / 2), moveRange.Top);
                return new Position() {
                    Left = target.Left - 35,
                    Top = target.Top
                };
            }

            // Without a target range, the callout follows the clicked window's position instead.
            return window.GetPosition();
        }

        public override Highlight GetStep1Highlight()
        {
            return GetButtonHighlight();
        }

        public override Highlight GetStep2Highlight()
        {
            // Step two has no highlight, which is why SetStep2HighlightPosition is empty.
            return null;
        }

        public override void SetStep1HighlightPosition(Highlight highlight, System.Windows.Window settingsWindow)
        {
            var buttonPosition = GetMoveChartPosition(settingsWindow);
            AdjustHighlightPositionForButton(highlight, buttonPosition);
        }

        public static Position GetMoveChartPosition(System.Windows.Window settingsWindow)
        {
            // Requires a ChartSettingsButtons window; any other type makes the cast null and the
            // call throws.
            return (settingsWindow as ChartSettingsButtons).GetMovePosition();
        }

        public override void SetStep2HighlightPosition(Highlight highlight, Position position)
        {

        }

        protected override bool SenderCanHideStep1Highlight<T>(object sender)
        {
            return IsMoveChartButton(sender);
        }

        public override void Skip()
        {
            gettingStarted.SkipMoveChartTutorial();
        }

        public override bool IsCorrectTutorialForClickedWindow(IReturnPosition window)
        {
            return window is MoveChart;
        }

        public void SetMovedChart(VisualizationLogic.Chart chart)
        {
            // Stored for ShouldPerform and for the congratulation step created by GetCongratulate.
            this.chartToMove = chart;
        }
    }
}
