/*
 * View model for step 4, with a command that opens a download link through Process.Start. Its
 * constructor logs the step's activation and copies up to three device and driver list files from
 * the application folder into the service's log folder. All this runs at construction, so each new
 * instance repeats the copy.
 */
using Prism.Regions;
using System.Diagnostics;
using System.IO;
using Prism.Commands;
using Ixtelin.Welbevia.DiagnoticsTool.Common;
using System;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step4.ViewModels
{
    public class Step4ViewModel
    {
        public DelegateCommand OpenDownloadSynapseCommand { get; private set; }
        public Step4ViewModel()
        {
            // The command has no CanExecute delegate, so it stays enabled.
            OpenDownloadSynapseCommand = new DelegateCommand(onSynapseDownloadClicked);

            ExceptionLogging.WriteLogText("Active Step 4");
            // Any IO exception from the copy escapes the constructor, so the view model is not
            // created.
            UploadCleanToolLogs();
        }
        private void onSynapseDownloadClicked()
        {
            Process.Start("https://www.vendor.example/app-download");
        }
        private void UploadCleanToolLogs()
        {
            if (!Directory.Exists(@"C:\ProgramData\Ixtelin\Welbevia\Service\Bin\Devices\Mw\Log"))
            {
                // CreateDirectory also creates any missing parent folders in the path.
                Directory.CreateDirectory(@"C:\ProgramData\Ixtelin\Welbevia\Service\Bin\Devices\Mw\Log\");            
            }
            // Each file is checked on its own, so a missing file is skipped and the others are
            // still copied.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory+@"\audiodevicelist.txt"))
            {
                // The overwrite flag true replaces a copy left by an earlier run instead of
                // throwing.
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + @"\audiodevicelist.txt", @"C:\ProgramData\Ixtelin\Welbevia\Service\Bin\Devices\Mw\Log\" + @"\audiodevicelist.txt",true);            
            }
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory+@"\driverlist.txt"))
            {
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + @"\driverlist.txt", @"C:\ProgramData\Ixtelin\Welbevia\Service\Bin\Devices\Mw\Log\" + @"\driverlist.txt",true);

            }
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory+@"\devicelist.txt"))
            {
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + @"\devicelist.txt", @"C:\ProgramData\Ixtelin\Welbevia\Service\Bin\Devices\Mw\Log\" + @"\devicelist.txt",true);
            }
        }
    }
}
