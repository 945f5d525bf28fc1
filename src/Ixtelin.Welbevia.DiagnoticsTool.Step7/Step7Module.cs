/*
 * Prism module that registers the Step7 view for region navigation and announces itself by
 * publishing UnityModuleAddedEvent with the name "Step7" through the event aggregator.
 */
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Unity;
using Prism.Events;
using Ixtelin.Welbevia.DiagnoticsTool.Step7.Views;
using Ixtelin.Troubleshoort.PubSubEventManager;
namespace Ixtelin.Welbevia.DiagnoticsTool.Step7
{
    public class Step7Module : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;
        private IEventAggregator _ea;
        public Step7Module(IEventAggregator ea, IRegionManager regionManager, IUnityContainer c)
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
            containerRegistry.RegisterForNavigation<Views.Step7>();
            // Publishing here, right after the navigation registration, lets subscribers learn of
            // the module during type registration, before Prism calls OnInitialized.
            _ea.GetEvent<UnityModuleAddedEvent>().Publish("Step7");

        }
    }
}
