using System;
using System.Windows;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.Logging;

namespace RalteTra.Forms.SharePoint
{
    /// <summary>
    /// Publishes the active workbook to the SharePoint site or library the user gives: Excel
    /// saves a copy there under the workbook's name, and the workbook stays open as it is.
    /// </summary>
    public partial class SharePointPublish : Window
    {
        public SharePointPublish()
        {
            InitializeComponent();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        /// <summary>
        /// The address of the published copy. Example: "https://site/Shared Documents/" and
        /// "Sales.xlsx" give "https://site/Shared Documents/Sales.xlsx".
        /// </summary>
        public static string GetPublishAddress(string siteAddress, string workbookName)
        {
            return siteAddress.Trim().TrimEnd('/') + "/" + workbookName;
        }

        private void Publish_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(SiteAddress.Text))
            {
                return;
            }
            var workbook = WorkbookHelpers.GetActiveWorkbook();
            try
            {
                workbook.SaveCopyAs(GetPublishAddress(SiteAddress.Text, workbook.Name));
                Close();
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
                new MessageBox(Notifications.PublishFailed, this).ShowDialog();
            }
            finally
            {
                Helpers.Helpers.ReleaseComObject(workbook);
            }
        }
    }
}
