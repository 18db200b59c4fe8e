using System.Windows;
using RalteTra.Localizations;

namespace RalteTra.Forms
{
    /// <summary>
    /// Asks for a line of text. ShowDialog gives true when the user confirms with OK; the text is
    /// then in InputText.
    /// </summary>
    public partial class PromptDialog : Window
    {
        public PromptDialog(string prompt, Window owner)
        {
            InitializeComponent();
            Owner = owner;
            Prompt.Text = prompt;
            OK.Content = Notifications.OK;
            Cancel.Content = Notifications.Cancel;
            Loaded += (sender, e) => Input.Focus();
        }

        public string InputText
        {
            get { return Input.Text; }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
