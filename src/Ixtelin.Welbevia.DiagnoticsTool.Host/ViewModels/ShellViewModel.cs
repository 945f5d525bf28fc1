/*
 * View model for the shell window that restores saved settings, merges localized string
 * dictionaries and drives navigation of "MainRegion". The constructor subscribes to three
 * aggregator events, copies AppSetting.txt into AppSettings.Instance, and then merges the host's
 * strings for the restored culture. As each step module announces itself, its strings are merged;
 * if it is the saved step, the shell navigates to it and runs an elevation check. A language
 * change swaps each step DLL's dictionary from the old culture to the new one. Window commands
 * change bound properties that the view reads.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Welbevia.DiagnoticsTool.Host.Views;
using Ixtelin.Troubleshoort.PubSubEventManager;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using System.Windows.Media.Animation;
using Unity;
using Newtonsoft.Json;

namespace Ixtelin.Welbevia.DiagnoticsTool.Host.ViewModels
{
    public class ShellViewModel : BindableBase, IDialogAware
    {
        #region "Constructor"

        public ShellViewModel(IEventAggregator objEventAggregator, IRegionManager regionManager, IUnityContainer c, IDialogService dialogService)
        {
            try
            {
                _RegionManager = regionManager;
                _dialogService = dialogService;
                _container = c;

                // Handlers are registered before the settings are loaded. Their bodies only read
                // AppSettings when an event is published, so the restored values are in place for
                // any event raised after construction.
                objEventAggregator.GetEvent<LanguageChangedEvent>().Subscribe(LanguageChanged);
                objEventAggregator.GetEvent<UnityModuleAddedEvent>().Subscribe(ModuleAdded);
                objEventAggregator.GetEvent<ModuleNavigationEvent>().Subscribe(NavigateModule);

                this.NavigateCmd = new DelegateCommand<string>(Navigate);

                //Window Bindings           
                this.CurrentWindowState = System.Windows.WindowState.Normal;
                this.MaximizedWindowIcon = @"\Images\maximize_window_icon.png";

                //Commands
                MinimizeWindowCommand = new DelegateCommand(onWindowMinimize);
                MaximizeWindowCommand = new DelegateCommand(onWindowMaximize);
                CloseWindowCommand = new DelegateCommand(onWindowClose);

                // This call must precede the URI below, because CurrentAppCulture comes from the
                // saved file. Without the file, the culture is whatever AppSettings held before.
                LoadAppSettings();

                //Load Culture information
                var uri = @"pack://application:,,,/Device Detection Troubleshoot Tool;component/Strings/StringResources." + AppSettings.Instance.CurrentAppCulture + ".xaml";
                ResourceDictionary resourceDictionary = new ResourceDictionary();
                resourceDictionary.Source = new Uri(uri, UriKind.Absolute);
                // In WPF, a dictionary merged later takes precedence over earlier ones for
                // duplicate keys. Step dictionaries merged afterwards in ModuleAdded therefore
                // override host strings with the same key.
                Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Checks if the current user has administrative rights
        /// </summary>
        public static bool IsAdministrator
        {
            get
            {
                // This is evaluated on every read. When UAC is on, a process started without
                // elevation reports false even for a member of the Administrators group.
                return (new WindowsPrincipal(WindowsIdentity.GetCurrent()))
                        .IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
        #endregion



        #region "Private Methods"

        private void NavigateModule(string step)
        {
            try
            {
                // Navigation happens only when the published step equals the saved
                // StrCurrentStepNo; any other step name is ignored.
                if (AppSettings.Instance.StrCurrentStepNo == step)
                    _RegionManager.RequestNavigate("MainRegion", step);
            }
            catch (Exception exp)
            {
                ExceptionLogging.SendErrorToText(exp);
            }
        }

        /// <summary>
        /// Load app setting saved at the last time when application closed
        /// </summary>
        private void LoadAppSettings()
        {
            try
            {
                // A missing file leaves the settings untouched. A read or JSON failure is caught
                // and logged, and the fields keep their earlier values.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "AppSetting.txt"))
                {
                    var objAppSetting = JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "AppSetting.txt"));
                    // Exactly five properties are copied one by one onto the existing singleton;
                    // any other property in the file is not restored.
                    AppSettings.Instance.CurrentAppCulture = objAppSetting.CurrentAppCulture;
                    AppSettings.Instance.CurrentStepNo = objAppSetting.CurrentStepNo;
                    AppSettings.Instance.LanguageName = objAppSetting.LanguageName;
                    AppSettings.Instance.StrCurrentStepNo = objAppSetting.StrCurrentStepNo;
                    AppSettings.Instance.IsAppRestart = objAppSetting.IsAppRestart;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        /// <summary>
        /// Called as each step module loads. Every step's resources are merged; only the module
        /// matching the saved step triggers navigation and the elevation check.
        /// </summary>
        private void ModuleAdded(string step)
        {
            try
            {
                // Every module continues to the resource merge below; only the module whose name
                // equals the saved step enters this block.
                if (AppSettings.Instance.StrCurrentStepNo == step)
                {
                    _RegionManager.RequestNavigate("MainRegion", step);

                    // Cases: not admin with IsAppRestart false shows the message and shuts down.
                    // Not admin with IsAppRestart true clears the flag, relaunches with "runas"
                    // and shuts down. Admin clears the flag and continues. ShowDialog is modal, so
                    // Shutdown runs after the user closes the message.
                    if (!IsAdministrator && !AppSettings.Instance.IsAppRestart)
                    {
                        string strMessage = "Please run application as administrator";
                        _dialogService.ShowDialog("NotificationMessage", new DialogParameters($"message={strMessage}"), r =>
                        {
                        });
                        System.Windows.Application.Current.Shutdown();
                    }
                    else
                    {
                        // Because App.OnExit saves the singleton, the cleared flag is persisted as
                        // false. A later unelevated start then takes the message-and-exit path
                        // unless something sets the flag again.
                        AppSettings.Instance.IsAppRestart = false;
                        // check to see if the current process is elevated 
                        if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                        {
                            //create a new process elevated as Administrator  
                            ProcessStartInfo proc = new ProcessStartInfo();
                            proc.UseShellExecute = true;
                            proc.WorkingDirectory = Environment.CurrentDirectory;
                            proc.FileName = Process.GetCurrentProcess().MainModule.FileName;
                            // With UseShellExecute true, the "runas" verb asks Windows to elevate
                            // through UAC. If the user declines, Process.Start throws, the message
                            // box appears, and this unelevated process keeps running.
                            proc.Verb = "runas";
                            try
                            {
                                Process.Start(proc);
                                // close program            
                                System.Windows.Application.Current.Shutdown();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "Directory size browser",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }
                    }
                }

                #region "add resource for selected step"
                // Merges the step assembly's strings for the current culture. Assembly names
                // must follow the "Ixtelin.Welbevia.DiagnoticsTool.<step>" pattern.
                var uri = @"pack://application:,,,/Ixtelin.Welbevia.DiagnoticsTool." + step + ";component/Strings/StringResources." + AppSettings.Instance.CurrentAppCulture + ".xaml";
                ResourceDictionary resourceDictionary = new ResourceDictionary();
                resourceDictionary.Source = new Uri(uri, UriKind.Absolute);
                Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
                #endregion
            }
            catch (Exception exp)
            {
                ExceptionLogging.SendErrorToText(exp);
            }
        }

        private void SaveAppSettings()
        {
            try
            {
                var appsSetting = JsonConvert.SerializeObject(AppSettings.Instance, Formatting.Indented);
                // write string to file
                System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "AppSetting.txt", appsSetting);
            }
            catch (Exception ex)
            {
                ExceptionLogging.SendErrorToText(ex);
            }
        }

        private void LanguageChanged(Languages objLanguage)
        {
            try
            {
                // Only DLL file names containing "Step" are treated as step assemblies. If one
                // lacks a string table for the new language, setting Source throws. The outer
                // catch then ends the loop and CurrentAppCulture stays unchanged, so DLLs already
                // switched keep the new language while the rest keep the old one.
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + @"\Modules");
                FileInfo[] dlls = dir.GetFiles("*.dll");
                // The new culture string is held locally and stored only after the loop, so
                // RemovePreviousDictionary can still build the old URI from CurrentAppCulture.
                string strLanguage = Utility.GetLanguageString(objLanguage);

                foreach (FileInfo dll in dlls)
                {
                    var strFileName = dll.Name.Replace(@".dll", "");
                    if (strFileName.Contains("Step"))
                    {
                        // RemovePreviousDictionary returns true unless it threw. A DLL with no
                        // dictionary currently merged still gets the new one added, and a false
                        // result skips that DLL.
                        var isFound = RemovePreviousDictionary(strFileName);
                        if (strFileName != null && isFound)
                        {
                            var uri = @"pack://application:,,,/" + strFileName + ";component/Strings/StringResources." + strLanguage + ".xaml";
                            ResourceDictionary resourceDictionary = new ResourceDictionary();
                            resourceDictionary.Source = new Uri(uri, UriKind.Absolute);
                            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
                        }
                    }
                }
                // Set after the loop: RemovePreviousDictionary finds each DLL's old table by the
                // culture it was loaded in.
                AppSettings.Instance.CurrentAppCulture = strLanguage;
            }
            catch (Exception exp)
            {
                ExceptionLogging.SendErrorToText(exp);
            }
        }

        private bool RemovePreviousDictionary(string resourceURI)
        {
            try
            {
                var resourceFile = @"pack://application:,,,/" + resourceURI + ";component/Strings/StringResources." + AppSettings.Instance.CurrentAppCulture + ".xaml";
                // The match is a substring test on the absolute URI, and only the first matching
                // dictionary is removed. If the same table was merged twice, one copy stays.
                var resourceDictionary = Application.Current.Resources.MergedDictionaries.Where<ResourceDictionary>(p => p.Source != null && p.Source.AbsoluteUri.Contains(resourceFile)).FirstOrDefault();
                if (resourceDictionary != null)
                    if (Application.Current.Resources.MergedDictionaries.Contains(resourceDictionary))
                    {
                        Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);
                    }
                // True means no exception occurred, not that a dictionary was found and removed.
                return true;
            }
            catch (Exception exp)
            {
                ExceptionLogging.SendErrorToText(exp);
                return false;
            }
        }

        private void onWindowMaximize()
        {
            // The two states toggle, and the icon shows the action the button will take next.
            // Maximized becomes Normal with the maximize icon, and anything else becomes Maximized
            // with the restore icon.
            if (this.CurrentWindowState == System.Windows.WindowState.Maximized)
            {
                this.CurrentWindowState = System.Windows.WindowState.Normal;
                this.MaximizedWindowIcon = @"\Images\maximize_window_icon.png";
            }
            else
            {
                this.CurrentWindowState = System.Windows.WindowState.Maximized;
                this.MaximizedWindowIcon = @"\Images\restore_window_icon.png";
            }
        }

        private void onWindowMinimize()
        {
            // The icon is not changed here, so after the window is restored from minimized it
            // keeps the icon from before.
            this.CurrentWindowState = System.Windows.WindowState.Minimized;
        }

        private void onWindowClose()
        {
            // Shutdown triggers App.OnExit, which saves AppSettings to AppSetting.txt.
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Bound through NavigateCmd with the command parameter as the view name. Unlike
        /// NavigateModule, this is not limited to the saved step.
        /// </summary>
        public void Navigate(string path)
        {
            this._RegionManager.RequestNavigate("MainRegion", path, NavigationCompleted);
        }

        private void NavigationCompleted(NavigationResult nr)
        {
        }

        #endregion

        #region "IDialogAware Implementation"

        public bool CanCloseDialog()
        {
            // The dialog can always close; no state is checked.
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
        }


        #endregion

        #region "Private/Public Variables"

        private string SelectedItem
        {
            get; set;
        }

        /// <summary>
        /// Maximized window icon
        /// </summary>
        private string _maximizedWindowIcon;

        /// <summary>
        /// refrence for region manager
        /// </summary>
        IRegionManager _RegionManager = null;

        private readonly IUnityContainer _container;
        IDialogService _dialogService;

        /// <summary>
        /// Method to minimize window
        /// </summary>
        public DelegateCommand MinimizeWindowCommand { get; private set; }

        /// <summary>
        /// Method to maximize window
        /// </summary>
        public DelegateCommand MaximizeWindowCommand { get; private set; }

        /// <summary>
        /// Method to close window
        /// </summary>
        public DelegateCommand CloseWindowCommand { get; private set; }

        public DelegateCommand<string> NavigateCmd { get; private set; }

        /// <summary>
        /// Close window
        /// </summary>
        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Property to hold current window state
        /// </summary>
        WindowState _currentWindowState;
        public WindowState CurrentWindowState
        {
            get { return _currentWindowState; }
            set
            {
                SetProperty(ref this._currentWindowState, value);
            }
        }

        public string MaximizedWindowIcon
        {
            get { return _maximizedWindowIcon; }
            set { this.SetProperty(ref _maximizedWindowIcon, value); }
        }

        public string Title => string.Empty;
        #endregion
    }
}
