/*
 * A window showing the add-in's version, formatted into the localized AboutVersion text once
 * FormsHelper has set up the window.
 */
using System.Windows;
using RalteTra.Helpers;

namespace RalteTra.Forms.Help
{
    /// <summary>
    /// The add-in's name and version.
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
            Version.Text = string.Format(Localizations.Forms.AboutVersion, Helpers.Helpers.GetVersion());
        }
    }
}
