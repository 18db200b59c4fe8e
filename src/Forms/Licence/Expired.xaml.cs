using System.Diagnostics;
using System.Windows;
using RalteTra.Helpers;

namespace RalteTra.Forms.Licence
{
    /// <summary>
    /// Tells the user that the trial or the licence has expired, and offers to buy a licence
    /// (the ribbon's Activate button takes a new code).
    /// </summary>
    public partial class Expired : Window
    {
        public Expired(bool trialExpired)
        {
            InitializeComponent();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
            Message.Text = trialExpired ? Localizations.Forms.TrialExpired : Localizations.Forms.LicenceExpired;
        }

        private void Buy_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://shop.vendor.example/buy"));
            Close();
        }
    }
}
