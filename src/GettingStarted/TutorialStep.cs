/*
 * Models one step of a guided tutorial over an Excel sheet: an optional message, an on-screen
 * highlight and a worksheet range, shown together. Callers fill in the public fields and
 * delegates, call ExecuteStep to display them, then FinishStep to close the overlays, clear the
 * range border, run the completion callback and record the outcome.
 */
using System;
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using RalteTra.Forms.GettingStarted;
using RalteTra.Helpers;

namespace RalteTra.GettingStarted
{
    public class TutorialStep
    {
        public string Name { get; private set; }
        public string Description { get; private set; }
        public TutorialStepMessage StepMessage;
        public Highlight Highlight;
        public Range DataRange;
        public Action<TutorialStep> StepCustomAction;
        public Action<TutorialStep> StepCompleteAction;
        /// <summary>
        /// Positioning callbacks run just before the matching Show, so they can place overlays from
        /// the step's current state.
        /// </summary>
        public Action<TutorialStep> SetHighlightPosition;
        public Action<TutorialStep> SetMessagePosition;
        public bool StepCompleted { get; private set; }

        public TutorialStep(string stepName, string description = null)
        {
            Name = stepName;
            Description = description;
        }

        public void SetStepHighlight(double left, double top, double width, double height, int delay = 300)
        {
            Highlight = new Highlight(width, height, delay);
            Highlight.Left = left;
            Highlight.Top = top;
        }

        public void ExecuteStep()
        {
            if (StepMessage != null)
            {
                SetMessagePosition?.Invoke(this);
                StepMessage.ShowMessage();
            }
            if (Highlight != null)
            {
                SetHighlightPosition?.Invoke(this);
                Highlight.Show();
            }
            // The dashed red border marks the range; FinishStep removes it by setting the line
            // style to none.
            if (DataRange != null)
                RangeHelpers.SetRangeEdgeBorders(DataRange, XlLineStyle.xlDash, XlBorderWeight.xlMedium, Color.Red);

            StepCustomAction?.Invoke(this);
        }

        public void FinishStep(bool completed = true)
        {
            CloseHighlight();
            CloseMessage();
            if (DataRange != null)
                RangeHelpers.SetRangeEdgeBorders(DataRange, XlLineStyle.xlLineStyleNone, XlBorderWeight.xlThin, Color.FromArgb(0));
            StepCompleteAction?.Invoke(this);
            // Set after StepCompleteAction, so that callback still sees the previous value.
            StepCompleted = completed;
        }

        private void CloseMessage()
        {
            StepMessage?.Close();
            StepMessage = null;
        }

        public void CloseHighlight()
        {
            // Errors from Close are swallowed; if Close throws, Highlight stays set because the
            // assignment is skipped.
            try
            {
                Highlight?.Close();
                Highlight = null;
            }
            catch { }
        }
    }
}
