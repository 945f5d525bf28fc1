/*
 * Backs a modal message dialog. The dialog service calls OnDialogOpened, and the "message"
 * parameter becomes the bound Message text. OkCommand raises RequestClose with OK, and the service
 * then closes the window and hands that result to its callback. CanCloseDialog never refuses a
 * close.
 */
using System;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Ixtelin.Welbevia.DiagnoticsTool.Common
{
    /// <summary>
    /// Shows the "message" parameter; OK closes the dialog.
    /// </summary>
    public class NotificationMessageViewModel : BindableBase, IDialogAware
    {
        private string message;

        public NotificationMessageViewModel()
        {
            // RequestClose stays null until a dialog service subscribes, so OK does nothing while
            // the view model is used outside a dialog.
            OkCommand = new DelegateCommand(() => RequestClose?.Invoke(new DialogResult(ButtonResult.OK)));
        }

        public DelegateCommand OkCommand { get; private set; }

        public string Message { get => message; set => SetProperty(ref message, value); }

        public string Title => "Device Detection Troubleshoot Tool";

        public event Action<IDialogResult> RequestClose;

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // With the stub parameters, a missing "message" key gives null, so Message is left
            // null.
            Message = parameters.GetValue("message");
        }
    }
}
