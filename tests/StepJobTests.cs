/*
 * Runs the step view models' jobs against the real file system and checks their effects: saved
 * settings, the Startup shortcut, the log, the shutdown call, the cleanup tool's lists and the
 * copies in the service log folder. Each test resolves its view model from its own container,
 * which shares one event aggregator. Fakes are registered for regions and dialogs, so nothing is
 * navigated or shown. The constructor resets AppSettings.Instance and calls Dispose to remove
 * leftovers; xUnit calls Dispose again after the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Ixtelin.Troubleshoort.Step1.ViewModels;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using Ixtelin.Welbevia.DiagnoticsTool.Step2.ViewModels;
using Ixtelin.Welbevia.DiagnoticsTool.Step3.ViewModels;
using Ixtelin.Welbevia.DiagnoticsTool.Step4.ViewModels;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Unity;
using Xunit;

// The tests share AppSettings.Instance and the files in the base directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixtelin.Welbevia.DiagnoticsTool.Tests
{
    /// <summary>
    /// The steps' jobs, with their view models made by the container as the program makes them.
    /// The view models' Windows paths are taken as they stand on this machine.
    /// </summary>
    public class StepJobTests : IDisposable
    {
        /// <summary>
        /// These are set in the static constructor only after the base directory has its closing
        /// separator, so they match the paths the view models build.
        /// </summary>
        private static readonly string BaseDirectory;
        private static readonly string LogFile;
        private static readonly string SettingsFile;
        /// <summary>
        /// This is the same path StartUpManager builds for its shortcut.
        /// </summary>
        private static readonly string ShortCut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "Device Detection Troubleshoot Tool.url");
        /// <summary>
        /// An empty file written here makes Step 3 treat the service as installed, as the uninstall
        /// test shows; Dispose removes it so other tests see the service gone.
        /// </summary>
        private const string ServiceExe = @"C:\Program Files (x86)\Ixtelin\Welbevia\Service\Ixtelin Synapse Service.exe";
        /// <summary>
        /// Files here are joined with an extra @"\" exactly as in the assertions, so the test finds
        /// them wherever this machine's file system puts such paths.
        /// </summary>
        private const string ServiceLogFolder = @"C:\ProgramData\Ixtelin\Welbevia\Service\Bin\Devices\Mw\Log\";
        private static readonly string[] Lists = { "devicelist.txt", "driverlist.txt", "audiodevicelist.txt" };

        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts with an empty container.
        /// </summary>
        private readonly UnityContainer _container = new UnityContainer();

        static StepJobTests()
        {
            // Under Mono the test domain's base directory lacks the closing separator that the
            // tool's own always has, and the view models append file names to it.
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            // For example, "/x/bin" becomes "/x/bin/", so BaseDirectory + "Log.txt" gives
            // "/x/bin/Log.txt" rather than "/x/binLog.txt".
            if (!setup.ApplicationBase.EndsWith("/"))
            {
                setup.ApplicationBase += "/";
            }
            BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            LogFile = BaseDirectory + "Log.txt";
            SettingsFile = BaseDirectory + "AppSetting.txt";
        }

        public StepJobTests()
        {
            // AppSettings.Instance is one object for the whole process, so each test starts again
            // at step 1 with no restart flag.
            AppSettings.Instance.CurrentStepNo = 1;
            AppSettings.Instance.StrCurrentStepNo = "Step1";
            AppSettings.Instance.IsAppRestart = false;
            // Registered as a singleton so every view model resolved in this test shares one
            // aggregator.
            _container.RegisterSingleton<IEventAggregator, EventAggregator>();
            // Clears files an earlier failed run may have left, so existence checks start from
            // nothing.
            Dispose();
        }

        public void Dispose()
        {
            // Each list is removed under every spelling the tests use. File.Delete does not throw
            // for a missing file in an existing folder.
            foreach (var list in Lists)
            {
                File.Delete(BaseDirectory + list);
                File.Delete(BaseDirectory + @"\" + list);
                File.Delete(ServiceLogFolder + @"\" + list);
            }
            foreach (var file in new[] { LogFile, SettingsFile, ShortCut, ServiceExe })
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Step1StartRecordsStep2AndNavigatesThere()
        {
            var regionManager = new RecordingRegionManager();
            _container.RegisterInstance<IRegionManager>(regionManager);

            // The stub DelegateCommand runs the action at once on this thread, so the asserts see
            // its effects immediately.
            _container.Resolve<Step1ViewModel>().StartStep2Cmd.Execute(null);

            Assert.Equal(2, AppSettings.Instance.CurrentStepNo);
            Assert.Equal("Step2", AppSettings.Instance.StrCurrentStepNo);
            // RecordingRegionManager stores "region/source", so this checks exactly one
            // navigation, to Step2 in MainRegion.
            Assert.Equal(new[] { "MainRegion/Step2" }, regionManager.Requests);
        }

        [Fact]
        public void Step2RestartSavesTheNextStepAndTheShortcutThenRestarts()
        {
            AppSettings.Instance.CurrentStepNo = 2;
            AppSettings.Instance.StrCurrentStepNo = "Step2";
            // A recording shutdown, first on PATH, so the machine's own is never run.
            var fakeBin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "shutdown-" + Guid.NewGuid().ToString("N"))).FullName;
            var shutdownArguments = Path.Combine(fakeBin, "arguments");
            // The script writes to a .tmp file and then renames it, so WaitFor sees the arguments
            // file only once it is complete.
            File.WriteAllText(Path.Combine(fakeBin, "shutdown"), $"#!/bin/sh\necho \"$@\" > '{shutdownArguments}.tmp' && mv '{shutdownArguments}.tmp' '{shutdownArguments}'\n");
            // The script must be executable for PATH lookup to run it, and WaitForExit makes sure
            // chmod is done before the command runs.
            Process.Start("chmod", "+x " + Path.Combine(fakeBin, "shutdown")).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", fakeBin + Path.PathSeparator + path);
            try
            {
                _container.Resolve<Step2ViewModel>().RestartSystemCommand.Execute(null);
                // This waits until the started shutdown script has written its arguments.
                WaitFor(() => File.Exists(shutdownArguments));
            }
            finally
            {
                // Restoring PATH in finally keeps a failing command from leaving the fake first on
                // PATH.
                Environment.SetEnvironmentVariable("PATH", path);
            }

            // The saved JSON must already name step 3 while the current step is 2, so that the
            // restarted tool resumes after Step 2.
            var saved = JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(SettingsFile));
            Assert.Equal(3, saved.CurrentStepNo);
            Assert.Equal("Step3", saved.StrCurrentStepNo);
            Assert.True(saved.IsAppRestart);
            // Uri.AbsoluteUri escapes the spaces in the exe name as %20, so the shortcut holds the
            // escaped form.
            Assert.Contains("Device%20Detection%20Troubleshoot%20Tool.exe", File.ReadAllText(ShortCut));
            // Trim drops echo's newline; "/r /t 0" asks for a restart with no delay.
            Assert.Equal("/r /t 0", File.ReadAllText(shutdownArguments).Trim());
            Assert.Contains("Restart Triggered", File.ReadAllText(LogFile));
            Directory.Delete(fakeBin, true);
        }

        [Fact]
        public void Step3AsksToUninstallFirstWhileTheServiceIsInstalled()
        {
            // Only the file's presence matters, so empty content is enough.
            File.WriteAllText(ServiceExe, string.Empty);
            var dialogService = new RecordingDialogService();
            _container.RegisterInstance<IDialogService>(dialogService);

            _container.Resolve<Step3ViewModel>().RunCleanUpToolCommand.Execute(null);

            var dialog = Assert.Single(dialogService.Dialogs);
            // RecordingDialogService records "name: message", so this checks both the dialog name
            // and the start of its text.
            Assert.StartsWith("NotificationMessage: Please go back and uninstall", dialog);
            // ReadAllText throws if Log.txt is absent, so this also requires the step to have
            // logged something on this path.
            Assert.DoesNotContain("Clean Tool Triggered", File.ReadAllText(LogFile));
        }

        [Fact]
        public void Step3RunsTheCleanupToolWhenTheServiceIsGone()
        {
            var dialogService = new RecordingDialogService();
            _container.RegisterInstance<IDialogService>(dialogService);

            _container.Resolve<Step3ViewModel>().RunCleanUpToolCommand.Execute(null);
            // The cleanup program writes its lists into its own base directory, which is the
            // tests' here.
            WaitFor(() => Array.TrueForAll(Lists, list => File.Exists(BaseDirectory + list)));

            Assert.Empty(dialogService.Dialogs);
            // Each list names itself in its text, so a swapped or empty file fails.
            Assert.All(Lists, list => Assert.Contains(list, File.ReadAllText(BaseDirectory + list)));
            Assert.Contains("Clean Tool Triggered", File.ReadAllText(LogFile));
        }

        [Fact]
        public void Step4CopiesTheListsFoundIntoTheServiceLogFolderAndSkipsAMissingOne()
        {
            // audiodevicelist.txt is not written, to check that a missing list is skipped without
            // an error.
            File.WriteAllText(BaseDirectory + @"\devicelist.txt", "devices");
            File.WriteAllText(BaseDirectory + @"\driverlist.txt", "drivers");

            // Resolving alone is enough: Step 4 copies the lists while its view model is being
            // constructed.
            _container.Resolve<Step4ViewModel>();

            Assert.Equal("devices", File.ReadAllText(ServiceLogFolder + @"\devicelist.txt"));
            Assert.Equal("drivers", File.ReadAllText(ServiceLogFolder + @"\driverlist.txt"));
            Assert.False(File.Exists(ServiceLogFolder + @"\audiodevicelist.txt"));
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls at most 100 times, 100 ms apart (about 10 seconds). It returns quietly on
            // timeout, leaving the following asserts to fail.
            for (var i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
        }
    }
}
