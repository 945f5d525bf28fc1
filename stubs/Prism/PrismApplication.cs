// Stand-in for Prism's application base on the Unity container (Prism.Unity), written for this tool.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Unity;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        /// <summary>
        /// Makes the container and its services, the shell, then the modules: each is made by the
        /// container, all register their types, then all are initialized, and the shell is shown.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var container = new UnityContainer();
            var registry = new UnityContainerRegistry(container);
            container.RegisterInstance<IContainerRegistry>(registry);
            container.RegisterInstance<IContainerProvider>(registry);
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            container.RegisterSingleton<IRegionManager, RegionManager>();
            container.RegisterSingleton<IDialogService, DialogService>();
            ViewModelLocator.Container = container;

            RegisterTypes(registry);
            ConfigureRegionAdapterMappings(new RegionAdapterMappings());
            var moduleCatalog = CreateModuleCatalog();
            // The shell's view model must hear the modules, which announce themselves from
            // RegisterTypes.
            var shell = CreateShell();
            var modules = moduleCatalog.Modules.Select(type => (IModule)container.Resolve(type)).ToList();
            modules.ForEach(module => module.RegisterTypes(registry));
            modules.ForEach(module => module.OnInitialized(registry));
            shell.Show();
        }

        protected abstract Window CreateShell();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings)
        {
        }

        protected abstract IModuleCatalog CreateModuleCatalog();

        /// <summary>
        /// Views and dialogs are registered as objects under their names, which is how regions and
        /// the dialog service ask for them.
        /// </summary>
        private class UnityContainerRegistry : IContainerRegistry, IContainerProvider
        {
            private readonly IUnityContainer _container;

            public UnityContainerRegistry(IUnityContainer container)
            {
                _container = container;
            }

            public bool IsRegistered(Type type) => _container.IsRegistered(type);

            public void RegisterForNavigation<TView>() => _container.RegisterType(typeof(object), typeof(TView), typeof(TView).Name);

            public void RegisterDialog<TView>(string name = null) => _container.RegisterType(typeof(object), typeof(TView), name ?? typeof(TView).Name);
        }
    }
}
