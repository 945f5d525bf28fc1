using System.Windows.Controls;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step4.Views
{
    /// <summary>
    /// Interaction logic for Step4.xaml
    /// </summary>
    public partial class Step4 : UserControl
    {
        public Step4()
        {
            InitializeComponent();
        }
    }
}
