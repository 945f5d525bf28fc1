/*
 * Code-behind for the step navigation view; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Ixtelin.Welbevia.DiagnoticsTool.StepNavigation.Views
{
    /// <summary>
    /// Interaction logic for StepNavigation.xaml
    /// </summary>
    public partial class StepNavigation : UserControl
    {
        public StepNavigation()
        {
            InitializeComponent();
        }
    }
}
