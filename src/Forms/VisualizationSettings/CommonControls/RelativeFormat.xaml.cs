/*
 * User control that edits a relative number format from three parts: a scale combo, a decimal
 * places text box and a symbol combo. InitializeRelativeFormat fills the parts from a format
 * string. Any committed change, including a decimal button click, rebuilds the string with
 * FormatHelpers.GetFormat and applies it to the active chart, or to its whole report when the
 * chart is not standalone and the host's ApplyToChart button is not checked.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.Forms.VisualizationSettings.CommonControls
{
    public partial class RelativeFormat
    {
        /// <summary>
        /// Set by the host window to its ApplyTo chart radio button and read at change time to
        /// choose chart or report scope.
        /// </summary>
        public RadioButton ApplyToChart;

        /// <summary>
        /// True only while a change is being applied; the host window's DoNotHide reads it.
        /// </summary>
        public bool DoNotHide = false;

        public RelativeFormat()
        {
            InitializeComponent();

            SetLabelFormatComboBoxes();
        }

        void SetLabelFormatComboBoxes()
        {
            // Item order gives the indices used through SelectedIndex: scale 0 to 3 for none,
            // thousands, millions and billions, and symbol 0 to 2 for none, percent and pp.
            RelativeScale.Items.Add(string.Format("        ({0})", Localizations.CommonControls.None));
            RelativeScale.Items.Add(string.Format("k      ({0})", Localizations.CommonControls.Thousands));
            RelativeScale.Items.Add(string.Format("m    ({0})", Localizations.CommonControls.Millions));
            RelativeScale.Items.Add(string.Format("b     ({0})", Localizations.CommonControls.Billions));

            RelativeSymbol.Items.Add(string.Empty);
            RelativeSymbol.Items.Add("%");
            RelativeSymbol.Items.Add("pp");
        }

        public void InitializeRelativeFormat(string format)
        {
            RelativeScale.SelectedIndex = FormatHelpers.GetScaleFromFormat(format, false);
            RelativeDecimalPlaces.Text = FormatHelpers.GetDecimalPlacesFromFormat(format).ToString(CultureInfo.InvariantCulture);
            RelativeSymbol.SelectedIndex = FormatHelpers.GetSymbolFromFormat(format);
        }

        private void RelativeScale_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            DoNotHide = true;
            // The Excel selection is kept so it can be selected again once the format is applied.
            dynamic oldSelection = AddinModule.CurrentInstance.ExcelApp.Selection;

            var chart = ChartHelpers.GetActiveChart();
            if (chart == null)
            {
                DoNotHide = false;
                return;
            }

            string formatString = FormatHelpers.GetFormat(RelativeScale, RelativeDecimalPlaces, RelativeSymbol, false);

            if (chart.IsStandaloneChart || ApplyToChart.IsChecked == true)
            {
                RalteTra.Helpers.LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, $"Set relative chart format to: {formatString}", chart);
                chart.RelativeFormat = formatString;
                chart.SetFormat();
            }
            else
            {
                var report = ReportHelpers.GetReportFromId(chart.ReportId);
                RalteTra.Helpers.LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, $"Set relative format for whole report to: {formatString}", report);
                report.SetFormat(formatString, false);
            }

            oldSelection.Select();
            DoNotHide = false;
        }

        private void IncreaseDecimalPlaces_Click(object sender, RoutedEventArgs e)
        {
            // Decimal places stay within 0 to 4: from 2 a click gives 3 and reapplies the format
            // through the change handler, while at 4 the click does nothing.
            int currentDecimalPlaces = int.Parse(RelativeDecimalPlaces.Text);

            if (currentDecimalPlaces != 4)
            {
                RelativeDecimalPlaces.Text = (currentDecimalPlaces + 1).ToString(CultureInfo.InvariantCulture);
                RelativeScale_SelectionChangeCommitted(null, null);
            }
        }

        private void DecreaseDecimalPlaces_Click(object sender, RoutedEventArgs e)
        {
            int currentDecimalPlaces = int.Parse(RelativeDecimalPlaces.Text);

            if (currentDecimalPlaces != 0)
            {
                RelativeDecimalPlaces.Text = (currentDecimalPlaces - 1).ToString(CultureInfo.InvariantCulture);
                RelativeScale_SelectionChangeCommitted(null, null);
            }
        }
    };
}
