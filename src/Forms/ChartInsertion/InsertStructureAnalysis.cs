/*
 * Shows a small popup of buttons for inserting structure-analysis charts: single or multiple bar
 * charts, a single dot chart, or a butterfly chart. The constructor builds the layout, then places
 * the window using the InsertionHelpers starting point, the ribbon height, the language and the
 * screen DPI. Each click handler logs the action and runs the deactivate handler, so the popup is
 * hidden and the ribbon's Structure toggle is released. Only then does it call
 * Controller.InsertVisualization with a fixed task, shape, orientation, flag and option.
 */
using RalteTra.Controller;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.VisualizationLogic;
using System;
using System.Windows.Forms;

namespace RalteTra.Forms.ChartInsertion
{
    public class InsertStructureAnalysis : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Panel ShapesPanel;
        private Panel ActualPanel;
        private Label SingleSeries;
        private Label MultipleSeries;
        private Button StructureSingle;
        private Label Bar;
        private Label Dot;
        private Button StructureMultiple;
        private Button StructueDotMultiple;
        private Button StructureDotSingle;
        private Panel panel1;
        private Label Butterfly;
        private Button InsertButterfllyChart;

        /// <summary>
        /// Layout is built first, so the position and width changes below are applied on top of the
        /// designer and resource values.
        /// </summary>
        public InsertStructureAnalysis()
        {
            InitializeComponent();

            Top = InsertionHelpers.GetTopStartingPoint();
            Left = InsertionHelpers.GetLeftStartingPoint();
            // The ribbon height is added to the starting Top, so the popup opens below the ribbon
            // rather than over it.
            Top = InsertionHelpers.AddRibbonHeight(Top);
            Left += 11;

            var language = InsertionHelpers.GetLanguage();

            if (language == InsertionHelpers.Language.German)
            {
                // Under German the form is widened by 10 pixels.
                Width += 10;
            }

            // 96 DPI is the 100% scaling baseline, so the helpers re-adjust the position only at
            // other DPI settings; the same 11-pixel offset is passed along.
            if (AddinModule.CurrentInstance.dpiX != 96)
            {
                Left = InsertionHelpers.AdjustLeftForDpi(Left, 11);
                Top = InsertionHelpers.AdjustTopForDpi(Top);
            }
        }

        /// <summary>
        /// Hides the form instead of closing it, so the instance stays alive for the next ribbon
        /// press. The click handlers also call it directly, so the popup is gone and the toggle
        /// released before a chart is inserted.
        /// </summary>
        private void InsertStructureAnalysis_Deactivate(object sender, EventArgs e)
        {
            Hide();
            AddinModule.CurrentInstance.Structure.Pressed = false;
        }

        private void StructureSingle_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert structure single bar chart(s).");

