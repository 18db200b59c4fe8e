/*
 * A small tool window that sits beside the chart settings buttons and drives AddinModule's
 * ChartMover for the active chart. Opening it resets the mover to Maintain.None. Each time it
 * becomes visible, it takes the current active chart, starts a move and repositions itself. Its
 * radio buttons switch the mover's Maintain mode, and GetPosition reports the window's location.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using RalteTra.Forms;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using RalteTra.Logging;
using RalteTra.VisualizationLogic;

namespace RalteTra.Forms.VisualizationSettings.CommonForms
{
    public partial class MoveChart : Window, IRefreshable, IReturnPosition
    {
        #region Fields
        private Chart chart;
        private readonly ChartSettingsButtons chartSettingsButtons;
        #endregion

        #region Constructor
        public MoveChart(ChartSettingsButtons chartSettingsButtons)
        {
            // The buttons are stored first because RefreshPosition reads them. RefreshPosition
            // runs after InitializeComponent because it uses Width.
            this.chartSettingsButtons = chartSettingsButtons;
            InitializeComponent();
            RefreshPosition();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
            AddinModule.CurrentInstance.ChartMover.SetMaintain(Maintain.None);
        }
        #endregion

        #region Position logic
        public void RefreshPosition()
        {
            var newPosition = chartSettingsButtons.GetMovePosition();
            bool isShownOnTheLeft = chartSettingsButtons?.IsShownOnTheLeft ?? false;

            // On the left side, the window's right edge ends 5 units before the move position;
            // otherwise the window starts 40 units to its right. For example, Left 500 with Width
            // 200 gives 295 or 540.
            Left = isShownOnTheLeft
                ? newPosition.Left - Width - 5
                : newPosition.Left + 40;
            Top = newPosition.Top;
        }
        #endregion

        #region Event handlers

        #region Window event handlers
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            LogHelper.Write(DebugLogger.LogOutput.Events, "Move chart form visible changed");
            // Hiding also raises this event, so only a change to Visible restarts the move.
            if (Visibility != Visibility.Visible) { return; }

            // The chart is fetched again on each show, so the mover works on whichever chart is
            // active at that time.
            chart = ChartHelpers.GetActiveChart();
            AddinModule.CurrentInstance.ChartMover.InitializeMove();
            AddinModule.CurrentInstance.ChartMover.SetChartToMove(chart);
            RefreshPosition();
        }

        private void Title_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left mouse button is pressed, and MouseDown also fires
            // for other buttons, so only a left press drags.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }
        #endregion

        #region Maintain ratio logic
        private void MaintainWidth_Checked(object sender, RoutedEventArgs e)
        {
            AddinModule.CurrentInstance.ChartMover.SetMaintain(Maintain.Width);
        }

        private void Resize_Checked(object sender, RoutedEventArgs e)
        {
            AddinModule.CurrentInstance.ChartMover.SetMaintain(Maintain.None);
        }  

        private void MaintainHeight_Checked(object sender, RoutedEventArgs e)
        {
            AddinModule.CurrentInstance.ChartMover.SetMaintain(Maintain.Height);
        }

        /// <summary>
        /// Only-move maps to Maintain.Both, while Resize maps to Maintain.None.
        /// </summary>
        private void OnlyMove_Checked(object sender, RoutedEventArgs e)
        {
            AddinModule.CurrentInstance.ChartMover.SetMaintain(Maintain.Both);
        }

        #endregion
        #endregion
        #region IReturnPosition interface

        public Position GetPosition()
        {
            // The int casts truncate Top and Left toward zero, so 120.7 becomes 120.
            return new Position
            {
                Top = (int)this.Top,
                Left = (int)this.Left,
            };
        }

        #endregion
    }
}
