// Stand-in for Prism's dialog service (Prism.Services.Dialogs), written for this tool.
using System;
using System.Collections.Generic;
using System.Windows;
using Unity;

namespace Prism.Services.Dialogs
{
    public interface IDialogParameters
    {
        string GetValue(string key);
    }

    /// <summary>Reads "key=value" pairs joined by '&amp;'.</summary>
    public class DialogParameters : IDialogParameters
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public DialogParameters(string query)
        {
            foreach (var pair in query.Split('&'))
            {
                var keyAndValue = pair.Split(new[] { '=' }, 2);
                _values[keyAndValue[0]] = keyAndValue.Length > 1 ? keyAndValue[1] : string.Empty;
            }
        }

        /// <summary>
        /// Here every value stays a string and a missing key gives null; Prism's version is
        /// generic, GetValue&lt;T&gt;.
        /// </summary>
        public string GetValue(string key) => _values.TryGetValue(key, out var value) ? value : null;
    }

    public enum ButtonResult
    {
        /// <summary>
        /// Only None and OK here; Prism's ButtonResult also has Cancel, Yes, No, Abort, Retry and
        /// Ignore.
        /// </summary>
        None,
        OK
    }

    public interface IDialogResult
    {
        ButtonResult Result { get; }
    }

    public class DialogResult : IDialogResult
    {
        public DialogResult(ButtonResult result)
        {
            Result = result;
        }

        public ButtonResult Result { get; }
    }

    public interface IDialogAware
    {
        string Title { get; }

        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);

        event Action<IDialogResult> RequestClose;
    }

    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    /// <summary>
    /// Shows the view registered under a dialog name in a modal window; its view model (an
    /// IDialogAware) gets the parameters and closes the window through RequestClose.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly IUnityContainer _container;

        public DialogService(IUnityContainer container)
        {
            _container = container;
        }

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            var view = (FrameworkElement)_container.Resolve(typeof(object), name);
            var dialog = (IDialogAware)view.DataContext;
            IDialogResult result = new DialogResult(ButtonResult.None);
            var window = new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            Action<IDialogResult> close = closeResult =>
            {
                result = closeResult;
                window.Close();
            };
            dialog.RequestClose += close;
            window.Closing += (sender, e) => e.Cancel = !dialog.CanCloseDialog();
            window.Closed += (sender, e) =>
            {
                dialog.RequestClose -= close;
                dialog.OnDialogClosed();
            };
            dialog.OnDialogOpened(parameters);
            window.Title = dialog.Title;
            window.ShowDialog();
            callback(result);
        }
    }
}
