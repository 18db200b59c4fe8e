/*
 * Settings window for a time-and-structure chart. The constructor places the window beside the
 * chart settings buttons and looks up the active chart, closing the window if that chart is not a
 * TimeAndStructureChart. It then loads the chart's absolute format, relative format, apply-to
 * scope and label densities into child controls. Each child control gets the ApplyTo control's
 * ApplyToChart, and most also get the tutorial controller. RefreshPosition can move the window
 * again later, and GetPosition reports where it is.
 */
using System;
using System.Windows;
using System.Windows.Input;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.VisualizationSettings.ChartSpecificForms
{
	/// <summary>
	/// Defines "Chart settings" user control for Time and structure chart all properties.
	/// </summary>
	public partial class TimeAndStructureSettings : IRefreshable, IReturnPosition
	{
		private readonly TimeAndStructureChart timeAndStructureChart;
		private readonly ChartSettingsButtons chartSettingsButtons;
		private readonly TutorialController tutorialController;

		/// <summary>
		/// True while either the absolute or the relative format control reports DoNotHide.
		/// </summary>
		public bool DoNotHide
		{
			get { return AbsoluteFormat.DoNotHide || RelativeFormat.DoNotHide; }
		}

		public TimeAndStructureSettings(ChartSettingsButtons chartSettingsButtons, TutorialController tutorialController)
		{
			this.tutorialController = tutorialController;
			this.chartSettingsButtons = chartSettingsButtons;

			InitializeComponent();

			RefreshPosition();

			timeAndStructureChart = ChartHelpers.GetActiveChart() as TimeAndStructureChart;

			// The as cast gives null when the active chart is of another type or there is none.
			// The return skips the setup calls below, which read the chart's members.
			if (timeAndStructureChart == null)
			{
				Close();
				return;
			}

			SetAbsoluteFormat();

			// Vertical charts get no relative format, so that control stays collapsed and is never
			// initialized.
			if (timeAndStructureChart.IsVerticalChart())
			{
				RelativeFormat.Visibility = Visibility.Collapsed;
			}
			else
			{
				SetRelativeFormat();
			}
			
			SetApplyTo();
			SetLabelDensity();

			FormsHelper.SetInteropHelperAndClosingEvent(this);
		}

		public void RefreshPosition()
		{
			Position position = chartSettingsButtons.GetSettingsPosition();
		    bool isShownOnTheLeft = chartSettingsButtons?.IsShownOnTheLeft ?? false;
            // On the left, the window's right edge sits 5 pixels left of the anchor: with
            // position.Left 500 and Width 300, Left is 195. Otherwise the window starts 40 pixels
            // right of the anchor, so Left is 540.
            Left = isShownOnTheLeft ? position.Left - Width - 5 : position.Left + 40;
			Top = position.Top;

			// A NaN Height means the window sizes itself, so no clamp is applied. Otherwise the
			// bottom is kept 50 pixels above the virtual screen's bottom: with a screen height of
			// 1080, a Height of 400 and a Top of 800, the bottom would reach 1200, which is over
			// 1030, so Top becomes 630.
			if ((!double.IsNaN(Height)) && (Top + Height > SystemParameters.VirtualScreenHeight - 50))
			{
				Top = SystemParameters.VirtualScreenHeight - Height - 50;
			}
		}

		private void SetAbsoluteFormat()
		{
			if (timeAndStructureChart == null)
			{
				Close();
			}

			AbsoluteFormat.InitializeAbsoluteFormat(timeAndStructureChart.AbsoluteFormat);
			AbsoluteFormat.ApplyToChart = ApplyTo.ApplyToChart;
			AbsoluteFormat.tutorialController = tutorialController;
		}

		private void SetRelativeFormat()
		{
			if (timeAndStructureChart == null)
			{
				Close();
			}

			RelativeFormat.InitializeRelativeFormat(timeAndStructureChart.RelativeFormat);
			RelativeFormat.ApplyToChart = ApplyTo.ApplyToChart;
		}

		private void SetLabelDensity()
		{
			if (timeAndStructureChart == null)
			{
				Close();
			}

			// Only these two options show both series, with headers labelled Target and Actual.
			// Other options show the base series without a header and hide the comparison control.
			if (timeAndStructureChart.ChartOptions == ChartOptions.Multiple || timeAndStructureChart.ChartOptions == ChartOptions.MultiplesWithArrows)
			{
				SetLabelDensity(LabelDensityBase, CommonControls.LabelDensity.ApplyToSeries.Base, timeAndStructureChart.LabelDensityBaseSeries, Localizations.CommonControls.Target);
				SetLabelDensity(LabelDensityComparison, CommonControls.LabelDensity.ApplyToSeries.Comparison, timeAndStructureChart.LabelDensityComparisonSeries, Localizations.CommonControls.Actual);
			}
			else
			{
				SetLabelDensity(LabelDensityBase, CommonControls.LabelDensity.ApplyToSeries.Base, timeAndStructureChart.LabelDensityBaseSeries, string.Empty);
				LabelDensityComparison.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Shows one label density control with fixed widths and margins and binds it to a series.
		/// If no combo item matches the density, the combo keeps its current selection.
		/// </summary>
		private void SetLabelDensity(CommonControls.LabelDensity labelDensity, CommonControls.LabelDensity.ApplyToSeries applyTo, VisualizationLogic.LabelDensity density, string text)
		{
			labelDensity.Visibility = Visibility.Visible;
			labelDensity.LabelDensityHeader.Text = text;
			labelDensity.LabelDensityComboHost.Width = 155;
			labelDensity.DensityBorder.Width = 157;
			labelDensity.LabelDensityComboHost.Margin = new Thickness(55, 1, 0, 0);
			labelDensity.DensityBorder.Margin = new Thickness(54, 0, 0, 0);
			labelDensity.ApplyToChart = ApplyTo.ApplyToChart;
			labelDensity.applyToSeries = applyTo;
			// The item is matched by its Tag, as the control may list only some densities.
			foreach (System.Windows.Controls.ComboBoxItem item in labelDensity.LabelDensityCombo.Items)
			{
				// Every item's Tag must hold a LabelDensity value, because the unboxing cast
				// throws otherwise.
				if ((VisualizationLogic.LabelDensity)item.Tag == density)
				{
					labelDensity.LabelDensityCombo.SelectedItem = item;
				}
			}
			labelDensity.tutorialController = tutorialController;
		}

		private void SetApplyTo()
		{
			if (timeAndStructureChart == null)
			{
				Close();
			}

			// Standalone charts hide the scope choice. Otherwise the choice is shown with the
			// report option preselected.
			if (timeAndStructureChart.IsStandaloneChart)
			{
				ApplyTo.Visibility = Visibility.Collapsed;
			}
			else
			{
				ApplyTo.Visibility = Visibility.Visible;
				ApplyTo.ApplyToReport.IsChecked = true;
			}
		}

		private void Title_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
				DragMove();
		}

        public Position GetPosition()
		{
			// The double coordinates are truncated toward zero, so a Left of 195.7 is reported as
			// 195.
			return new Position{ Left = (int)Left, Top = (int)Top };
		}
	}
}
