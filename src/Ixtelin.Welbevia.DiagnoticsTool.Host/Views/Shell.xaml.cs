/*
 * Code-behind for the shell window: it loads the XAML and lets the user drag the window by
 * pressing the left button on the menu grid. A press that originates on a Button is excluded, so
 * those buttons still get their clicks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixtelin.Welbevia.DiagnoticsTool.Host.Views
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : Window
    {
        public Shell()
        {
            InitializeComponent();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }

        private void gridSystemMenu_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // GetType() compares exact types, so a press on a class derived from Button still
            // starts a drag.
            if (e.Source.GetType() != typeof(Button))
            {
                DragMove();
            }
        }
    }
}
