/*
 * Shows a popup of buttons for inserting variance charts: plus-minus columns, bars, dots and
 * areas, integrated actual-variance columns and bars, and variance areas. Each click handler logs
 * the action, hides the popup through the deactivate handler, and calls
 * Controller.InsertVisualization with a fixed combination of task, shape, orientation, flag and
 * option. Several handlers also check the current onboarding tutorial. If it has a specific type
 * and is on its third step, they complete it or move it to the next step. The static helpers
 * create a fresh instance to read a button's size or location without showing the form.
 */
using RalteTra.Controller;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;
using System;
using System.Drawing;

namespace RalteTra.Forms.ChartInsertion
{
    public class InsertVarianceAnalysis : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel ShapesPanel;
        private System.Windows.Forms.Panel ActualPanel;
        private System.Windows.Forms.Button PlusMinusColumns;
        private System.Windows.Forms.Button PlusMinusRows;
        private System.Windows.Forms.Button PlusMinusArea;
        private System.Windows.Forms.Button PlusMinusDots;
        private System.Windows.Forms.Button VarianceDots;
        private System.Windows.Forms.Button VarianceLines;
        private System.Windows.Forms.Button VarianceACTRows;
        private System.Windows.Forms.Button VarianceACTColumns;
        private System.Windows.Forms.Label Column;
        private System.Windows.Forms.Label Bar;
        private System.Windows.Forms.Label Line;
        private System.Windows.Forms.Label Area;
        private System.Windows.Forms.Label DotHorizontal;
        private System.Windows.Forms.Button VarianceArea;
        private System.Windows.Forms.Label VariancePlusMinus;
        private System.Windows.Forms.Label ActualVarianceIntegrated;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button PlusMinusDotsVertical;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label DotVertical;

        /// <summary>
        /// The position comes entirely from GetVarianceInsertFormPosition; it is set after
        /// InitializeComponent, so it overrides the designer values.
        /// </summary>
        public InsertVarianceAnalysis()
        {
            InitializeComponent();

            var startingPosition = InsertionHelpers.GetVarianceInsertFormPosition(true);

            Top = startingPosition.Top;
            Left = startingPosition.Left;
        }

        /// <summary>
        /// Hides the form rather than closing it and releases the ribbon Variance toggle. Click
        /// handlers call it directly before inserting. When the active tutorial is a
        /// MultiStepTutorial on its third step, its highlight is also hidden.
        /// </summary>
        private void InsertVarianceAnalysis_Deactivate(object sender, EventArgs e)
        {
            Hide();
            AddinModule.CurrentInstance.Variance.Pressed = false;
            // The result is null both when there is no tutorial controller (through ?.) and when
            // the current tutorial has another type (through as), and the null check covers both
            // cases.
            var tutorial = AddinModule.CurrentInstance.tutorialController?.GetCurrentTutorial() as RalteTra.GettingStarted.MultiStepTutorial;
            if (tutorial != null && tutorial.IsThirdStep)
            {
                tutorial.HideHighlight<RalteTra.GettingStarted.Tutorial>();
            }
        }

        private void PlusMinusDots_Click(object sender, EventArgs e)
        {
            LogHelper.Write(RalteTra.Logging.DebugLogger.LogOutput.RibbonAction, "Insert plus minus dot horizontal chart(s).");

            InsertVarianceAnalysis_Deactivate(sender, e);
            // Horizontal plus-minus dots; unlike most buttons here, this passes false for the
            // flag.
            Controller.Controller.InsertVisualization(ChartTask.PlusMinusDot, ChartShape.Dot, ChartOrientation.Horizontal, false, ChartOptions.None);
        }

