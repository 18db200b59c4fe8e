using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using RalteTra.Localizations;

namespace RalteTra.Forms.Help
{
    /// <summary>
    /// A notice with a title, a message and a link (a web page or a mail address) that opens in
    /// the user's browser or mail program.
    /// </summary>
    public partial class MessageBoxWithLink : Window
    {
        public MessageBoxWithLink(string title, string message, string url, string linkText)
        {
            InitializeComponent();
            Title = title;
            Message.Text = message;
            Link.NavigateUri = new Uri(url);
            LinkText.Text = linkText;
            OK.Content = Notifications.OK;
        }

        private void Link_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.AbsoluteUri);
            e.Handled = true;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
