/*
 * Popup window that edits one line style of a Scenario, either the semantic-axis pattern and
 * weight or the ordinary line pattern and weight, chosen by the constructor flag. Each edit is
 * written straight into the shared scenario and then announced through PropertyChanged. The
 * constructor fills the pattern combo, then copies the current values into the controls while
 * initializationInProgress is set. That flag makes the change handlers skip both the scenario
 * write and the notification during setup. Losing focus closes the window and hands activation
 * back to the owner.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using RalteTra.Standards;

namespace RalteTra.Forms.Standards
{
    /// <summary>
    /// Interaction logic for LinePatternControl.xaml
    /// </summary>
    public partial class LinePatternControl : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Fixed at construction and picks which pair of scenario fields every handler reads and
        /// writes.
        /// </summary>
        bool isSemanticAxisSetting = false;
        bool initializationInProgress = false;

        Scenario scenario;

        public LinePatternControl(Window owner, Scenario scenario, bool isSemanticAxisSetting)
            : base()
        {
            this.initializationInProgress = true;
            this.isSemanticAxisSetting = isSemanticAxisSetting;

            InitializeComponent();
            this.Owner = owner;

            // Must follow the Owner assignment, because the combo images are looked up in the
            // owner's resources.
            this.LoadLinePatternCombo();

            this.scenario = scenario;

            this.LineWeight.Value = (decimal)(isSemanticAxisSetting ? scenario.semanticAxisWeight : scenario.lineWeight);
            // The enum's integer value is used as the list position, so this selects correctly
            // only while the item order in LoadLinePatternCombo matches the enum's numeric order.
            this.LinePattern.SelectedIndex = (int)(isSemanticAxisSetting ? scenario.semanticAxisPattern : scenario.linePattern);

            this.initializationInProgress = false;
        }

        private void LoadLinePatternCombo()
        {
            // Anonymous items pair a preview image with its pattern. A resource that is missing or
            // is not an ImageSource yields a null Pic rather than an exception.
            var items = new[]{
                
                new { Pic = this.Owner.Resources["SolidLine"] as System.Windows.Media.ImageSource, Style = Scenario.LinePattern.SolidLine },
                new { Pic = this.Owner.Resources["DoubleLine"] as System.Windows.Media.ImageSource, Style = Scenario.LinePattern.DoubleLine },
                
                new { Pic = this.Owner.Resources["RoundDot"] as System.Windows.Media.ImageSource, Style = Scenario.LinePattern.RoundDot },
                new { Pic = this.Owner.Resources["SquareDot"] as System.Windows.Media.ImageSource, Style = Scenario.LinePattern.SquareDot },

                new { Pic = this.Owner.Resources["DashLine"] as System.Windows.Media.ImageSource, Style = Scenario.LinePattern.DashLine},

            };

            this.LinePattern.ItemsSource = items.ToList();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, e);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (!this.initializationInProgress)
                this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        private void LinePattern_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.initializationInProgress) return;

            // The items are of an anonymous type, so dynamic is used to read Style at run time.
            dynamic selectedItem = this.LinePattern.SelectedItem;
            if (selectedItem != null)
            {
                if (isSemanticAxisSetting)
                    this.scenario.semanticAxisPattern = selectedItem.Style;
                else
                    this.scenario.linePattern = selectedItem.Style;
                
                this.OnPropertyChanged("LinePattern");
            }
        }

        private void LineWeight_ValueChanged(object sender, EventArgs e)
        {
            if (this.initializationInProgress) return;

            // The control's decimal value is narrowed to the float the scenario stores.
            var value = (float)((System.Windows.Forms.NumericUpDown)sender).Value;

            if (isSemanticAxisSetting)
                this.scenario.semanticAxisWeight = value;
            else
                this.scenario.lineWeight = value;

            this.OnPropertyChanged("numericUpDown");
        }

        /// <summary>
        /// Clicking anywhere outside the popup dismisses it.
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            this.ClosePatternControl();
        }


        private void ClosePatternControl()
        {
            if (this.Owner != null)
                this.Owner.Activate();
            this.Close();
        }

        /// <summary>
        /// Also covers closes that do not go through ClosePatternControl, so the owner regains
        /// focus either way.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.Owner != null)
                this.Owner.Activate();
        }

    }
}
