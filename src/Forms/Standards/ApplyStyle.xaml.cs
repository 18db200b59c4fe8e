/*
 * A dialog applies one of the add-in's styles, with the default style chosen at the start, either
 * to the selected chart or report or to every loaded chart. The constructor sets the texts and
 * picks the starting scope from what is selected when the dialog opens. Apply_Click reads the
 * selection again when the button is clicked.
 */
using System.Linq;
using System.Windows;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.Logging;

namespace RalteTra.Forms.Standards
{
    /// <summary>
    /// Applies a chosen style to the selected chart or report, or to every chart of the active
    /// worksheet.
    /// </summary>
    public partial class ApplyStyle : Window
    {
        public ApplyStyle()
        {
            InitializeComponent();
            Title = Localizations.Forms.ApplyStyleTitle;
            ApplyToSelection.Content = Localizations.Forms.ApplyStyleToSelection;
            ApplyToAllCharts.Content = Localizations.Forms.ApplyStyleToAllCharts;
            Apply.Content = Localizations.Forms.Apply;
            Cancel.Content = Notifications.Cancel;

            StyleCombo.ItemsSource = AddinModule.CurrentInstance.Styles;
            StyleCombo.SelectedItem = AddinModule.CurrentInstance.DefaultStyle;

            // Without a selected chart or report only "all charts" can be chosen.
            var hasSelection = ChartHelpers.GetActiveChart() != null || ReportHelpers.GetActiveReportFromSelection() != null;
            ApplyToSelection.IsEnabled = hasSelection;
            // Exactly one option is checked at the start, so the else branch in Apply_Click means
            // all charts.
            ApplyToSelection.IsChecked = hasSelection;
            ApplyToAllCharts.IsChecked = !hasSelection;

            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            // When no style is picked, nothing is applied, but the window still closes.
            var style = StyleCombo.SelectedItem as RalteTra.Standards.Style;
            if (style != null)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Apply style " + style.Name);
                if (ApplyToSelection.IsChecked == true)
                {
                    // A selected chart comes first, and a report gets the style only when no chart
                    // is active.
                    var chart = ChartHelpers.GetActiveChart();
                    if (chart != null)
                    {
                        chart.Style = style;
                    }
                    else
                    {
                        ReportHelpers.GetActiveReportFromSelection()?.ApplyStyle(style);
                    }
                }
                else
                {
                    // The loop runs over a snapshot of the loaded charts, so changes to the
                    // collection while styles are set do not affect the loop.
                    foreach (var chart in AddinModule.CurrentInstance.visualizations.Values.ToList())
                    {
                        chart.Style = style;
                    }
                }
            }
            Close();
        }
    }
}
