/*
 * Pop-up form of time-series chart buttons: column, line and dot for a single series, and column,
 * line and column-with-arrows for multiple series. Each handler turns a click into
 * Controller.InsertVisualization with ChartTask.Structure and horizontal orientation. The
 * constructor positions the form via InsertionHelpers. Each handler logs the action and runs the
 * Deactivate handler, which hides the form, releases the ribbon Time toggle and clears a
 * third-step tutorial highlight; it then requests the chart with ChartOptions.Single, Multiple or
 * MultiplesWithArrows. The single-line handler also completes a tutorial before hiding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Controller;
using RalteTra.VisualizationLogic;
using RalteTra.Forms;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.Forms.ChartInsertion
{
    /// <summary>
    /// The form dismisses itself by hiding rather than closing, so one instance can be reused
    /// across showings.
    /// </summary>
    public class InsertTimeAnalysis : System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal, with disposing true, releases the container; base.Dispose
            // runs either way.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel ShapesPanel;
        private System.Windows.Forms.Panel ActualPanel;
        private System.Windows.Forms.Button TimeSingle;
        private System.Windows.Forms.Label Column;
        private System.Windows.Forms.Label Line;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label Dot;
        private System.Windows.Forms.Button TimeLineSingle;
        private System.Windows.Forms.Button TimeAreaSingle;
        private System.Windows.Forms.Button TimeDotSingle;
        private System.Windows.Forms.Button TimeLineMultiple;
        private System.Windows.Forms.Button TimeDotMultiple;
        private System.Windows.Forms.Button TimeMultiple;
        private System.Windows.Forms.Label SingleSeries;
        private System.Windows.Forms.Label MultipleSeries;
        private System.Windows.Forms.Button TimeMultipleWithArrows;

        public InsertTimeAnalysis()
        {
            InitializeComponent();
            // Applied after InitializeComponent has applied the resource values, so these
            // coordinates are the final position written.
            var position = InsertionHelpers.GetTimeInsertFormPosition(true);
            this.Top = position.Top;
            this.Left = position.Left;
        }

        /// <summary>
        /// Wired to the form's Deactivate event and also called directly by each click handler. It
        /// resets the ribbon's Time toggle to unpressed so the toggle matches the hidden form.
        /// </summary>
        private void InsertTimeAnalysis_Deactivate(object sender, EventArgs e)
        {
            Hide();
            AddinModule.CurrentInstance.Time.Pressed = false;
            // A missing tutorialController or a tutorial that is not a MultiStepTutorial leaves
            // this null, so no highlight is hidden.
            var currentMultiStepTutorial = AddinModule.CurrentInstance.tutorialController?.GetCurrentTutorial() as MultiStepTutorial;
            if (currentMultiStepTutorial != null && currentMultiStepTutorial.IsThirdStep)
            {
                currentMultiStepTutorial.HideHighlight<Tutorial>();
            }
        }

        /// <summary>
        /// Single-series column chart: ChartShape.Column with ChartOptions.Single.
        /// </summary>
        private void TimeSingle_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert time single column chart(s).");

            InsertTimeAnalysis_Deactivate(sender, e);

            // Time charts are requested under ChartTask.Structure; the shape and the options value
            // are what distinguish the variants.
            Controller.Controller.InsertVisualization(ChartTask.Structure, ChartShape.Column, ChartOrientation.Horizontal, true, ChartOptions.Single);
        }

        /// <summary>
        /// Same column shape as the single-series handler, but with ChartOptions.Multiple.
        /// </summary>
        private void TimeMultiple_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert time multiple column chart(s).");

            InsertTimeAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Structure, ChartShape.Column, ChartOrientation.Horizontal, true, ChartOptions.Multiple);
        }

        /// <summary>
        /// Differs from the multiple-column handler only in passing
        /// ChartOptions.MultiplesWithArrows.
        /// </summary>
        private void TimeMultipleWithArrows_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert time multiple column chart(s).");

            InsertTimeAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Structure, ChartShape.Column, ChartOrientation.Horizontal, true, ChartOptions.MultiplesWithArrows);
        }

        /// <summary>
        /// Dot shape with a single series; orientation stays horizontal like every handler in this
        /// form.
        /// </summary>
        private void TimeDotSingle_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert time single dot chart(s).");

            InsertTimeAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Structure, ChartShape.Dot, ChartOrientation.Horizontal, true, ChartOptions.Single);
        }

        private void TimeLineSingle_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert time single line chart(s).");

            // Completes the tutorial only when it is an InsertSecondChartTutorial on its third
            // step; null or another type yields false through ?. and ?? false.
            var secondChartTutorial = AddinModule.CurrentInstance.tutorialController?.GetCurrentTutorial() as InsertSecondChartTutorial;
            if (secondChartTutorial?.IsThirdStep ?? false)
                secondChartTutorial.Complete();

            // Runs after Complete, so the Deactivate handler's highlight check sees the tutorial's
            // updated state.
            InsertTimeAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Structure, ChartShape.Line, ChartOrientation.Horizontal, true, ChartOptions.Single);
        }

        /// <summary>
        /// Line shape with ChartOptions.Multiple.
        /// </summary>
        private void TimeLineMultiple_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert time multiple line chart(s).");

            InsertTimeAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Structure, ChartShape.Line, ChartOrientation.Horizontal, true, ChartOptions.Multiple);
        }

        /// <summary>
        /// The button sits directly in the form's Controls, so its Location is relative to the
        /// form's client area.
        /// </summary>
        public Point GetTimeLineSingleLocation()
        {
            return TimeLineSingle.Location;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertTimeAnalysis));
            this.ShapesPanel = new System.Windows.Forms.Panel();
            this.SingleSeries = new System.Windows.Forms.Label();
            this.ActualPanel = new System.Windows.Forms.Panel();
            this.MultipleSeries = new System.Windows.Forms.Label();
            this.TimeSingle = new System.Windows.Forms.Button();
            this.Column = new System.Windows.Forms.Label();
            this.Line = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.Dot = new System.Windows.Forms.Label();
            this.TimeLineSingle = new System.Windows.Forms.Button();
            this.TimeAreaSingle = new System.Windows.Forms.Button();
            this.TimeDotSingle = new System.Windows.Forms.Button();
            this.TimeLineMultiple = new System.Windows.Forms.Button();
            this.TimeDotMultiple = new System.Windows.Forms.Button();
            this.TimeMultiple = new System.Windows.Forms.Button();
            this.TimeMultipleWithArrows = new System.Windows.Forms.Button();
            this.ShapesPanel.SuspendLayout();
            this.ActualPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ShapesPanel
            // 
            this.ShapesPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ShapesPanel.Controls.Add(this.SingleSeries);
            resources.ApplyResources(this.ShapesPanel, "ShapesPanel");
            this.ShapesPanel.Name = "ShapesPanel";
            // 
            // SingleSeries
            // 
            resources.ApplyResources(this.SingleSeries, "SingleSeries");
            this.SingleSeries.Name = "SingleSeries";
            // 
            // ActualPanel
            // 
            this.ActualPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ActualPanel.Controls.Add(this.MultipleSeries);
            resources.ApplyResources(this.ActualPanel, "ActualPanel");
            this.ActualPanel.Name = "ActualPanel";
            // 
            // MultipleSeries
            // 
            resources.ApplyResources(this.MultipleSeries, "MultipleSeries");
            this.MultipleSeries.Name = "MultipleSeries";
            // 
            // TimeSingle
            // 
            this.TimeSingle.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.TimeSingle.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.TimeSingle, "TimeSingle");
            this.TimeSingle.Name = "TimeSingle";
            this.TimeSingle.UseVisualStyleBackColor = true;
            this.TimeSingle.Click += new System.EventHandler(this.TimeSingle_Click);
            // 
            // Column
            // 
            resources.ApplyResources(this.Column, "Column");
            this.Column.Name = "Column";
            // 
            // Line
            // 
            resources.ApplyResources(this.Line, "Line");
            this.Line.Name = "Line";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // Dot
            // 
            resources.ApplyResources(this.Dot, "Dot");
            this.Dot.Name = "Dot";
            // 
            // TimeLineSingle
            // 
            this.TimeLineSingle.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.TimeLineSingle.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.TimeLineSingle, "TimeLineSingle");
            this.TimeLineSingle.Name = "TimeLineSingle";
            this.TimeLineSingle.UseVisualStyleBackColor = true;
            this.TimeLineSingle.Click += new System.EventHandler(this.TimeLineSingle_Click);
            // 
            // TimeAreaSingle
            // 
            resources.ApplyResources(this.TimeAreaSingle, "TimeAreaSingle");
            this.TimeAreaSingle.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.TimeAreaSingle.FlatAppearance.BorderSize = 0;
            this.TimeAreaSingle.Name = "TimeAreaSingle";
            this.TimeAreaSingle.UseVisualStyleBackColor = true;
            // 
            // TimeDotSingle
            // 
            this.TimeDotSingle.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.TimeDotSingle.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.TimeDotSingle, "TimeDotSingle");
            this.TimeDotSingle.Name = "TimeDotSingle";
            this.TimeDotSingle.UseVisualStyleBackColor = true;
            this.TimeDotSingle.Click += new System.EventHandler(this.TimeDotSingle_Click);
            // 
            // TimeLineMultiple
            // 
            this.TimeLineMultiple.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.TimeLineMultiple.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.TimeLineMultiple, "TimeLineMultiple");
            this.TimeLineMultiple.Name = "TimeLineMultiple";
            this.TimeLineMultiple.UseVisualStyleBackColor = true;
            this.TimeLineMultiple.Click += new System.EventHandler(this.TimeLineMultiple_Click);
            // 
            // TimeDotMultiple
            // 
            resources.ApplyResources(this.TimeDotMultiple, "TimeDotMultiple");
            this.TimeDotMultiple.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.TimeDotMultiple.FlatAppearance.BorderSize = 0;
            this.TimeDotMultiple.Name = "TimeDotMultiple";
            this.TimeDotMultiple.UseVisualStyleBackColor = true;
            // 
            // TimeMultiple
            // 
            this.TimeMultiple.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.TimeMultiple.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.TimeMultiple, "TimeMultiple");
            this.TimeMultiple.Name = "TimeMultiple";
            this.TimeMultiple.UseVisualStyleBackColor = true;
            this.TimeMultiple.Click += new System.EventHandler(this.TimeMultiple_Click);
            // 
            // TimeMultipleWithArrows
            // 
            this.TimeMultipleWithArrows.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.TimeMultipleWithArrows.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.TimeMultipleWithArrows, "TimeMultipleWithArrows");
            this.TimeMultipleWithArrows.Name = "TimeMultipleWithArrows";
            this.TimeMultipleWithArrows.UseVisualStyleBackColor = true;
            this.TimeMultipleWithArrows.Click += new System.EventHandler(this.TimeMultipleWithArrows_Click);
            // 
            // InsertTimeAnalysis
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ControlBox = false;
            this.Controls.Add(this.TimeMultipleWithArrows);
            this.Controls.Add(this.TimeMultiple);
            this.Controls.Add(this.TimeDotMultiple);
            this.Controls.Add(this.TimeLineMultiple);
            this.Controls.Add(this.TimeDotSingle);
            this.Controls.Add(this.TimeAreaSingle);
            this.Controls.Add(this.TimeLineSingle);
            this.Controls.Add(this.Dot);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Line);
            this.Controls.Add(this.Column);
            this.Controls.Add(this.TimeSingle);
            this.Controls.Add(this.ActualPanel);
            this.Controls.Add(this.ShapesPanel);
            this.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertTimeAnalysis";
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.InsertTimeAnalysis_Deactivate);
            this.ShapesPanel.ResumeLayout(false);
            this.ShapesPanel.PerformLayout();
            this.ActualPanel.ResumeLayout(false);
            this.ActualPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
