/*
 * Settings window for the active butterfly chart. The constructor places the window beside the
 * chart settings buttons, looks up the active chart and, when it is a butterfly chart, fills the
 * absolute format, apply-to and label density controls from it. The format and label density
 * controls receive the ApplyTo control's chart radio button, so at change time they can read
 * whether a change goes to this chart or to its whole report. RefreshPosition and GetPosition let
 * the host move the window and read where it is.
 */
using System.Windows;
using System.Windows.Controls;
using RalteTra.ExcelHandlers;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.Forms.VisualizationSettings.CommonControls;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.VisualizationSettings.ChartSpecificForms
{
    public partial class ButterflySettings : IRefreshable, IReturnPosition
    {
        private const int defaultHeight = 195;
        private readonly ButterflyChart butterflyChart;
        private readonly ChartSettingsButtons chartSettingsButtons;
        public bool DoNotHide => AbsoluteFormat.DoNotHide;

        public ButterflySettings(ChartSettingsButtons chartSettingsButtons)
        {
            this.chartSettingsButtons = chartSettingsButtons;
            InitializeComponent();
            // Height is set before the position, so the first bottom-edge check already uses it.
            Height = defaultHeight;
            RefreshPosition();

            // A missing active chart, or one of another type, leaves null here, and the window
            // closes before any control is filled.
            butterflyChart = ChartHelpers.GetActiveChart() as ButterflyChart;

            if (butterflyChart == null)
            {
                Close();
                return;
            }

            SetAbsoluteFormat();
            SetApplyTo();
            SetLabelDensity();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void SetLabelDensity()
        {
            if (butterflyChart == null)
            {
                Close();
            }

            LabelDensityControl.Visibility = Visibility.Visible;

            LabelDensityControl.LabelDensityHeader.Text = "";
            LabelDensityControl.LabelDensityComboHost.Width = 155;
            LabelDensityControl.DensityBorder.Width = 157;
            LabelDensityControl.LabelDensityComboHost.Margin = new Thickness(55, 1, 0, 0);
            LabelDensityControl.DensityBorder.Margin = new Thickness(54, 0, 0, 0);
            LabelDensityControl.ApplyToChart = ApplyTo.ApplyToChart;
            // Density changes from this control go to the base series, and the selection below
            // comes from the chart's base series density.
            LabelDensityControl.applyToSeries = CommonControls.LabelDensity.ApplyToSeries.Base;
            
            // The item is matched by its Tag, as the control lists only some densities.
            foreach (ComboBoxItem item in LabelDensityControl.LabelDensityCombo.Items)
            {
                // If no item's Tag matches, the combo keeps whatever selection it had.
                if ((VisualizationLogic.LabelDensity)item.Tag == butterflyChart.LabelDensityBaseSeries)
                {
                    LabelDensityControl.LabelDensityCombo.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// The window's right edge sits 5 pixels left of the settings position when the buttons are
        /// on the left, otherwise its left edge is 40 pixels right of it; e.g. with screen height
        /// 1080, Height 195 and Top 900, 900 + 195 = 1095 &gt; 1030, so Top becomes 1080 - 195 - 50
        /// = 835.
        /// </summary>
        public void RefreshPosition()
        {
            Position position = chartSettingsButtons.GetSettingsPosition();

            bool isShownOnTheLeft = chartSettingsButtons?.IsShownOnTheLeft ?? false;
            Left = isShownOnTheLeft ? position.Left - Width - 5 : position.Left + 40;
            Top = position.Top;

            if (!double.IsNaN(Height) && Top + Height > SystemParameters.VirtualScreenHeight - 50)
            {
                Top = SystemParameters.VirtualScreenHeight - Height - 50;
            }
        }

        private void SetApplyTo()
        {
            if (butterflyChart == null)
            {
                Close();
            }

            // For standalone charts the apply-to choice is hidden; otherwise the report scope
            // starts checked.
            if (butterflyChart.IsStandaloneChart)
            {
                ApplyTo.Visibility = Visibility.Hidden;
            }
            else
            {
                ApplyTo.Visibility = Visibility.Visible;
                ApplyTo.ApplyToReport.IsChecked = true;
            }
        }

        private void SetAbsoluteFormat()
        {
            if (butterflyChart == null)
            {
                Close();
            }

            AbsoluteFormat.InitializeAbsoluteFormat(butterflyChart.AbsoluteFormat);
            AbsoluteFormat.ApplyToChart = ApplyTo.ApplyToChart;
        }

        private void Title_OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                DragMove();
        }

        public Position GetPosition()
        {
            return new Position { Left = (int)Left, Top = (int)Top };
        }
    }
}
