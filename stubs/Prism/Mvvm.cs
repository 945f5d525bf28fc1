// Stand-in for Prism's MVVM base and view model locator (Prism.Mvvm), written for this tool.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Unity;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return;
            }
            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A view that sets AutoWireViewModel gets, as its DataContext, the view model that the app's
    /// container makes for it: X.Views.Name is served by X.ViewModels.NameViewModel from the view's
    /// assembly.
    /// </summary>
    public static class ViewModelLocator
    {
        internal static IUnityContainer Container;

        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));

        public static bool GetAutoWireViewModel(DependencyObject view) => (bool)view.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject view, bool value) => view.SetValue(AutoWireViewModelProperty, value);

        private static void OnAutoWireViewModelChanged(DependencyObject view, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                return;
            }
            var viewType = view.GetType();
            var viewModelName = (viewType.Namespace + ".").Replace(".Views.", ".ViewModels.") + viewType.Name + "ViewModel";
            ((FrameworkElement)view).DataContext = Container.Resolve(viewType.Assembly.GetType(viewModelName, true));
        }
    }
}