        private void PlusMinusDotsVertical_Click(object sender, EventArgs e)
        {
            LogHelper.Write(RalteTra.Logging.DebugLogger.LogOutput.RibbonAction, "Insert plus minus dot vertical chart(s).");

            InsertVarianceAnalysis_Deactivate(sender, e);
            // Identical to the horizontal dots request except for the vertical orientation.
            Controller.Controller.InsertVisualization(ChartTask.PlusMinusDot, ChartShape.Dot, ChartOrientation.Vertical, false, ChartOptions.None);

            // This tutorial step is advanced after the chart has been inserted.
            var tutorial = AddinModule.CurrentInstance.tutorialController?.GetCurrentTutorial() as RalteTra.GettingStarted.Tutorials.InsertEmbeddedChartTutorial;
            if (tutorial != null && tutorial.IsThirdStep)
            {
                tutorial.NextStep();
            }
        }

        private void VarianceACTColumns_Click(object sender, EventArgs e)
        {
            LogHelper.Write(RalteTra.Logging.DebugLogger.LogOutput.RibbonAction, "Insert integrated variance column chart(s).");

            // Here the tutorial is completed before the popup is hidden and the chart inserted,
            // the reverse of the order in the vertical dots handler.
            var tutorial = AddinModule.CurrentInstance.tutorialController?.GetCurrentTutorial() as RalteTra.GettingStarted.Tutorials.InsertFirstChartTutorial;
            if (tutorial != null && tutorial.IsThirdStep)
            {
                tutorial.Complete();
            }

            InsertVarianceAnalysis_Deactivate(sender, e);
            // Integrated variance uses Column shape with horizontal orientation; the bar version
            // below uses Row shape with vertical orientation.
            Controller.Controller.InsertVisualization(ChartTask.VarianceACT, ChartShape.Column, ChartOrientation.Horizontal, true, ChartOptions.None);
        }

        private void VarianceACTRows_Click(object sender, EventArgs e)
        {
            LogHelper.Write(RalteTra.Logging.DebugLogger.LogOutput.RibbonAction, "Insert integrated variance bar chart(s).");

            // Same pattern as the column handler, but for the tutorial type
            // InsertMoveChartTutorial.
            var tutorial = AddinModule.CurrentInstance.tutorialController?.GetCurrentTutorial() as RalteTra.GettingStarted.Tutorials.InsertMoveChartTutorial;
            if (tutorial != null && tutorial.IsThirdStep)
            {
                tutorial.Complete();
            }

            InsertVarianceAnalysis_Deactivate(sender, e);
            Controller.Controller.InsertVisualization(ChartTask.VarianceACT, ChartShape.Row, ChartOrientation.Vertical, true, ChartOptions.None);
        }

        private void PlusMinusColumns_Click(object sender, EventArgs e)
        {
            LogHelper.Write(RalteTra.Logging.DebugLogger.LogOutput.RibbonAction, "Insert plus minus column chart(s).");

            InsertVarianceAnalysis_Deactivate(sender, e);
            Controller.Controller.InsertVisualization(ChartTask.PlusMinus, ChartShape.Column, ChartOrientation.Horizontal, true, ChartOptions.None);
        }

        private void PlusMinusRows_Click(object sender, EventArgs e)
        {
            LogHelper.Write(RalteTra.Logging.DebugLogger.LogOutput.RibbonAction, "Insert plus minus bar chart(s).");

            InsertVarianceAnalysis_Deactivate(sender, e);
            // Plus-minus bars use Bar shape, while the integrated bar button uses Row shape.
            Controller.Controller.InsertVisualization(ChartTask.PlusMinus, ChartShape.Bar, ChartOrientation.Vertical, true, ChartOptions.None);
        }

        private void PlusMinusArea_Click(object sender, EventArgs e)
        {
            LogHelper.Write(RalteTra.Logging.DebugLogger.LogOutput.RibbonAction, "Insert plus minus area chart(s).");

            InsertVarianceAnalysis_Deactivate(sender, e);
            // This button and the two below share the VarianceArea task and Area shape and differ
            // only in the option: PlusMinus here, ShowBlanks and DontShowBlanks below.
            Controller.Controller.InsertVisualization(ChartTask.VarianceArea, ChartShape.Area, ChartOrientation.Horizontal, true, ChartOptions.PlusMinus);
        }

