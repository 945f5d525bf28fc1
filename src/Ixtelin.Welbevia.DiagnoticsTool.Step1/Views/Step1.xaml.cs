/*
 * Code-behind for the Step1 view. A language selection change is forwarded to the view model's
 * LanguageChangedCmd, which requires DataContext to be a Step1ViewModel. AddStepResources swaps
 * the application's first merged resource dictionary for this step's string resources for the
 * current culture, loaded through a pack URI. RemoveStepResources and the navigation callbacks do
 * nothing apart from allowing the view to be reused.
 */
using Prism.Regions;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Troubleshoort.Step1.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Ixtelin.Troubleshoort.Step1.Views
{
    /// <summary>
    /// Interaction logic for Step1.xaml
    /// </summary>
    public partial class Step1 : UserControl, INavigationAware
    {
        public Step1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the picked ComboBoxItem to the view model, which switches the language.
        /// </summary>
        private void CmbLanguages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((Step1ViewModel)DataContext).LanguageChangedCmd.Execute(cmbLanguages.SelectedItem);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets region navigation reuse this view.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public void AddStepResources()
        {
            // This throws ArgumentOutOfRangeException if the application has no merged
            // dictionaries.
            Application.Current.Resources.MergedDictionaries.RemoveAt(0);

            // For example, a CurrentAppCulture of en-US gives
            // .../Strings/StringResources.en-US.xaml.
            string uristr = @"pack://application:,,,/Ixtelin.Troubleshoort.Step1;component/Strings/StringResources."
                          + Ixtelin.Welbevia.DiagnoticsTool.Common.AppSettings.Instance.CurrentAppCulture + ".xaml";

            ResourceDictionary languageDictionary = new ResourceDictionary();
            // Setting Source loads the XAML straight away, so a missing file for the culture
            // throws here.
            languageDictionary.Source = new Uri(uristr, UriKind.Absolute);
            // The new dictionary is added at the end, and later merged dictionaries win on key
            // lookup, so its strings override earlier ones.
            Application.Current.Resources.MergedDictionaries.Add(languageDictionary);
        }

        public void RemoveStepResources()
        {
        }
    }
}
