/*
 * Pop-up form offering six contribution chart variants (deviation, structure and bridge, each as
 * columns or bars) that turns a button click into a call to Controller.InsertVisualization with
 * ChartTask.Contribution. The constructor places the form using InsertionHelpers. Every click
 * handler logs the action and runs the Deactivate handler, which hides the form, releases the
 * ribbon Contribution toggle and clears a third-step tutorial highlight; only then does it request
 * the chart. Column buttons pair ChartShape.Column with horizontal orientation, and bar buttons
 * pair ChartShape.Bar with vertical orientation. The bridge-columns handler also advances tutorial
 * state before hiding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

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
    /// The form dismisses itself by hiding rather than closing, so the same instance keeps its
    /// controls and can be shown again.
    /// </summary>
    public class InsertContributionAnalysis : System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal, with disposing true, releases the container; base.Dispose
            // runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel ShapesPanel;
        private System.Windows.Forms.Button ContributionColumns;
        private System.Windows.Forms.Button ContributionRows;
        private System.Windows.Forms.Label Column;
        private System.Windows.Forms.Label Bar;
        private System.Windows.Forms.Label ContributionVariance;

        public InsertContributionAnalysis()
        {
            InitializeComponent();
            // Top and Left are written after InitializeComponent has applied the form's resource
            // values, so these coordinates are the last position set.
            var position = InsertionHelpers.GetContributionInsertFormPosition(true);
            this.Top = position.Top;
            this.Left = position.Left;
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label ContributionStructure;
        private System.Windows.Forms.Button ContributionStructureRows;
        private System.Windows.Forms.Button ContributionStructureColumns;
        private System.Windows.Forms.Button ContributionBridgeColumns;
        private System.Windows.Forms.Button ContributionBridgeRows;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label ContributionBridge;

        /// <summary>
        /// Runs when the form loses activation (wired in InitializeComponent) and is also called
        /// directly by every click handler. It releases the ribbon's Contribution toggle so the
        /// toggle matches the hidden form.
        /// </summary>
        private void InsertContributionAnalysis_Deactivate(object sender, EventArgs e)
        {
            Hide();
            AddinModule.CurrentInstance.Contribution.Pressed = false;
            // A null tutorialController makes the ?. chain yield null, and a current tutorial of
            // another type fails the as-cast; in both cases the highlight step is skipped.
            var currentMultiStepTutorial = AddinModule.CurrentInstance.tutorialController?.GetCurrentTutorial() as MultiStepTutorial;
            if (currentMultiStepTutorial != null && currentMultiStepTutorial.IsThirdStep)
            {
                currentMultiStepTutorial.HideHighlight<Tutorial>();
            }
        }

        /// <summary>
        /// Deviation variant as columns: ChartShape.Column with horizontal orientation and
        /// ChartOptions.ContributionDeviation.
        /// </summary>
        private void ContributionColumns_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert contribution column chart(s).");

            // Hides the form and resets ribbon and tutorial state before inserting, so the pop-up
            // is already gone when InsertVisualization runs.
            InsertContributionAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Contribution, ChartShape.Column, ChartOrientation.Horizontal, true, ChartOptions.ContributionDeviation);
        }

        /// <summary>
        /// Bar counterpart of the columns handler: ChartShape.Bar paired with vertical orientation
        /// and the same deviation option.
        /// </summary>
        private void ContributionRows_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert contribution row chart(s).");

            InsertContributionAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Contribution, ChartShape.Bar, ChartOrientation.Vertical, true, ChartOptions.ContributionDeviation);
        }

        /// <summary>
        /// Structure variants pass ChartOptions.None, so only shape and orientation separate this
        /// handler from the structure-columns one.
        /// </summary>
        private void ContributionStructureRows_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert contribution structure row chart(s).");

            InsertContributionAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Contribution, ChartShape.Bar, ChartOrientation.Vertical, true, ChartOptions.None);
        }

        private void ContributionStructureColumns_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert contribution structure column chart(s).");

            InsertContributionAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Contribution, ChartShape.Column, ChartOrientation.Horizontal, true, ChartOptions.None);
        }

        private void ContributionBridge_Columns_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert contribution bridge column chart(s).");

            // The else-if chain applies at most one update. It completes an
            // InsertMultiplesTutorial on its third step; otherwise it flags the first inserted
            // chart of a ScaleChartsTutorial on its third step; otherwise it flags the second
            // chart when that tutorial's current step is named Step7. With no controller or no
            // tutorial, every test yields false through ?. and ?? false.
            var tutorial = AddinModule.CurrentInstance.tutorialController?.GetCurrentTutorial();
            if ((tutorial as InsertMultiplesTutorial)?.IsThirdStep ?? false)
                tutorial.Complete();
            else if ((tutorial as ScaleChartsTutorial)?.IsThirdStep ?? false)
                (tutorial as ScaleChartsTutorial).FirstChartInserted = true;
            else if ((tutorial as ScaleChartsTutorial)?.CurrentStep?.Name == "Step7")
                (tutorial as ScaleChartsTutorial).SecondChartInserted = true;

            // Runs after the tutorial update, so the Deactivate handler's third-step highlight
            // check sees the state left by Complete or by the flags.
            InsertContributionAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Contribution, ChartShape.Column, ChartOrientation.Horizontal, true, ChartOptions.ContributionBridge);

        }

        /// <summary>
        /// Bridge variant as bars: ChartShape.Bar, vertical orientation and
        /// ChartOptions.ContributionBridge, with no tutorial handling.
        /// </summary>
        private void ContributionBridgeRows_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert contribution bridge bar chart(s).");

            InsertContributionAnalysis_Deactivate(sender, e);

            Controller.Controller.InsertVisualization(ChartTask.Contribution, ChartShape.Bar, ChartOrientation.Vertical, true, ChartOptions.ContributionBridge);
        }

        /// <summary>
        /// The button is added directly to the form's Controls, so its Location is relative to the
        /// form's client area.
        /// </summary>
        public Point GetContributionBridgeLocation()
        {
            return ContributionBridgeColumns.Location;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertContributionAnalysis));
            this.ShapesPanel = new System.Windows.Forms.Panel();
            this.ContributionVariance = new System.Windows.Forms.Label();
            this.ContributionColumns = new System.Windows.Forms.Button();
            this.ContributionRows = new System.Windows.Forms.Button();
            this.Column = new System.Windows.Forms.Label();
            this.Bar = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ContributionStructure = new System.Windows.Forms.Label();
            this.ContributionStructureRows = new System.Windows.Forms.Button();
            this.ContributionStructureColumns = new System.Windows.Forms.Button();
            this.ContributionBridgeColumns = new System.Windows.Forms.Button();
            this.ContributionBridgeRows = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ContributionBridge = new System.Windows.Forms.Label();
            this.ShapesPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ShapesPanel
            // 
            this.ShapesPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ShapesPanel.Controls.Add(this.ContributionVariance);
            resources.ApplyResources(this.ShapesPanel, "ShapesPanel");
            this.ShapesPanel.Name = "ShapesPanel";
            // 
            // ContributionVariance
            // 
            resources.ApplyResources(this.ContributionVariance, "ContributionVariance");
            this.ContributionVariance.Name = "ContributionVariance";
            // 
            // ContributionColumns
            // 
            resources.ApplyResources(this.ContributionColumns, "ContributionColumns");
            this.ContributionColumns.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ContributionColumns.FlatAppearance.BorderSize = 0;
            this.ContributionColumns.Name = "ContributionColumns";
            ContributionColumns.UseVisualStyleBackColor = true;
            this.ContributionColumns.Click += new System.EventHandler(this.ContributionColumns_Click);
            // 
            // ContributionRows
            // 
            this.ContributionRows.Cursor = System.Windows.Forms.Cursors.Default;
            this.ContributionRows.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ContributionRows.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ContributionRows, "ContributionRows");
            this.ContributionRows.Name = "ContributionRows";
            ContributionRows.UseVisualStyleBackColor = true;
            this.ContributionRows.Click += new System.EventHandler(this.ContributionRows_Click);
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
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel1.Controls.Add(this.ContributionStructure);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ContributionStructure
            // 
            resources.ApplyResources(this.ContributionStructure, "ContributionStructure");
            this.ContributionStructure.Name = "ContributionStructure";
            // 
            // ContributionStructureRows
            // 
            this.ContributionStructureRows.Cursor = System.Windows.Forms.Cursors.Default;
            this.ContributionStructureRows.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ContributionStructureRows.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ContributionStructureRows, "ContributionStructureRows");
            this.ContributionStructureRows.Name = "ContributionStructureRows";
            ContributionStructureRows.UseVisualStyleBackColor = true;
            this.ContributionStructureRows.Click += new System.EventHandler(this.ContributionStructureRows_Click);
            // 
            // ContributionStructureColumns
            // 
            this.ContributionStructureColumns.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ContributionStructureColumns.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ContributionStructureColumns, "ContributionStructureColumns");
            this.ContributionStructureColumns.Name = "ContributionStructureColumns";
            ContributionStructureColumns.UseVisualStyleBackColor = true;
            this.ContributionStructureColumns.Click += new System.EventHandler(this.ContributionStructureColumns_Click);
            // 
            // ContributionBridgeColumns
            // 
            resources.ApplyResources(this.ContributionBridgeColumns, "ContributionBridgeColumns");
            this.ContributionBridgeColumns.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ContributionBridgeColumns.FlatAppearance.BorderSize = 0;
            this.ContributionBridgeColumns.Name = "ContributionBridgeColumns";
            ContributionBridgeColumns.UseVisualStyleBackColor = true;
            this.ContributionBridgeColumns.Click += new System.EventHandler(this.ContributionBridge_Columns_Click);
            // 
            // ContributionBridgeRows
            // 
            this.ContributionBridgeRows.Cursor = System.Windows.Forms.Cursors.Default;
            this.ContributionBridgeRows.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ContributionBridgeRows.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ContributionBridgeRows, "ContributionBridgeRows");
            this.ContributionBridgeRows.Name = "ContributionBridgeRows";
            ContributionBridgeRows.UseVisualStyleBackColor = true;
            this.ContributionBridgeRows.Click += new System.EventHandler(this.ContributionBridgeRows_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel2.Controls.Add(this.ContributionBridge);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // ContributionBridge
            // 
            resources.ApplyResources(this.ContributionBridge, "ContributionBridge");
            this.ContributionBridge.Name = "ContributionBridge";
            // 
            // InsertContributionAnalysis
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.ContributionBridgeRows);
            this.Controls.Add(this.ContributionBridgeColumns);
            this.Controls.Add(this.ContributionStructureRows);
            this.Controls.Add(this.ContributionStructureColumns);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Bar);
            this.Controls.Add(this.Column);
            this.Controls.Add(this.ContributionRows);
            this.Controls.Add(this.ContributionColumns);
            this.Controls.Add(this.ShapesPanel);
            this.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertContributionAnalysis";
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.InsertContributionAnalysis_Deactivate);
            this.ShapesPanel.ResumeLayout(false);
            this.ShapesPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
