/*
 * Registers the Step3 navigation view and the NotificationMessage dialog with the Prism container,
 * then announces the module by publishing "Step3" on UnityModuleAddedEvent. RegisterTypes relies
 * on the event aggregator stored by the constructor.
 */
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Events;
using Ixtelin.Welbevia.DiagnoticsTool.Step3.Views;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Unity;
using Unity.Lifetime;
using Prism.Commands;
using Ixtelin.Troubleshoort.PubSubEventManager;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step3
{
    public class Step3Module : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;
        private IEventAggregator _ea { get; set; }

        public Step3Module(
            IEventAggregator ea,
            IRegionManager regionManager, IUnityContainer c)
        {
            _regionManager = regionManager;
            _container = c;
            _ea = ea;
        }

        public void OnInitialized(Prism.Ioc.IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<Views.Step3>();
            // Skips the dialog registration when the type is already registered, so it is never
            // registered twice.
            if (!containerRegistry.IsRegistered(typeof(NotificationMessage)))
            {
                containerRegistry.RegisterDialog<NotificationMessage>();
            }
            // Published after both registrations, so subscribers learn of Step3 only once its view
            // and dialog exist.
            _ea.GetEvent<UnityModuleAddedEvent>().Publish("Step3");
        }
    }
}