        private void VarianceArea_Click(object sender, EventArgs e)
        {
            LogHelper.Write(RalteTra.Logging.DebugLogger.LogOutput.RibbonAction, "Insert variance area chart(s).");

            InsertVarianceAnalysis_Deactivate(sender, e);
            Controller.Controller.InsertVisualization(ChartTask.VarianceArea, ChartShape.Area, ChartOrientation.Horizontal, true, ChartOptions.ShowBlanks);
        }

        private void VarianceLines_Click(object sender, EventArgs e)
        {
            LogHelper.Write(RalteTra.Logging.DebugLogger.LogOutput.RibbonAction, "Insert variance area lines chart(s).");

            InsertVarianceAnalysis_Deactivate(sender, e);
            // The DontShowBlanks option is what separates this request from the VarianceArea
            // button.
            Controller.Controller.InsertVisualization(ChartTask.VarianceArea, ChartShape.Area, ChartOrientation.Horizontal, true, ChartOptions.DontShowBlanks);
        }

        private void VarianceDots_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each call builds a new, unshown form, which runs the full constructor including
        /// positioning. It returns the button size that the resources give. Location values from
        /// the helpers below are relative to the form, because each button is added directly to the
        /// form's Controls.
        /// </summary>
        public static Size GetACTColumnsButtonSize()
        {
            var form = new InsertVarianceAnalysis();
            return form.VarianceACTColumns.Size;
        }

        public static Point GetACTColumnsButtonLocation()
        {
            var form = new InsertVarianceAnalysis();
            return form.VarianceACTColumns.Location;
        }

        /// <summary>
        /// Reads the integrated bar button's position on a fresh instance, the same way as the
        /// column helper.
        /// </summary>
        public static Point GetACTRowButtonLocation()
        {
            var form = new InsertVarianceAnalysis();
            return form.VarianceACTRows.Location;
        }

