// Stand-in for Prism's regions and navigation (Prism.Regions), written for this tool. A region is
// a ContentControl that shows one view at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace Prism.Regions
{
    public interface IRegionManager
    {
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        void RequestNavigate(string regionName, string source);

        void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback);
    }

    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);

        void OnNavigatedTo(NavigationContext navigationContext);
    }

    public class NavigationContext
    {
        public NavigationContext(string source)
        {
            Source = source;
        }

        /// <summary>The name of the view navigated to.</summary>
        public string Source { get; }
    }

    public class NavigationResult
    {
        public NavigationResult(bool result)
        {
            Result = result;
        }

        /// <summary>False when the region or the view was not found.</summary>
        public bool Result { get; }
    }

    public class RegionAdapterMappings
    {
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        private static readonly Dictionary<string, ContentControl> Regions = new Dictionary<string, ContentControl>();
        // The views each region has shown, by region and view name.
        private static readonly Dictionary<string, object> Views = new Dictionary<string, object>();
        // Views registered with a region that has not appeared yet.
        private static readonly List<KeyValuePair<string, Func<object>>> WaitingViews = new List<KeyValuePair<string, Func<object>>>();

        private readonly IUnityContainer _container;

        public RegionManager(IUnityContainer container)
        {
            _container = container;
        }

        public static string GetRegionName(DependencyObject region) => (string)region.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject region, string value) => region.SetValue(RegionNameProperty, value);

        private static void OnRegionNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var regionName = (string)e.NewValue;
            var region = (ContentControl)target;
            Regions[regionName] = region;
            foreach (var view in WaitingViews.Where(v => v.Key == regionName).ToList())
            {
                WaitingViews.Remove(view);
                region.Content = view.Value();
            }
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            Func<object> makeView = () => _container.Resolve(viewType);
            if (Regions.TryGetValue(regionName, out var region))
            {
                region.Content = makeView();
            }
            else
            {
                WaitingViews.Add(new KeyValuePair<string, Func<object>>(regionName, makeView));
            }
            return this;
        }

        public void RequestNavigate(string regionName, string source) => RequestNavigate(regionName, source, result => { });

        /// <summary>
        /// Shows the view registered under source, reusing the one the region has already made
        /// unless it or its view model declines through IsNavigationTarget.
        /// </summary>
        public void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback)
        {
            var context = new NavigationContext(source);
            if (!Regions.TryGetValue(regionName, out var region) || !_container.IsRegistered(typeof(object), source))
            {
                navigationCallback(new NavigationResult(false));
                return;
            }
            var key = regionName + "/" + source;
            if (!Views.TryGetValue(key, out var view) || NavigationAware(view).Any(aware => !aware.IsNavigationTarget(context)))
            {
                view = _container.Resolve(typeof(object), source);
                Views[key] = view;
            }
            foreach (var aware in NavigationAware(region.Content))
            {
                aware.OnNavigatedFrom(context);
            }
            region.Content = view;
            foreach (var aware in NavigationAware(view))
            {
                aware.OnNavigatedTo(context);
            }
            navigationCallback(new NavigationResult(true));
        }

        // The view and its view model, where they take part in navigation.
        private static IEnumerable<INavigationAware> NavigationAware(object view) =>
            new[] { view, (view as FrameworkElement)?.DataContext }.OfType<INavigationAware>();
    }
}
