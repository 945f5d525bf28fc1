/*
 * View model for the feedback step. It holds the user's email, device list and include-log choice
 * from the view, plus three Visibility properties that switch between the busy, sent and error
 * panels. The feedback command checks the email first. It then shows the busy icon, builds and
 * submits a bug report on a worker thread, and finally shows either the sent or the error panel.
 * Retry collapses all three panels again, and the copy command places a fixed question template on
 * the clipboard.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Ixtelin.AccountManager;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step6.ViewModels
{
    public class Step6ViewModel : BindableBase
    {
        private Visibility busyIconVisibility;

        /// <summary>
        /// The command's object parameter is accepted but the handler does not read it.
        /// </summary>
        public DelegateCommand<object> IxtelinFeedbackCommand { get; private set; }
        public DelegateCommand RetryCommand { get; private set; }
        public DelegateCommand CopyBoadyCommand { get; private set; }
        private Visibility feedbackSent;
        private Visibility feedbackError;
        private string userEmail;
        private string deviceList;
        private bool isIncluseLog;

        /// <summary>
        /// Everything starts collapsed, with logs off and an empty email. DeviceList stays null
        /// until the view sets it, and interpolating null yields an empty string, so the
        /// description then ends right after the newline.
        /// </summary>
        public Step6ViewModel()
        {
            IxtelinFeedbackCommand = new DelegateCommand<object>(onFeedbackClickAsync);
            RetryCommand = new DelegateCommand(onRetryCommandClick);
            CopyBoadyCommand = new DelegateCommand(onCopyBodyClick);
            BusyIconVisibility = Visibility.Collapsed;
            FeedbackSent = Visibility.Collapsed;
            FeedbackError = Visibility.Collapsed;
            IsIncluseLog = false;
            UserEmail = string.Empty;
            ExceptionLogging.WriteLogText("Active Step 6");
        }

        /// <summary>
        /// Copies a fixed set of four questions; nothing the user typed is included.
        /// </summary>
        private void onCopyBodyClick()
        {
            Clipboard.SetText("Do you have the admin rights to install drivers on Windows? [Y/N]\n\n" +
                              "Are you using Windows 7 system? [Y/N]\n\n" +
                              "Which Ixtelin devices show question mark or exclamation mark in the Windows Device Manager?\n\n" +
                              "After uninstalling Synapse 3, do you still have any Ixtelin devices showing a question mark or an exclamation mark in Windows Device Manager?");
        }

        /// <summary>
        /// Resets the panels to their initial collapsed state. The email, device list and log
        /// choice keep their values.
        /// </summary>
        private void onRetryCommandClick()
        {
            Application.Current.Dispatcher.Invoke(() => { BusyIconVisibility = Visibility.Collapsed; });
            Application.Current.Dispatcher.Invoke(() => { FeedbackError = Visibility.Collapsed; });
            Application.Current.Dispatcher.Invoke(() => { FeedbackSent = Visibility.Collapsed; });
        }

        public Visibility BusyIconVisibility { get => busyIconVisibility; set => SetProperty(ref busyIconVisibility, value); }

        public Visibility FeedbackSent { get => feedbackSent; set => SetProperty(ref feedbackSent, value); }
        public Visibility FeedbackError { get => feedbackError; set => SetProperty(ref feedbackError, value); }
        public string UserEmail { get => userEmail; set => SetProperty(ref userEmail, value); }
        public string DeviceList { get => deviceList; set => SetProperty(ref deviceList, value); }

        /// <summary>
        /// This is async void because it is a command handler. Nothing awaits it, so exceptions are
        /// caught and logged here, and shown as the error panel with Retry.
        /// </summary>
        private async void onFeedbackClickAsync(object obj)
        {
            try
            {
                if (!ValidateEmail())
                {
                    UserEmail = string.Empty;
                    return;
                }

                // The busy icon is shown before the worker starts, so it stays visible while
                // Submit runs.
                Application.Current.Dispatcher.Invoke(() => { BusyIconVisibility = Visibility.Visible; });
                var response = string.Empty;

                // Task.Run keeps the blocking Submit call off the UI thread. The lambda reads
                // DeviceList, UserEmail and IsIncluseLog when it runs, not when the click
                // happened.
                await Task.Run(() =>
                {
                    // The description is "Which Ixtelin devices?", then a newline, then the user's
                    // list as typed.
                    var data = new FeedbackData()
                    {
                        Category = FeedbackData.FeedbackCategory.BUGREPORT,
                        Description = $"Which Ixtelin devices?{Environment.NewLine}{DeviceList}",
                        Device = new ActionService.IxtelinDevice(),
                        Email = UserEmail,
                        IncludeLogs = IsIncluseLog,
                        Title = "Device Detection Troubleshoot Tool With Logs",
                        ServiceCode = "0610"
                    };
                    var feedback = new Feedback(data);
                    response = feedback.Submit();
                });
                Application.Current.Dispatcher.Invoke(() => { BusyIconVisibility = Visibility.Collapsed; });
                // Any non-empty response counts as success and its content is not inspected; only
                // an empty string leads to the error panel.
                if (response != string.Empty)
                {
                    Application.Current.Dispatcher.Invoke(() => { FeedbackSent = Visibility.Visible; });
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() => { FeedbackError = Visibility.Visible; });
                }
            }
            catch (Exception e)
            {
                ExceptionLogging.SendErrorToText(e);
                // The busy icon is hidden and the error panel is shown in one dispatcher call, so
                // a throw from Submit does not leave the busy icon visible.
                Application.Current.Dispatcher.Invoke(() => { BusyIconVisibility = Visibility.Collapsed; FeedbackError = Visibility.Visible; });
            }
        }

        /// <summary>
        /// Sent to the feedback data as IncludeLogs.
        /// </summary>
        public bool IsIncluseLog { get => isIncluseLog; set => SetProperty(ref isIncluseLog, value); }

        private bool ValidateEmail()
        {
            var isValid = true;

            var emailPettern =
                "^[a-zA-Z][\\w\\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\\w\\.-]*[a-zA-Z0-9]\\.[a-zA-Z][a-zA-Z\\.]*[a-zA-Z]$";
            if (!Regex.IsMatch(UserEmail, emailPettern))
            {
                isValid = false;
            }

            return isValid;

        }
    }
}
