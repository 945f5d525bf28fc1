/*
 * Registers the Step 2 page for navigation and the NotificationMessage dialog. It then announces
 * through the event aggregator that this module has been added.
 */
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Welbevia.DiagnoticsTool.Step2.Views;
using Ixtelin.Troubleshoort.PubSubEventManager;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step2
{
    public class Step2Module : IModule
    {

        private readonly IRegionManager _regionManager;
        private IEventAggregator _ea;
        public Step2Module(IEventAggregator ea, IRegionManager regionManager)
        {
            _regionManager = regionManager;
            _ea = ea;
        }
        public void OnInitialized(IContainerProvider containerProvider)
        {

        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<Views.Step2>();
            // The dialog is registered only if its type is not already in the container, so the
            // name is never registered twice.
            if (!containerRegistry.IsRegistered(typeof(NotificationMessage)))
            {
                containerRegistry.RegisterDialog<NotificationMessage>("NotificationMessage");
            }

            // This is published last, after both registrations, and sends the string "Step2" to
            // subscribers.
            _ea.GetEvent<UnityModuleAddedEvent>().Publish("Step2");
        }
    }
}
