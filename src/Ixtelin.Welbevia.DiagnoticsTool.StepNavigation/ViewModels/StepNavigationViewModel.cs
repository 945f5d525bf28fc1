/*
 * Moves between numbered steps shown as toggle buttons in a StackPanel whose Tags read "Step" plus
 * a number. Each command unchecks the previous button and checks the target. It stores the step
 * number and tag in the shared AppSettings.Instance and publishes the tag through
 * ModuleNavigationEvent. Advancing from step 7 or above instead resets the stored step, writes the
 * settings to disk and shuts the application down. Handlers log exceptions rather than rethrow
 * them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Troubleshoort.PubSubEventManager;

namespace Ixtelin.Welbevia.DiagnoticsTool.StepNavigation.ViewModels
{
    public class StepNavigationViewModel : BindableBase
    {
        private int currentStepNumber;

        public int CurrentStepNumber
        {
            get { return currentStepNumber; }
            set
            {
                SetProperty(ref currentStepNumber, value);
            }
        }

        /// <summary>
        /// Each command expects the StackPanel of step buttons as its parameter; any other argument
        /// makes the cast yield null, and the resulting exception is logged.
        /// </summary>
        public DelegateCommand<object> StepClickCommand { get; private set; }
        public DelegateCommand<object> NextStepClickCommand { get; private set; }
        public DelegateCommand<object> PrevStepClickCommand { get; private set; }

        IEventAggregator _ea;

        public StepNavigationViewModel(IEventAggregator ea)
        {
            _ea = ea;
            // Resumes from the step last recorded in the shared settings.
            CurrentStepNumber = AppSettings.Instance.CurrentStepNo;
            StepClickCommand = new DelegateCommand<object>(OnStepClicked);
            NextStepClickCommand = new DelegateCommand<object>(OnNextStepCLicked);
            PrevStepClickCommand = new DelegateCommand<object>(OnPrevStepCLicked);
        }

        private void OnPrevStepCLicked(object obj)
        {
            try
            {
                string strTag = string.Empty;
                // Unchecks the first checked button without keyboard focus, clearing the current
                // step's selection before the target is checked.
                var toggleButtons =
               (obj as StackPanel).Children.OfType<ToggleButton>()
               .Where(p => p.IsChecked == true && !p.IsFocused);
                if (toggleButtons != null && toggleButtons.Count() > 0)
                {
                    toggleButtons.FirstOrDefault().IsChecked = false;
                }
                // Step 1 is the floor, so the lookup below re-selects Step1.
                if (CurrentStepNumber > 1)
                {
                    CurrentStepNumber--;
                }
                // Example: at step 3 the number drops to 2, and the "Step2" button is found and
                // checked. Stripping "Step" from its tag parses back to 2, which is saved and
                // published.
                var toggleButton =
               (obj as StackPanel).Children.OfType<ToggleButton>().
               Where(p => p.Tag.ToString() == ("Step" + CurrentStepNumber));
                if (toggleButton != null && toggleButton.Count() > 0)
                {
                    strTag = toggleButton.FirstOrDefault().Tag.ToString();
                    toggleButton.FirstOrDefault().IsChecked = true;
                    AppSettings.Instance.CurrentStepNo = CurrentStepNumber = Convert.ToInt32(strTag.Replace("Step", ""));
                    AppSettings.Instance.StrCurrentStepNo = strTag;
                    _ea.GetEvent<ModuleNavigationEvent>().Publish(strTag);
                }
                else
                {
                    // Even with no Step1 button, the Step1 tag is stored and published, so
                    // listeners still go to the first step.
                    if (CurrentStepNumber == 1)
                    {
                        strTag = "Step" + CurrentStepNumber;
                        AppSettings.Instance.CurrentStepNo = CurrentStepNumber = Convert.ToInt32(strTag.Replace("Step", ""));
                        AppSettings.Instance.StrCurrentStepNo = strTag;
                        _ea.GetEvent<ModuleNavigationEvent>().Publish(strTag);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        private void OnNextStepCLicked(object obj)
        {
            try
            {
                // Example: at step 6 the number becomes 7 and Step7 is selected; the next click
                // saves and exits.
                if (CurrentStepNumber <= 6)
                {
                    var toggleButtons =
                (obj as StackPanel).Children.OfType<ToggleButton>()
                .Where(p => p.IsChecked == true && !p.IsFocused);
                    if (toggleButtons != null && toggleButtons.Count() > 0)
                    {
                        toggleButtons.FirstOrDefault().IsChecked = false;
                    }
                    // The increment happens before the lookup, so if no button has the new tag,
                    // the higher number stays without a settings update or event.
                    CurrentStepNumber++;
                    var toggleButton =
                    (obj as StackPanel).Children.OfType<ToggleButton>()
                    .Where(p => p.Tag.ToString() == ("Step" + CurrentStepNumber));
                    if (toggleButton != null && toggleButton.Count() > 0)
                    {
                        string strTag = toggleButton.FirstOrDefault().Tag.ToString();
                        toggleButton.FirstOrDefault().IsChecked = true;
                        AppSettings.Instance.CurrentStepNo = CurrentStepNumber = Convert.ToInt32(strTag.Replace("Step", ""));
                        AppSettings.Instance.StrCurrentStepNo = strTag;
                        _ea.GetEvent<ModuleNavigationEvent>().Publish(strTag);
                    }
                }
                else
                {
                    SaveAppSettings();
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        private void SaveAppSettings()
        {
            try
            {
                // The step is reset before serializing, so the file always records Step1 rather
                // than the step reached.
                AppSettings.Instance.CurrentStepNo = 1;
                AppSettings.Instance.StrCurrentStepNo = "Step1";
                string jsonString =
                    Newtonsoft.Json.JsonConvert.SerializeObject(AppSettings.Instance,
                                                                Newtonsoft.Json.Formatting.Indented);
                // Overwrites AppSetting.txt in the base directory with indented JSON; failures are
                // only logged, so Shutdown still follows.
                System.IO.File.WriteAllText(
                    AppDomain.CurrentDomain.BaseDirectory + "AppSetting.txt",
                    jsonString);
            }
            catch(Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        private void OnStepClicked(object obj)
        {
            try
            {
                // WPF flips a ToggleButton's IsChecked before running its command, so this clears
                // the previous selection but keeps the focused, just-clicked button checked.
                var toggleButtons =
                (obj as StackPanel).Children.OfType<ToggleButton>()
                .Where(p => p.IsChecked == true && !p.IsFocused);
                if (toggleButtons != null && toggleButtons.Count() > 0)
                {
                    toggleButtons.FirstOrDefault().IsChecked = false;
                }
                // Whatever stays checked is the chosen step; clicking an already-checked button
                // unchecks it, so nothing matches and no event is published.
                var toggleButton =
                (obj as StackPanel).Children.OfType<ToggleButton>().
                Where(p => p.IsChecked == true);
                if (toggleButton != null && toggleButton.Count() > 0)
                {
                    string strTag = toggleButton.FirstOrDefault().Tag.ToString();
                    AppSettings.Instance.CurrentStepNo = CurrentStepNumber = Convert.ToInt32(strTag.Replace("Step", ""));
                    AppSettings.Instance.StrCurrentStepNo = strTag;
                    _ea.GetEvent<ModuleNavigationEvent>().Publish(strTag);
                }
            }
            catch(Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }
    }
}