        /// <summary>
        /// Reads the vertical plus-minus dots button's position on a fresh instance.
        /// </summary>
        public static Point GetPlusMinutDotsvertivalButtonLocation()
        {
            var form = new InsertVarianceAnalysis();
            return form.PlusMinusDotsVertical.Location;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Each ApplyResources call loads that control's localized text and geometry. The layout is
        /// suspended during setup and resumed at the end so it is computed once. The click handlers
        /// and the Deactivate handler are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertVarianceAnalysis));
            this.ShapesPanel = new System.Windows.Forms.Panel();
            this.VariancePlusMinus = new System.Windows.Forms.Label();
            this.ActualPanel = new System.Windows.Forms.Panel();
            this.ActualVarianceIntegrated = new System.Windows.Forms.Label();
            this.PlusMinusColumns = new System.Windows.Forms.Button();
            this.PlusMinusRows = new System.Windows.Forms.Button();
            this.PlusMinusArea = new System.Windows.Forms.Button();
            this.PlusMinusDots = new System.Windows.Forms.Button();
            this.VarianceDots = new System.Windows.Forms.Button();
            this.VarianceLines = new System.Windows.Forms.Button();
            this.VarianceACTRows = new System.Windows.Forms.Button();
            this.VarianceACTColumns = new System.Windows.Forms.Button();
            this.Column = new System.Windows.Forms.Label();
            this.Bar = new System.Windows.Forms.Label();
            this.Line = new System.Windows.Forms.Label();
            this.Area = new System.Windows.Forms.Label();
            this.DotHorizontal = new System.Windows.Forms.Label();
            this.VarianceArea = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.PlusMinusDotsVertical = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.DotVertical = new System.Windows.Forms.Label();
            this.ShapesPanel.SuspendLayout();
            this.ActualPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // ShapesPanel
            //
            resources.ApplyResources(this.ShapesPanel, "ShapesPanel");
            this.ShapesPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ShapesPanel.Controls.Add(this.VariancePlusMinus);
            this.ShapesPanel.Name = "ShapesPanel";
            //
            // VariancePlusMinus
            //
            resources.ApplyResources(this.VariancePlusMinus, "VariancePlusMinus");
            this.VariancePlusMinus.Name = "VariancePlusMinus";
            //
            // ActualPanel
            //
            resources.ApplyResources(this.ActualPanel, "ActualPanel");
            this.ActualPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ActualPanel.Controls.Add(this.ActualVarianceIntegrated);
            this.ActualPanel.Name = "ActualPanel";
            //
            // ActualVarianceIntegrated
            //
            resources.ApplyResources(this.ActualVarianceIntegrated, "ActualVarianceIntegrated");
            this.ActualVarianceIntegrated.Name = "ActualVarianceIntegrated";
            //
            // PlusMinusColumns
            //
            resources.ApplyResources(this.PlusMinusColumns, "PlusMinusColumns");
            this.PlusMinusColumns.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.PlusMinusColumns.FlatAppearance.BorderSize = 0;
            this.PlusMinusColumns.Name = "PlusMinusColumns";
            this.PlusMinusColumns.UseVisualStyleBackColor = true;
            this.PlusMinusColumns.Click += new System.EventHandler(this.PlusMinusColumns_Click);
            //
            // PlusMinusRows
            //
            resources.ApplyResources(this.PlusMinusRows, "PlusMinusRows");
            this.PlusMinusRows.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.PlusMinusRows.FlatAppearance.BorderSize = 0;
            this.PlusMinusRows.Name = "PlusMinusRows";
            this.PlusMinusRows.UseVisualStyleBackColor = true;
            this.PlusMinusRows.Click += new System.EventHandler(this.PlusMinusRows_Click);
            //
            // PlusMinusArea
            //
            resources.ApplyResources(this.PlusMinusArea, "PlusMinusArea");
            this.PlusMinusArea.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.PlusMinusArea.FlatAppearance.BorderSize = 0;
            this.PlusMinusArea.Name = "PlusMinusArea";
            this.PlusMinusArea.UseVisualStyleBackColor = true;
            this.PlusMinusArea.Click += new System.EventHandler(this.PlusMinusArea_Click);
            //
            // PlusMinusDots
            //
            resources.ApplyResources(this.PlusMinusDots, "PlusMinusDots");
            this.PlusMinusDots.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.PlusMinusDots.FlatAppearance.BorderSize = 0;
            this.PlusMinusDots.Name = "PlusMinusDots";
            this.PlusMinusDots.UseVisualStyleBackColor = true;
            this.PlusMinusDots.Click += new System.EventHandler(this.PlusMinusDots_Click);
            //
            // VarianceDots
            //
            resources.ApplyResources(this.VarianceDots, "VarianceDots");
            this.VarianceDots.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.VarianceDots.FlatAppearance.BorderSize = 0;
            this.VarianceDots.Name = "VarianceDots";
            this.VarianceDots.UseVisualStyleBackColor = true;
            this.VarianceDots.Click += new System.EventHandler(this.VarianceDots_Click);
            //
            // VarianceLines
            //
            resources.ApplyResources(this.VarianceLines, "VarianceLines");
            this.VarianceLines.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.VarianceLines.FlatAppearance.BorderSize = 0;
            this.VarianceLines.Name = "VarianceLines";
            this.VarianceLines.UseVisualStyleBackColor = true;
            this.VarianceLines.Click += new System.EventHandler(this.VarianceLines_Click);
            //
            // VarianceACTRows
            //
            resources.ApplyResources(this.VarianceACTRows, "VarianceACTRows");
            this.VarianceACTRows.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.VarianceACTRows.FlatAppearance.BorderSize = 0;
            this.VarianceACTRows.Name = "VarianceACTRows";
            this.VarianceACTRows.UseVisualStyleBackColor = true;
            this.VarianceACTRows.Click += new System.EventHandler(this.VarianceACTRows_Click);
            //
            // VarianceACTColumns
            //
            resources.ApplyResources(this.VarianceACTColumns, "VarianceACTColumns");
            this.VarianceACTColumns.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.VarianceACTColumns.FlatAppearance.BorderSize = 0;
            this.VarianceACTColumns.Name = "VarianceACTColumns";
            this.VarianceACTColumns.UseVisualStyleBackColor = true;
            this.VarianceACTColumns.Click += new System.EventHandler(this.VarianceACTColumns_Click);
            //
            // Column
            //
            resources.ApplyResources(this.Column, "Column");
            this.Column.Name = "Column";
            //
            // Bar
            //
            resources.ApplyResources(this.Bar, "Bar");
            this.Bar.Name = "Bar";
            //
            // Line
            //
            resources.ApplyResources(this.Line, "Line");
            this.Line.Name = "Line";
            //
            // Area
            //
            resources.ApplyResources(this.Area, "Area");
            this.Area.Name = "Area";
            //
            // DotHorizontal
            //
            resources.ApplyResources(this.DotHorizontal, "DotHorizontal");
            this.DotHorizontal.Name = "DotHorizontal";
            //
            // VarianceArea
            //
            resources.ApplyResources(this.VarianceArea, "VarianceArea");
            this.VarianceArea.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.VarianceArea.FlatAppearance.BorderSize = 0;
            this.VarianceArea.Name = "VarianceArea";
            this.VarianceArea.UseVisualStyleBackColor = true;
            this.VarianceArea.Click += new System.EventHandler(this.VarianceArea_Click);
            //
            // button1
            //
            resources.ApplyResources(this.button1, "button1");
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            //
            // PlusMinusDotsVertical
            //
            resources.ApplyResources(this.PlusMinusDotsVertical, "PlusMinusDotsVertical");
            this.PlusMinusDotsVertical.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.PlusMinusDotsVertical.FlatAppearance.BorderSize = 0;
            this.PlusMinusDotsVertical.Name = "PlusMinusDotsVertical";
            this.PlusMinusDotsVertical.UseVisualStyleBackColor = true;
            this.PlusMinusDotsVertical.Click += new System.EventHandler(this.PlusMinusDotsVertical_Click);
            //
            // panel1
            //
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel1.Name = "panel1";
            //
            // panel3
            //
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel3.Name = "panel3";
            //
            // DotVertical
            //
            resources.ApplyResources(this.DotVertical, "DotVertical");
            this.DotVertical.Name = "DotVertical";
            //
            // $this
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ControlBox = false;
            this.Controls.Add(this.DotVertical);
            this.Controls.Add(this.PlusMinusDots);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.PlusMinusColumns);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PlusMinusArea);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.PlusMinusDotsVertical);
            this.Controls.Add(this.VarianceArea);
            this.Controls.Add(this.DotHorizontal);
            this.Controls.Add(this.Area);
            this.Controls.Add(this.Line);
            this.Controls.Add(this.Bar);
            this.Controls.Add(this.Column);
            this.Controls.Add(this.VarianceDots);
            this.Controls.Add(this.VarianceLines);
            this.Controls.Add(this.VarianceACTRows);
            this.Controls.Add(this.VarianceACTColumns);
            this.Controls.Add(this.PlusMinusRows);
            this.Controls.Add(this.ActualPanel);
            this.Controls.Add(this.ShapesPanel);
            this.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertVarianceAnalysis";
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.InsertVarianceAnalysis_Deactivate);
            this.ShapesPanel.ResumeLayout(false);
            this.ShapesPanel.PerformLayout();
            this.ActualPanel.ResumeLayout(false);
            this.ActualPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
