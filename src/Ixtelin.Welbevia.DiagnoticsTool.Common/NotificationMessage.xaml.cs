/*
 * Code-behind for the NotificationMessage user control; its constructor only loads the XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Ixtelin.Welbevia.DiagnoticsTool.Common
{
    /// <summary>
    /// Interaction logic for NotificationMessage.xaml
    /// </summary>
    public partial class NotificationMessage : UserControl
    {
        public NotificationMessage()
        {
            InitializeComponent();
        }
    }
}
