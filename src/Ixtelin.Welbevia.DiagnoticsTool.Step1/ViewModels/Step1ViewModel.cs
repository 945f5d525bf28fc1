/*
 * View model for the first step. It holds the selected language name, which starts from
 * AppSettings, and two commands. LanguageChangedCmd takes the ComboBoxItem handed over by the
 * view, turns its text into a Languages value, stores that language's description in AppSettings
 * and publishes LanguageChangedEvent. StartStep2Cmd records step 2 in AppSettings and navigates
 * MainRegion to "Step2". The navigation callbacks allow the instance to be reused and otherwise do
 * nothing.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Troubleshoort.Common;
using Ixtelin.Troubleshoort.PubSubEventManager;
using System;
using System.Windows.Controls;
using Unity;

namespace Ixtelin.Troubleshoort.Step1.ViewModels
{
    public class Step1ViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;
        private IEventAggregator _ea;

        public DelegateCommand StartStep2Cmd { get; private set; }
        public DelegateCommand<object> LanguageChangedCmd { get; private set; }

        public Step1ViewModel(IEventAggregator ea, IRegionManager regionManager, IUnityContainer c)
        {
            _regionManager = regionManager;
            _container = c;
            _ea = ea;

            LanguageChangedCmd = new DelegateCommand<object>(LanguageChanged);
            StartStep2Cmd = new DelegateCommand(StartStep2);
            // SelectedItem starts as the language name already held in AppSettings.
            SelectedItem = AppSettings.Instance.LanguageName;

            ExceptionLogging.WriteLogText("Active Step 1");
        }

        private string selectedItem;
        public string SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                // SetProperty raises PropertyChanged only when the new value differs from the
                // stored one.
                SetProperty(ref selectedItem, value);
            }
        }

        private void StartStep2()
        {
            // Recorded so that a restart from step 2 resumes at the step after it.
            AppSettings.Instance.CurrentStepNo = 2;
            // The string form of the step equals the view name used as the navigation target
            // below.
            AppSettings.Instance.StrCurrentStepNo = "Step2";
            // "Step2" must match a name registered for navigation, or Prism cannot resolve a view
            // for MainRegion.
            _regionManager.RequestNavigate("MainRegion", "Step2");
        }

        public void LanguageChanged(Object objLanguage)
        {
            try
            {
                // A non-ComboBoxItem argument throws InvalidCastException here, and a null
                // argument or null Content throws NullReferenceException on the next line. The
                // catch below handles both.
                ComboBoxItem item = (ComboBoxItem)objLanguage;

                // The item's content text is turned into a Languages value, and
                // ToDescriptionString turns that value back into the name stored in settings.
                Languages language = MyStringDescription.GetValueFromDescription<Languages>(item.Content.ToString());

                AppSettings.Instance.LanguageName = MyStringDescription.ToDescriptionString(language);
                // The setting is stored before publishing, so subscribers reading
                // AppSettings.LanguageName see the new language.
                _ea.GetEvent<LanguageChangedEvent>().Publish(language);
            }
            catch (Exception ex)
            {
                // When the cast or lookup fails, the setting is not changed and no event is
                // published.
                ex.SendErrorToText();
            }

        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism region navigation reuse this instance.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }
}
