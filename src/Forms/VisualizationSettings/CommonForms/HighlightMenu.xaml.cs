using System.Windows;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.VisualizationSettings.CommonForms
{
    /// <summary>
    /// The small icon shown next to the category under the mouse on a chart: a click highlights
    /// that category, or removes its highlight when it has one.
    /// </summary>
    public partial class HighlightMenu : Window
    {
        private bool addHighlight;

        /// <summary>
        /// The category the icon stands for; the chart sets it while the mouse moves over a point.
        /// </summary>
        public string SelectedCategory { get; set; }

        public HighlightMenu()
        {
            InitializeComponent();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        /// <summary>
        /// Shows "+" to add a highlight, or "-" to remove the existing one.
        /// </summary>
        public void SetHighlightIcon(bool add)
        {
            addHighlight = add;
            HighlightButton.Content = add ? "+" : "-";
            HighlightButton.ToolTip = add ? Localizations.VisualizationSettings.AddHighlight : Localizations.VisualizationSettings.RemoveHighlight;
        }

        /// <summary>
        /// Places the icon at the hovered point (screen pixels): above it on a column chart, right
        /// of it on a bar chart, where categories run down.
        /// </summary>
        public void SetPosition(double top, double left, ChartShape chartShape, ChartOrientation chartOrientation, string seriesName)
        {
            if (chartOrientation == ChartOrientation.Horizontal)
            {
                Left = left;
                Top = top - Height - 4;
            }
            else
            {
                Left = left + 4;
                Top = top;
            }
        }

        private void HighlightButton_Click(object sender, RoutedEventArgs e)
        {
            var chart = ChartHelpers.GetActiveChart();
            Hide();
            if (chart == null || SelectedCategory == null)
            {
                return;
            }

            if (addHighlight)
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Add highlight " + SelectedCategory, chart);
                chart.AddHighlight(SelectedCategory);
            }
            else
            {
                LogHelper.Write(DebugLogger.LogOutput.ChartSettingAction, "Delete highlight " + SelectedCategory, chart);
                chart.DeleteHighlight(SelectedCategory);
            }
        }
    }
}
