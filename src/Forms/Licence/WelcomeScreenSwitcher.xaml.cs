using System.Windows.Navigation;
using RalteTra.Helpers;

namespace RalteTra.Forms.Licence
{
    /// <summary>
    /// The welcome screen of a first run and the activation window of the ribbon: a navigation
    /// window that shows the Activate page (start a trial or enter a licence code) unless it is
    /// navigated to another page.
    /// </summary>
    public partial class WelcomeScreenSwitcher : NavigationWindow
    {
        public WelcomeScreenSwitcher()
        {
            InitializeComponent();
            FormsHelper.SetInteropHelperAndClosingEvent(this);
            Navigate(new Activate());
        }
    }
}
