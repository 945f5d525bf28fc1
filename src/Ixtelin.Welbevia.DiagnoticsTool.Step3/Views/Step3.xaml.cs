using System.Windows.Controls;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step3.Views
{
    /// <summary>
    /// Interaction logic for Step3.xaml
    /// </summary>
    public partial class Step3 : UserControl
    {
        public Step3()
        {
            InitializeComponent();
        }
    }
}
