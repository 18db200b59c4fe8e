/*
 * Shows the final tutorial window centred on screen. Its header adds the Office name when one is
 * known, and its only button closes it.
 */
using System;
using System.Windows;
using RalteTra.GettingStarted;
using RalteTra.Helpers;
using RalteTra.Localizations;

namespace RalteTra.Forms.GettingStarted
{
    /// <summary>
    /// Interaction logic for TutorialClosing.xaml
    /// </summary>
    public partial class TutorialClosing
    {
        public TutorialClosing()
        {
            InitializeComponent();
            this.SourceInitialized += (snd, arg) => { this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen; };

            var officeName = AnimationHelpers.GetOfficeName();
            // With a name X the header reads "<header>, X!". With no name it reads "<header>!".
            Header.Text = String.IsNullOrEmpty(officeName) ? Tutorials.TutorialClosingHeader + "!" : Tutorials.TutorialClosingHeader + ", " + officeName + "!";
            FormsHelper.SetInteropHelperAndClosingEvent(this);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            this.Close();
        }
    }
}
