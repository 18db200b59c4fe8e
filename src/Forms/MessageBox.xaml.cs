using System.Windows;
using RalteTra.Localizations;

namespace RalteTra.Forms
{
    /// <summary>
    /// The add-in's notice: a message with an OK button, centred on its owner when it has one.
    /// </summary>
    public partial class MessageBox : Window
    {
        public MessageBox(string message, Window owner = null)
        {
            InitializeComponent();
            Owner = owner;
            if (owner == null)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            Message.Text = message;
            OK.Content = Notifications.OK;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
