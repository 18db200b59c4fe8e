using System.Windows;
using RalteTra.Helpers;

namespace RalteTra.Forms.Export
{
    /// <summary>
    /// The toolbar shown while the workbook is presented in Excel's full screen: the name of the
    /// sheet shown and a button that leaves full screen.
    /// </summary>
    public partial class FullScreenModeToolbar : Window
    {
        public FullScreenModeToolbar()
        {
            InitializeComponent();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        /// <summary>
        /// Switches Excel to full screen and shows the toolbar at the top centre of the screen.
        /// </summary>
        public void SetFullScreenAndShow()
        {
            AddinModule.CurrentInstance.ExcelApp.DisplayFullScreen = true;
            SetCurrentWorksheet();
            Show();
            Left = (SystemParameters.PrimaryScreenWidth - ActualWidth) / 2;
            Top = 0;
        }

        public void SetCurrentWorksheet()
        {
            WorksheetName.Text = WorksheetHelpers.GetActiveWorksheetName();
        }

        /// <summary>
        /// Gives Excel its normal view back and closes the toolbar.
        /// </summary>
        public void CloseToolbar()
        {
            AddinModule.CurrentInstance.ExcelApp.DisplayFullScreen = false;
            Close();
        }

        private void CloseFullScreen_Click(object sender, RoutedEventArgs e)
        {
            CloseToolbar();
        }
    }
}
