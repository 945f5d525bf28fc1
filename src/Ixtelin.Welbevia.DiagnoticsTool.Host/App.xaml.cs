/*
 * Starts the Prism/Unity WPF application and saves its shared settings on exit. Startup runs the
 * Prism bootstrap and then removes a shortcut, logging any failure. The module catalog lists the
 * shell module first and then the DLLs in the Modules folder beside the executable. On exit the
 * AppSettings singleton is written to AppSetting.txt, the file ShellViewModel reads back when the
 * shell is built.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Welbevia.DiagnoticsTool.Host.Views;
using System.Windows;

namespace Ixtelin.Welbevia.DiagnoticsTool.Host
{
    public partial class App : PrismApplication
    {
        #region "Override Methods"

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // base.OnStartup runs the Prism bootstrap, which creates the container, modules
                // and shell. DeletShortCut runs only after that returns, and an exception from
                // either is written to the text log instead of being rethrown.
                base.OnStartup(e);
                StartUpManager.DeletShortCut();
            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            // Settings are saved after base.OnExit. Each exit overwrites the whole file with
            // indented JSON of AppSettings.Instance, including any flag changed during the run.
            SaveAppSettings();
        }

        private void SaveAppSettings()
        {
            // write string to file
            var appsSetting = JsonConvert.SerializeObject(AppSettings.Instance, Formatting.Indented);
            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "AppSetting.txt", appsSetting);
        }

        protected override Window CreateShell()
        {
            return new Shell();
        }

        /// <summary>
        /// Nothing is registered here; the notification dialog is registered by
        /// ShellModule.RegisterTypes.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {

        }

        protected override void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings)
        {
            base.ConfigureRegionAdapterMappings(regionAdapterMappings);
        }

        protected override IModuleCatalog CreateModuleCatalog()
        {
            // Step modules are discovered from the DLLs in the Modules folder beside the executable,
            // whatever the working directory. The shell's own module is added first.
            var ModuleCatalog = new DirectoryModuleCatalog() { ModulePath = AppDomain.CurrentDomain.BaseDirectory + "Modules" };
            ModuleCatalog.AddModule(typeof(ShellModule));
            return ModuleCatalog;
        }

        #endregion
    }
}
