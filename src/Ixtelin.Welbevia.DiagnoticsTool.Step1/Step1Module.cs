/*
 * Prism module that registers the Step1 view for region navigation and the NotificationMessage
 * dialog under the name "NotificationMessage", then announces itself by publishing "Step1" on
 * UnityModuleAddedEvent. The constructor only stores injected services, and the event aggregator
 * is the only one used. OnInitialized does nothing.
 */
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Troubleshoort.PubSubEventManager;
using Ixtelin.Troubleshoort.Step1.ViewModels;
using Ixtelin.Troubleshoort.Step1.Views;
using Unity;

namespace Ixtelin.Troubleshoort.Step1
{
    public class Step1Module : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;
        private IEventAggregator _ea;

        public Step1Module(IEventAggregator ea, IRegionManager regionManager, IUnityContainer c)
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
            containerRegistry.RegisterForNavigation<Views.Step1>();
            // An existing NotificationMessage registration is left in place instead of being
            // registered a second time.
            if (!containerRegistry.IsRegistered(typeof(NotificationMessage)))
            {
                containerRegistry.RegisterDialog<NotificationMessage>("NotificationMessage");
            }

            // This is published from RegisterTypes, so subscribers hear "Step1" while types are
            // being registered, before OnInitialized runs.
            _ea.GetEvent<UnityModuleAddedEvent>().Publish("Step1");
        }
    }
}
