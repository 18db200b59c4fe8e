/*
 * Lets the user choose which data labels are shown, and applies the choice to the base or
 * comparison series of the active chart or to a whole report. The host sets applyToSeries to pick
 * the series and ApplyToChart to pick chart versus report. The densities on offer are fixed when
 * the control is built, from the chart that is active at that moment.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using RalteTra.GettingStarted;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;
using Chart = RalteTra.VisualizationLogic.Chart;
using ComboBox = System.Windows.Forms.ComboBox;
using UserControl = System.Windows.Controls.UserControl;

namespace RalteTra.Forms.VisualizationSettings.CommonControls
{
    public partial class LabelDensity : UserControl
    {
        #region Nested types
        public enum ApplyToSeries
        {
            Base,
            Comparison
        }
        #endregion

        #region Fields
        /// <summary>
        /// Selects the target series. It defaults to the base series and is passed unchanged to the
        /// report path.
        /// </summary>
        public ApplyToSeries applyToSeries = ApplyToSeries.Base;
        public RadioButton ApplyToChart = null;
        public TutorialController tutorialController;
        #endregion
        private static bool IsInDesignerMode
        {
            get { return (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue; }
        }

        #region Constructor
        public LabelDensity()
        {
            InitializeComponent();
            // Design-time instances stop here, so the designer never asks for an active chart.
            if (IsInDesignerMode) { return; }
            AddComboItem(Notifications.Full, VisualizationLogic.LabelDensity.Full);
            AddComboItem(Notifications.None, VisualizationLogic.LabelDensity.None);
            // Full and None are always offered. The four partial options appear only when the
            // active chart is none of the three excluded types.
            if (NotContributionOrVarianceActOrButterflyChart())
            {
                AddComboItem(Notifications.MinMax, VisualizationLogic.LabelDensity.MinMax);
                AddComboItem(Notifications.FirstLast, VisualizationLogic.LabelDensity.FirstLast);
                AddComboItem(Notifications.FirstLastMinMax, VisualizationLogic.LabelDensity.FirstLastAndMinMax);
                AddComboItem(Notifications.LastOnly, VisualizationLogic.LabelDensity.Last);
            }
        }

        private void AddComboItem(string itemText, VisualizationLogic.LabelDensity itemDensity)
        {
            LabelDensityCombo.DisplayMember = "Content";
            var item = new ComboBoxItem()
            {
                Content = itemText,
                Tag = itemDensity,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Center,
            };
            LabelDensityCombo.Items.Add(item);
            return;
        }

        private static bool NotContributionOrVarianceActOrButterflyChart()
        {
            // With no active chart, all three casts yield null, so this returns true and all six
            // items are offered.
            var chart = ChartHelpers.GetActiveChart();
            var contributionChart = chart as ContributionChart;
            var varianceAct = chart as VarianceACTChart;
            var butterflyChart = chart as ButterflyChart;
            return contributionChart == null && varianceAct == null && butterflyChart == null;
        }
        #endregion

        #region Controls event handlers

        private void LabelDensityCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var labelCombo = sender as ComboBox;
            Chart chart = ChartHelpers.GetActiveChart();
            if (chart == null || labelCombo == null) { return; }
            var selectedItem = labelCombo.SelectedItem as ComboBoxItem;
            if (selectedItem == null) { return; }
            if (chart.IsStandaloneChart || ApplyToChart.IsChecked == true)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Change chart label density", chart);
                // On the chart path, the series choice decides which chart property is set. For
                // example, Comparison together with the "last only" item writes Last to
                // LabelDensityComparisonSeries.
                if (applyToSeries == ApplyToSeries.Base)
                {
                    chart.LabelDensityBaseSeries = (VisualizationLogic.LabelDensity)selectedItem.Tag;
                }
                else
                {
                    chart.LabelDensityComparisonSeries = (VisualizationLogic.LabelDensity)selectedItem.Tag;
                }
            }
            else
            {
                var report = ReportHelpers.GetReportFromId(chart.ReportId);
                LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Change report label density", report);
                // The report path hands the series choice to the report by passing applyToSeries
                // along.
                report.SetLabelDensity((VisualizationLogic.LabelDensity) selectedItem.Tag, applyToSeries);
            }
        }

        private void LabelDensityCombo_MouseEnter(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
