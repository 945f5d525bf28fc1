/*
 * Code-behind for the Step6 page. It hides the heading, the body and the submit button when the
 * typed email passes a pattern check, and it shows them again on retry. The pattern is the same
 * one Step6ViewModel uses, so for the same text both checks accept or reject together.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step6.Views
{
    /// <summary>
    /// Interaction logic for Step6.xaml
    /// </summary>
    public partial class Step6 : UserControl
    {
        public Step6()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Invalid text leaves every element visible, so the form stays available for correction.
        /// </summary>
        private void BtnSumbit_Click(object sender, RoutedEventArgs e)
        {
            if (ValidateEmail())
            {
                txtHeading.Visibility = Visibility.Collapsed;
                stkBody1.Visibility = Visibility.Collapsed;
                ((Button)sender).Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Restores exactly the three elements that the submit click collapses.
        /// </summary>
        private void BtnRetry_Click(object sender, RoutedEventArgs e)
        {
            txtHeading.Visibility = Visibility.Visible;
            stkBody1.Visibility = Visibility.Visible;
            btnSumbit.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Reads txtEmail.Text at click time instead of going through the view model's UserEmail.
        /// </summary>
        private bool ValidateEmail()
        {
            var isValid = true;

            var emailPettern =
                "^[a-zA-Z][\\w\\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\\w\\.-]*[a-zA-Z0-9]\\.[a-zA-Z][a-zA-Z\\.]*[a-zA-Z]$";
            if (!Regex.IsMatch(txtEmail.Text, emailPettern))
            {
                isValid = false;
            }

            return isValid;

        }
    }
}
