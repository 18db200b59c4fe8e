using System;
using System.Windows.Forms;
using RalteTra.VisualizationLogic;
using RalteTra.Controller;
using System.Windows;
using RalteTra.Reporting;

namespace RalteTra.Forms.ChartInsertion {
    /// <summary>
    /// Form for selecting the charts to insert when performing a Part-to-Whole analysis through the ribbon bar.
    /// </summary>
    public partial class InsertPartToWholeAnalsyis : Form {
        public InsertPartToWholeAnalsyis()
        {
            // Runs first, so the computed position below overrides any location applied from
            // resources.
            InitializeComponent();

            // Calculate the location of the form.
            Position formPosition = InsertionHelpers.GetPartToWholeInsertFormPosition(true);

            // Set the form's position.
            this.Top = formPosition.Top;
            this.Left = formPosition.Left;
        }

        /// <summary>
        /// Method for handling the deactivation of the form.
        /// </summary>
        private void InsertPartToWholeAnalysis_Deactivate(object sender, EventArgs e) {
            // Hide rather than Close keeps this instance alive so it can be shown again.
            this.Hide();
            // Keeps the toolbar button in step with the panel, which is now hidden.
            AddinModule.CurrentInstance.PartToWhole.Pressed = false;
        }

        /// <summary>
        /// When the user selects the PartToWholeColumn button.
        /// </summary>
        private void PartToWholeColumn_Click(object sender, EventArgs e) {
            Helpers.LogHelper.Write(Logging.DebugLogger.LogOutput.RibbonAction, "Insert part whole column chart(s).");
            // Reusing the deactivate handler hides the panel and releases the toolbar button
            // before the chart insertion runs, so the panel is out of the way during insertion.
            InsertPartToWholeAnalysis_Deactivate(sender, e);
            Controller.Controller.InsertVisualization(ChartTask.PartToWhole, ChartShape.Column, ChartOrientation.Horizontal, true, ChartOptions.None);
        }

        /// <summary>
        /// When the user selects the PartToWholeBar button.
        /// </summary>
        private void PartToWholeBar_Click(object sender, EventArgs e) {
            Helpers.LogHelper.Write(Logging.DebugLogger.LogOutput.RibbonAction, "Insert part whole bar chart(s).");
            InsertPartToWholeAnalysis_Deactivate(sender, e);
            Controller.Controller.InsertVisualization(ChartTask.PartToWhole, ChartShape.Bar, ChartOrientation.Vertical, true, ChartOptions.None);
        }
    }
}
