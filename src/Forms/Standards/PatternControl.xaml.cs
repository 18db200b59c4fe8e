/*
 * Popup window that sets the fill pattern and border width of a Scenario. It writes each change
 * straight into the shared scenario and raises PropertyChanged, except while the constructor is
 * seeding the controls. Choosing a pattern applies it and closes the popup at once, whereas border
 * edits keep it open. Escape, loss of focus and the close button also close it. Every close path
 * first reactivates the owner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using RalteTra.Standards;

namespace RalteTra.Forms.Standards
{
    /// <summary>
    /// Interaction logic for PatternControl.xaml
    /// </summary>
    public partial class PatternControl : Window, INotifyPropertyChanged
    {
        bool initializationInProgress = false;
        Scenario scenario;

        public PatternControl(Window owner, Scenario scenario)
            : base()
        {
            this.initializationInProgress = true;

            InitializeComponent();
            this.Owner = owner;

            // Items are added before SelectedIndex is set in the constructor, so the index has an
            // entry to point at.
            this.LoadCombo(System.Drawing.Color.Black);

            this.scenario = scenario;
            this.Border.Value = (decimal)scenario.border;
            this.Pattern.SelectedIndex = (int)scenario.pattern;
            this.initializationInProgress = false;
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

        private void LoadCombo(System.Drawing.Color color)
        {
            this.Pattern.Items.Clear();
            // Builds five items in order: a full rectangle at index 0, patterned rectangles for i
            // = 2, 4 and 6 at indexes 1 to 3, and an empty rectangle at index 4.
            this.Pattern.Items.Add(Helpers.StyleHelpers.FullRectangle(color, -1));
            for (var i = 2; i <= 6; i += 2)
                this.Pattern.Items.Add(Helpers.StyleHelpers.PatternedRectangle(color, i, 1));
            this.Pattern.Items.Add(Helpers.StyleHelpers.EmptyRectangle(color));
        }

        private void Border_ValueChanged(object sender, EventArgs e)
        {
            if (this.initializationInProgress) return;

            var control = (System.Windows.Forms.NumericUpDown)sender;
            this.scenario.border = (float)control.Value;

            this.OnPropertyChanged("numericUpDown");
        }

        private void Pattern_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.initializationInProgress) return;
            // The combo position is cast directly to Scenario.Pattern, so the item order built in
            // LoadCombo must match the enum's numeric values.
            this.scenario.pattern = (Scenario.Pattern)this.Pattern.SelectedIndex;
            this.scenario.SetPattern(this.scenario.pattern);
            this.OnPropertyChanged("Pattern");
            
            // Closing here makes a single pick both apply the pattern and dismiss the popup.
            this.ClosePatternControl();
            
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops Escape from being processed further once the popup
                // closes.
                e.Handled = true;
                this.ClosePatternControl();
            }
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            this.ClosePatternControl();
        }

        private void CloseWindow_Click(object sender, RoutedEventArgs e)
        {
            this.ClosePatternControl();
        }

        private void ClosePatternControl()
        {
            if (this.Owner != null)
                this.Owner.Activate();
            this.Close();
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.Owner != null)
                this.Owner.Activate();
        }
    }
}
