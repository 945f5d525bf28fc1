/*
 * Prism module for the Step6 page. Registration makes the Step6 view available for region
 * navigation and registers the NotificationMessage dialog. It then announces the module by
 * publishing "Step6" through the event aggregator. The constructor stores its injected services in
 * fields, and RegisterTypes relies on the aggregator having been set there.
 */
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Welbevia.DiagnoticsTool.Step6.Views;
using Ixtelin.Troubleshoort.PubSubEventManager;
using Unity;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step6
{
    public class Step6Module : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;
        private IEventAggregator _ea;


        public Step6Module(IEventAggregator ea, IRegionManager regionManager, IUnityContainer c)
        {
            _regionManager = regionManager;
            _container = c;
            _ea = ea;
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<Views.Step6>();
            // The dialog is registered only when its type has no registration yet, so a
            // registration made earlier stays in place.
            if (!containerRegistry.IsRegistered(typeof(NotificationMessage)))
            {
                containerRegistry.RegisterDialog<NotificationMessage>(nameof(NotificationMessage));
            }

            // Publishing happens during type registration rather than in OnInitialized, so
            // subscribers learn of the module as soon as its types are registered.
            _ea.GetEvent<UnityModuleAddedEvent>().Publish("Step6");
        }
    }
}