            InsertStructureAnalysis_Deactivate(sender, e);
            // Requests a Structure task with Row shape, vertical orientation, the flag set to true
            // and the Single option.
            Controller.Controller.InsertVisualization(ChartTask.Structure, ChartShape.Row, ChartOrientation.Vertical, true, ChartOptions.Single);
        }

        private void StructureMultiple_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert structure multiple bar chart(s).");

            InsertStructureAnalysis_Deactivate(sender, e);
            // Same request as the single bar chart, except for the Multiple option.
            Controller.Controller.InsertVisualization(ChartTask.Structure, ChartShape.Row, ChartOrientation.Vertical, true, ChartOptions.Multiple);
        }

        private void StructureDotSingle_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert structure single dot chart(s).");

            InsertStructureAnalysis_Deactivate(sender, e);
            // Same as the single bar chart, but with Dot shape.
            Controller.Controller.InsertVisualization(ChartTask.Structure, ChartShape.Dot, ChartOrientation.Vertical, true, ChartOptions.Single);
        }

        private void StructueDotMultiple_Click(object sender, EventArgs e)
        {
        }

        private void InsertButterfllyChart_Click(object sender, EventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert butterfly chart(s).");

            InsertStructureAnalysis_Deactivate(sender, e);
            // Butterfly uses its own task with Bar shape and no options.
            Controller.Controller.InsertVisualization(ChartTask.Butterfly, ChartShape.Bar, ChartOrientation.Vertical, true, ChartOptions.None);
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
        /// Each ApplyResources call loads that control's localized text and geometry from the
        /// form's resources. SuspendLayout and ResumeLayout bracket the setup so the layout is
        /// computed once at the end. This method also wires the click handlers and the Deactivate
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertStructureAnalysis));
            this.ShapesPanel = new System.Windows.Forms.Panel();
            this.SingleSeries = new System.Windows.Forms.Label();
            this.ActualPanel = new System.Windows.Forms.Panel();
            this.MultipleSeries = new System.Windows.Forms.Label();
            this.StructureSingle = new System.Windows.Forms.Button();
            this.Bar = new System.Windows.Forms.Label();
            this.Dot = new System.Windows.Forms.Label();
            this.StructureMultiple = new System.Windows.Forms.Button();
            this.StructueDotMultiple = new System.Windows.Forms.Button();
            this.StructureDotSingle = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Butterfly = new System.Windows.Forms.Label();
            this.InsertButterfllyChart = new System.Windows.Forms.Button();
            this.ShapesPanel.SuspendLayout();
            this.ActualPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // ShapesPanel
            //
            resources.ApplyResources(this.ShapesPanel, "ShapesPanel");
            this.ShapesPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ShapesPanel.Controls.Add(this.SingleSeries);
            this.ShapesPanel.Name = "ShapesPanel";
            //
            // SingleSeries
            //
            resources.ApplyResources(this.SingleSeries, "SingleSeries");
            this.SingleSeries.Name = "SingleSeries";
            //
            // ActualPanel
            //
            resources.ApplyResources(this.ActualPanel, "ActualPanel");
            this.ActualPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ActualPanel.Controls.Add(this.MultipleSeries);
            this.ActualPanel.Name = "ActualPanel";
            //
            // MultipleSeries
            //
            resources.ApplyResources(this.MultipleSeries, "MultipleSeries");
            this.MultipleSeries.Name = "MultipleSeries";
            //
            // StructureSingle
            //
            resources.ApplyResources(this.StructureSingle, "StructureSingle");
            this.StructureSingle.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.StructureSingle.FlatAppearance.BorderSize = 0;
            this.StructureSingle.Name = "StructureSingle";
            this.StructureSingle.UseVisualStyleBackColor = true;
            this.StructureSingle.Click += new System.EventHandler(this.StructureSingle_Click);
            //
            // Bar
            //
            resources.ApplyResources(this.Bar, "Bar");
            this.Bar.Name = "Bar";
            //
            // Dot
            //
            resources.ApplyResources(this.Dot, "Dot");
            this.Dot.Name = "Dot";
            //
            // StructureMultiple
            //
            resources.ApplyResources(this.StructureMultiple, "StructureMultiple");
            this.StructureMultiple.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.StructureMultiple.FlatAppearance.BorderSize = 0;
            this.StructureMultiple.Name = "StructureMultiple";
            this.StructureMultiple.UseVisualStyleBackColor = true;
            this.StructureMultiple.Click += new System.EventHandler(this.StructureMultiple_Click);
            //
            // StructueDotMultiple
            //
            resources.ApplyResources(this.StructueDotMultiple, "StructueDotMultiple");
            this.StructueDotMultiple.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.StructueDotMultiple.FlatAppearance.BorderSize = 0;
            this.StructueDotMultiple.Name = "StructueDotMultiple";
            this.StructueDotMultiple.UseVisualStyleBackColor = true;
            this.StructueDotMultiple.Click += new System.EventHandler(this.StructueDotMultiple_Click);
            //
            // StructureDotSingle
            //
            resources.ApplyResources(this.StructureDotSingle, "StructureDotSingle");
            this.StructureDotSingle.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.StructureDotSingle.FlatAppearance.BorderSize = 0;
            this.StructureDotSingle.Name = "StructureDotSingle";
            this.StructureDotSingle.UseVisualStyleBackColor = true;
            this.StructureDotSingle.Click += new System.EventHandler(this.StructureDotSingle_Click);
            //
            // panel1
            //
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel1.Controls.Add(this.Butterfly);
            this.panel1.Name = "panel1";
            //
            // Butterfly
            //
            resources.ApplyResources(this.Butterfly, "Butterfly");
            this.Butterfly.Name = "Butterfly";
            //
            // InsertButterfllyChart
            //
            resources.ApplyResources(this.InsertButterfllyChart, "InsertButterfllyChart");
            this.InsertButterfllyChart.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.InsertButterfllyChart.FlatAppearance.BorderSize = 0;
            this.InsertButterfllyChart.Name = "InsertButterfllyChart";
            this.InsertButterfllyChart.UseVisualStyleBackColor = true;
            this.InsertButterfllyChart.Click += new System.EventHandler(this.InsertButterfllyChart_Click);
            //
            // $this
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ControlBox = false;
            this.Controls.Add(this.InsertButterfllyChart);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.StructueDotMultiple);
            this.Controls.Add(this.StructureMultiple);
            this.Controls.Add(this.Dot);
            this.Controls.Add(this.Bar);
            this.Controls.Add(this.StructureDotSingle);
            this.Controls.Add(this.StructureSingle);
            this.Controls.Add(this.ActualPanel);
            this.Controls.Add(this.ShapesPanel);
            this.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertStructureAnalysis";
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.InsertStructureAnalysis_Deactivate);
            this.ShapesPanel.ResumeLayout(false);
            this.ShapesPanel.PerformLayout();
            this.ActualPanel.ResumeLayout(false);
            this.ActualPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
