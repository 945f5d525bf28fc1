/*
 * Prism module that App.CreateModuleCatalog adds ahead of the modules found in the Modules folder.
 * Its work is registering the NotificationMessage view as a dialog. ShellViewModel shows that
 * dialog when the saved step loads without administrator rights, so the registration has to happen
 * before any step module loads.
 */
using System.Security.Principal;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Welbevia.DiagnoticsTool.Host.Views;
using Ixtelin.Troubleshoort.PubSubEventManager;
using System.Windows;
using Unity;
using System.Windows.Controls;

namespace Ixtelin.Welbevia.DiagnoticsTool.Host
{
    public class ShellModule : Prism.Modularity.IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;
        IEventAggregator _ea;

        public ShellModule(IEventAggregator ea,IRegionManager regionManager, IUnityContainer c)
        {
            _regionManager = regionManager;
            _container = c;
            this._ea = ea;
        }
        public void OnInitialized(Prism.Ioc.IContainerProvider containerProvider)
        {
           
        }

        public void RegisterTypes(Prism.Ioc.IContainerRegistry containerRegistry)
        {
            // The key "NotificationMessage" must match the name passed to
            // IDialogService.ShowDialog in ShellViewModel.ModuleAdded; a mismatch makes the dialog
            // lookup fail there.
            containerRegistry.RegisterDialog<NotificationMessage>("NotificationMessage");

        }
    }
}
