using System.Windows;
using System.Windows.Controls;
using LogicNP.CryptoLicensing;
using RalteTra.ExcelHandlers.EventHandlers;
using RalteTra.Licensing;
using RalteTra.Localizations;

namespace RalteTra.Forms.Licence
{
    /// <summary>
    /// The page of the welcome screen where the user enters a licence code or starts a trial. A
    /// valid licence turns the add-in on; any other leaves it as it is and says so.
    /// </summary>
    public partial class Activate : Page
    {
        public Activate()
        {
            InitializeComponent();
        }

        private void ActivateLicence_Click(object sender, RoutedEventArgs e)
        {
            ApplyLicence(LicenseHandler.Activate(LicenceCode.Text.Trim()));
        }

        private void StartTrial_Click(object sender, RoutedEventArgs e)
        {
            ApplyLicence(LicenseHandler.StartTrial());
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        private void ApplyLicence(CryptoLicense license)
        {
            if (!LicenseHandler.IsValidLicense(license))
            {
                new MessageBox(Notifications.ActivationFailed, Window.GetWindow(this)).ShowDialog();
                return;
            }

            AddinModule.CurrentInstance.license = license;
            AddinModule.CurrentInstance.DisableEvents();
            AddinModule.CurrentInstance.EnableZebra();
            AfterStartupCompleteHandler.SetRibbonLicenceLabels();
            Window.GetWindow(this).Close();
        }
    }
}
