/*
 * Implements a window that the user can drag by a left-button press, close with a button or the
 * Escape key, and use to recolor rectangles through a Windows Forms color dialog, with a gray
 * outline shown while the pointer is over a rectangle.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using RalteTra.Helpers;
using Button = System.Windows.Controls.Button;
using ColorDialog = System.Windows.Forms.ColorDialog;
using Color = System.Drawing.Color;
using Window = System.Windows.Window;

namespace RalteTra.Forms.Glossary
{
    /// <summary>
    /// Interaction logic for Glossary.xaml
    /// </summary>
    public partial class Glossary : Window
    {
        public Glossary()
        {
            InitializeComponent();
        }

        private void GlossaryTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, so other
            // buttons pressed on the same element are ignored.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }
        
        private void CloseWindow_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Rectangle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ColorDialog MyDialog = new ColorDialog();
            // The cast means this handler and the hover handlers below must only be attached to
            // Rectangle elements, otherwise an InvalidCastException is thrown.
            Rectangle MyRectangle = (Rectangle)sender;
            MyDialog.FullOpen = true;
            // Cancelling the dialog leaves the fill unchanged; on OK the System.Drawing color
            // channels are copied one by one into a WPF media color, alpha included.
            if (MyDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                MyRectangle.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(MyDialog.Color.A, MyDialog.Color.R, MyDialog.Color.G, MyDialog.Color.B));
        }

        private void Rectangle_MouseEnter(object sender, MouseEventArgs e)
        {
            Rectangle MyRectangle = (Rectangle)sender;
            MyRectangle.StrokeThickness = 2;
            MyRectangle.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(127, 127, 127));
        }

        private void Rectangle_MouseLeave(object sender, MouseEventArgs e)
        {
            Rectangle MyRectangle = (Rectangle)sender;
            // Thickness 0 hides the outline, so the lighter stroke color assigned here is not
            // visible until thickness changes again.
            MyRectangle.StrokeThickness = 0;
            MyRectangle.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(171, 171, 171));
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
