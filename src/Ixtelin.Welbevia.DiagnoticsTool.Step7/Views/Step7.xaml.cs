using System.Windows.Controls;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step7.Views
{
    /// <summary>
    /// Interaction logic for Step7.xaml
    /// </summary>
    public partial class Step7 : UserControl
    {
        public Step7()
        {
            InitializeComponent();
        }
    }
}
