/*
 * Backs the Step 2 view with two commands. One opens a support page. The other creates a startup
 * shortcut, moves the saved settings on to the next step and restarts the machine.
 */
using Prism.Commands;
using System.Diagnostics;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step2.ViewModels
{
   public class Step2ViewModel
    {
        public Step2ViewModel()
        {
            OpenURL = new DelegateCommand(onLinkButtonClicked);
            RestartSystemCommand = new DelegateCommand(OnRestartSystemClick);

            ExceptionLogging.WriteLogText("Active Step 2");
        }
        public DelegateCommand OpenURL { get; private set; }
        public DelegateCommand RestartSystemCommand { get; private set; }

        private void OnRestartSystemClick()
        {
            try
            {
                StartUpManager.CreateAppShortCut();
                // For example, a CurrentStepNo of 2 becomes 3 and StrCurrentStepNo becomes
                // "Step3". IsAppRestart is set before saving so the flag is written with them.
                AppSettings.Instance.CurrentStepNo++;
                AppSettings.Instance.StrCurrentStepNo = $"Step{AppSettings.Instance.CurrentStepNo}";
                AppSettings.Instance.IsAppRestart = true;
                // SaveAppSettings logs and rethrows its errors, so there is no reboot if the file
                // was not written.
                SaveAppSettings();
                ExceptionLogging.WriteLogText("Restart Triggered");
                // This restarts Windows immediately. Earlier failures are only logged, and the
                // settings in memory stay advanced even when nothing was saved.
                Process.Start("shutdown", "/r /t 0");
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
                var appSettingJson = JsonConvert.SerializeObject(AppSettings.Instance, Formatting.Indented);
                // Overwrites AppSetting.txt in the application's base directory with indented JSON
                // of the whole settings instance.
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"AppSetting.txt", appSettingJson);

            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
                throw;
            }
        }

        private void onLinkButtonClicked()
        {
            // Hands the support page address to Process.Start as the file to open.
            Process.Start("https://support.example/app/answers/detail/a_id/5459/");
        }
    }
}
