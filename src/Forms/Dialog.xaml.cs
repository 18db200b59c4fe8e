using System.Windows;

namespace RalteTra.Forms
{
    /// <summary>
    /// A question with two answers, e.g. Yes and No or OK and Cancel. DialogResult is true for the
    /// first answer and false for the second (or when the window is closed).
    /// </summary>
    public partial class Dialog : Window
    {
        public Dialog(string message, string yesText, string noText, Window owner = null)
        {
            InitializeComponent();
            Owner = owner;
            if (owner == null)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            Message.Text = message;
            Yes.Content = yesText;
            No.Content = noText;
        }

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
