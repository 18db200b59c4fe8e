/*
 * Offers a two-item choice of whether an increase in a KPI is good or bad. When the user commits a
 * choice, it is applied to the active chart alone or to the chart's whole report. Each item
 * carries its KpiMeaning value in Tag, so the handler reads the value from the item rather than
 * from its text or position. Items are added only at run time, and in the designer the list stays
 * empty.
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
    public partial class KpiMeaning : UserControl
    {
        #region Nested types
        public enum ApplyToSeries
        {
            Base,
            Comparison
        }
        #endregion

        #region Fields
        public ApplyToSeries applyToSeries = ApplyToSeries.Base;
        public RadioButton ApplyToChart = null;
        public TutorialController tutorialController;
        #endregion
        private static bool IsInDesignerMode
        {
            // Reads the default of the WPF design-mode property from DependencyObject metadata.
            // This needs no control instance, so it can be checked inside the constructor.
            get { return (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue; }
        }

        #region Constructor
        public KpiMeaning()
        {
            InitializeComponent();
            if (IsInDesignerMode) { return; }
            AddComboItem(Localizations.CommonControls.IncreaseIsGood, VisualizationLogic.KpiMeaning.PositiveIsGood);
            AddComboItem(Localizations.CommonControls.IncreaseIsBad, VisualizationLogic.KpiMeaning.NegativeIsGood);
        }

        private void AddComboItem(string itemText, VisualizationLogic.KpiMeaning kpiMeaning)
        {
            // The combo shows each item's Content, which is the localized label, while Tag keeps
            // the enum value.
            KpiMeaningCombo.DisplayMember = "Content";
            var item = new ComboBoxItem()
            {
                Content = itemText,
                Tag = kpiMeaning,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Center,
            };
            KpiMeaningCombo.Items.Add(item);
            return;
        }
        #endregion

        #region Controls event handlers

        private void KpiMeaningCombo_OnSelectionChangeCommitted(object sender, EventArgs e)
        {
            var kpiMeaningCombo = sender as ComboBox;
            Chart chart = ChartHelpers.GetActiveChart();
            // Nothing is applied when there is no active chart, when the sender is not a ComboBox,
            // or when the selected item is not a ComboBoxItem.
            if (chart == null || kpiMeaningCombo == null) { return; }
            var selectedItem = kpiMeaningCombo.SelectedItem as ComboBoxItem;
            if (selectedItem == null) { return; }
            var kpiMeaningToSet = (VisualizationLogic.KpiMeaning)selectedItem.Tag;
            // The change goes to the chart only when the chart is standalone or the host's
            // ApplyToChart radio is checked. Otherwise the report found through chart.ReportId
            // receives the value.
            if (chart.IsStandaloneChart || ApplyToChart.IsChecked == true)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set chart kpi meaning to " + kpiMeaningToSet, chart);
                chart.SetKpiMeaning(kpiMeaningToSet);
                return;
            }
            var report = ReportHelpers.GetReportFromId(chart.ReportId);
            LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set report kpi meaning to: " + kpiMeaningToSet, report);
            report.SetKpiMeaning(kpiMeaningToSet);
        }
        #endregion
    }
}
