/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalteTra.Forms.VisualizationSettings.CommonControls
{
    /// <summary>
    /// Interaction logic for ApplyTo.xaml
    /// </summary>
    public partial class ApplyTo : UserControl
    {
        public ApplyTo()
        {
            // Named child elements stay null until this call completes.
            InitializeComponent();
        }
    }
}
