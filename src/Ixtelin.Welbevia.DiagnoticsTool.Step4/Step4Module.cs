/*
 * Prism module for the fourth step, whose RegisterTypes registers the Step4 view for navigation
 * and the NotificationMessage dialog, then publishes a UnityModuleAddedEvent carrying "Step4". The
 * event aggregator comes in through the constructor, which Prism runs before RegisterTypes.
 * OnInitialized does nothing.
 */
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Welbevia.DiagnoticsTool.Step4.ViewModels;
using Ixtelin.Welbevia.DiagnoticsTool.Step4.Views;
using Ixtelin.Troubleshoort.PubSubEventManager;
using Unity;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step4
{
    public class Step4Module : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;
        /// <summary>
        /// Used only in RegisterTypes, to announce this module.
        /// </summary>
        private IEventAggregator _ea;


        public Step4Module(IEventAggregator ea, IRegionManager regionManager, IUnityContainer c)
        {
            _regionManager = regionManager;
            _container = c;
            this._ea = ea;
        }
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Lets region navigation resolve the Step4 view by its type name.
            containerRegistry.RegisterForNavigation<Views.Step4>();
            //Register Dialog
            if (!containerRegistry.IsRegistered(typeof(NotificationMessage)))
            {
                // The IsRegistered guard skips this when the dialog is already registered, so it
                // is registered only once.
                containerRegistry.RegisterDialog<NotificationMessage>(nameof(NotificationMessage));
            }

            // Runs after both registrations, so a handler sees this module's types already
            // registered.
            _ea.GetEvent<UnityModuleAddedEvent>().Publish("Step4");

        }
    }
}
