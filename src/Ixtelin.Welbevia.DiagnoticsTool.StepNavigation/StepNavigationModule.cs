/*
 * Prism module that, during type registration, uses the injected region manager to attach the
 * StepNavigation view to the region named "NavigationRegion", so Prism creates the view when that
 * region appears; OnInitialized adds nothing.
 */
using Prism.Ioc;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using Ixtelin.Welbevia.DiagnoticsTool.StepNavigation.ViewModels;
using Ixtelin.Welbevia.DiagnoticsTool.StepNavigation.Views;

namespace Ixtelin.Welbevia.DiagnoticsTool.StepNavigation
{
    public class StepNavigationModule : IModule
    {
        IRegionManager _regionManager;

        public StepNavigationModule(IRegionManager regionManager)
        {
            this._regionManager = regionManager;
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            _regionManager.RegisterViewWithRegion("NavigationRegion", typeof(StepNavigation.Views.StepNavigation));
        }
    }
}
