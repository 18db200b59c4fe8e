/*
 * Lets the user pick a scale, a decimal-place count and a unit symbol for an absolute number
 * format, then writes that format to the active chart alone or to its whole report.
 * InitializeAbsoluteFormat loads the three inputs from an existing format string. After that, a
 * committed scale choice or a click on the decimal-place arrows rebuilds the format from all three
 * inputs through FormatHelpers.GetFormat and applies it. The host sets ApplyToChart and
 * tutorialController, and the handlers read both.
 */
using System;
using System.ComponentModel.Design;
using System.Globalization;
using System.Windows;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.Localizations;
using RalteTra.Reporting;
using RalteTra.VisualizationLogic;
using RadioButton = System.Windows.Controls.RadioButton;
using UserControl = System.Windows.Controls.UserControl;

namespace RalteTra.Forms.VisualizationSettings.CommonControls
{
    public partial class AbsoluteFormat : UserControl
    {
        #region Fields
        /// <summary>
        /// Public flag that is true only while a format change is being applied. Both exits of the
        /// apply handler set it back to false.
        /// </summary>
        public bool DoNotHide = false;
        /// <summary>
        /// Radio button supplied by the host. When it is checked, a change goes to the active chart
        /// only, not to the chart's whole report.
        /// </summary>
        public RadioButton ApplyToChart = null;
        public TutorialController tutorialController;
        #endregion

        #region Constructor

        public AbsoluteFormat()
        {
            InitializeComponent();
            SetLabelFormatComboBoxes();
        }

        /// <summary>
        /// Item order matters, because InitializeAbsoluteFormat selects entries by the indexes the
        /// format helpers return. Index 1 of the scale list is the thousands entry that the
        /// tutorial check tests for.
        /// </summary>
        private void SetLabelFormatComboBoxes()
        {
            AbsoluteScale.Items.Add(string.Format("        ({0})", Localizations.CommonControls.None));
            AbsoluteScale.Items.Add(string.Format("k      ({0})", Localizations.CommonControls.Thousands));
            AbsoluteScale.Items.Add(string.Format("m    ({0})", Localizations.CommonControls.Millions));
            AbsoluteScale.Items.Add(string.Format("b     ({0})", Localizations.CommonControls.Billions));
            AbsoluteScale.Items.Add("%");

            AbsoluteSymbol.Items.Add(string.Empty);
            AbsoluteSymbol.Items.Add("%");
            AbsoluteSymbol.Items.Add("pp");
            AbsoluteSymbol.Items.Add("€");
            AbsoluteSymbol.Items.Add("$");
            AbsoluteSymbol.Items.Add("£");
            AbsoluteSymbol.Items.Add("EUR");
            AbsoluteSymbol.Items.Add("USD");
            AbsoluteSymbol.Items.Add("GBP");
            AbsoluteSymbol.Items.Add("CHF");
        }
        #endregion
        /// <summary>
        /// The decimal count is shown as invariant-culture text, which is the same form the arrow
        /// handlers parse back.
        /// </summary>
        public void InitializeAbsoluteFormat(string format)
        {
            AbsoluteScale.SelectedIndex = format.GetScaleFromFormat(true);
            AbsoluteDecimalPlaces.Text = format.GetDecimalPlacesFromFormat().ToString(CultureInfo.InvariantCulture);
            AbsoluteSymbol.SelectedIndex = format.GetSymbolFromFormat();
        }
        #region Event handlers
        /// <summary>
        /// This is the apply path for all three inputs. The arrow handlers call it with null
        /// arguments, and neither argument is read.
        /// </summary>
        private void AbsoluteScale_SelectionChangeCommitted(object sender, EventArgs e)
        {
            DoNotHide = true;
            // Excel's selection is captured here and re-selected at the end, so the user gets back
            // the selection they had before the format was applied.
            var oldSelection = AddinModule.CurrentInstance.ExcelApp.Selection;
            var chart = ChartHelpers.GetActiveChart();
            if (chart == null) { DoNotHide = false; return; }
            var format = FormatHelpers.GetFormat(AbsoluteScale, AbsoluteDecimalPlaces,AbsoluteSymbol, true);
            // A standalone chart always takes the chart-only path, whatever the radio button says.
            if (chart.IsStandaloneChart || ApplyToChart.IsChecked == true)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Set absolute chart format to: " + format, chart);
                chart.AbsoluteFormat = format;
                chart.SetFormat();

                // The tutorial completes only for the thousands scale (index 1) with the decimal
                // text "1". Any other combination leaves it running.
                if (Helpers.Helpers.IsTutorialStarted(tutorialController)
                    && AbsoluteScale.SelectedIndex == 1
                    && AbsoluteDecimalPlaces.Text == "1")
                {
                    tutorialController.CompleteTutorial<AbsoluteFormatTutorial>();
                }
            }
            else
            {
                var report = ReportHelpers.GetReportFromId(chart.ReportId);
                LogHelper.Write(DebugLogger.LogOutput.ReportSettingAction, "Set absolute format for whole report to: " + format ,report);
                report.SetFormat(format, true);
            }
            oldSelection.Select();
            DoNotHide = false;
        }

        private void IncreaseDecimalPlaces_Click(object sender, RoutedEventArgs e)
        {
            // Decimal places step by one within 0 to 4. At 4 a click does nothing, otherwise 2
            // becomes 3 and the format is reapplied at once; the decrease handler stops at 0 in
            // the same way.
            int currentDecimals = int.Parse(AbsoluteDecimalPlaces.Text);
            if (currentDecimals != 4)
            {
                AbsoluteDecimalPlaces.Text = (currentDecimals + 1).ToString(CultureInfo.InvariantCulture);
                AbsoluteScale_SelectionChangeCommitted(null, null);
            }
        }

        private void DecreaseDecimalPlaces_Click(object sender, RoutedEventArgs e)
        {
            int currentDecimals = int.Parse(AbsoluteDecimalPlaces.Text);
            if (currentDecimals != 0)
            {
                AbsoluteDecimalPlaces.Text = (currentDecimals - 1).ToString(CultureInfo.InvariantCulture);
                AbsoluteScale_SelectionChangeCommitted(null, null);
            }
        }

        private void AbsoluteScale_MouseEnter(object sender, EventArgs e)
        {
            this.IfNeededHideHighlight<AbsoluteFormatTutorial>(sender);
        }

        private void AbsoluteDecimalPlaces_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.IfNeededHideHighlight<AbsoluteFormatTutorial>(sender);
        }

        /// <summary>
        /// Hides the tutorial highlight of type T on the hovered control, but only while a tutorial
        /// is running.
        /// </summary>
        private void IfNeededHideHighlight<T>(object sender)
        {
            if (Helpers.Helpers.IsTutorialStarted(tutorialController))
            {
                tutorialController.HideHighlight<T>(sender);
            }
        }
        #endregion
    }
}
