/*
 * Backs the Step3 screen with a command that starts the driver cleanup tool elevated, or shows the
 * NotificationMessage dialog when a Synapse service executable is still present. The dialog
 * members always allow closing.
 */
using Prism.Commands;
using Prism.Services.Dialogs;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step3.ViewModels
{
    public class Step3ViewModel : IDialogAware
    {
        private IDialogService _dialogService;
        public DelegateCommand RunCleanUpToolCommand { get; private set; }
        public string Title { get; private set; }

        public Step3ViewModel(IDialogService dialogService)
        {
            RunCleanUpToolCommand = new DelegateCommand(onRunCleanupToolCommand);

            ExceptionLogging.WriteLogText("Active Step 3");
            _dialogService = dialogService;
        }

        private void onRunCleanupToolCommand()
        {
            try
            {
                // Only this fixed install path is checked; if the file exists, the tool is not
                // started.
                if (File.Exists(@"C:\Program Files (x86)\Ixtelin\Welbevia\Service\Ixtelin Synapse Service.exe"))
                {

                    var message = "Please go back and uninstall Synapse first.";
                    // The string is parsed as key=value, so the dialog gets the text under
                    // "message"; the result is ignored.
                    _dialogService.ShowDialog("NotificationMessage", new DialogParameters("message=" + message), r =>
                    {
                        
                    });

                    return;
                }
                var p = new System.Diagnostics.Process();
                p.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + @"CleanupIxtelinDrivers.exe";
                p.StartInfo.UseShellExecute = true;
                // The runas verb requests elevation and works only with UseShellExecute true;
                // declining the prompt makes Start throw, which the catch logs.
                p.StartInfo.Verb = "runas";
                p.Start();
                ExceptionLogging.WriteLogText("Clean Tool Triggered");
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the command never surfaces an error.
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
        }

        public event Action<IDialogResult> RequestClose;
    }
}
