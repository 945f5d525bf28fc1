using System.Windows.Controls;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step2.Views
{
    /// <summary>
    /// Interaction logic for Step2.xaml
    /// </summary>
    public partial class Step2 : UserControl
    {
        public Step2()
        {
            InitializeComponent();
        }
    }
}
