using System;
using System.Collections.Generic;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Ixtelin.Welbevia.DiagnoticsTool.Tests
{
    /// <summary>Records navigation requests in place of the WPF regions.</summary>
    internal class RecordingRegionManager : IRegionManager
    {
        public List<string> Requests { get; } = new List<string>();

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType) => this;

        public void RequestNavigate(string regionName, string source) => Requests.Add(regionName + "/" + source);

        public void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback) => RequestNavigate(regionName, source);
    }

    /// <summary>Records the dialogs asked for, with their "message", in place of WPF windows.</summary>
    internal class RecordingDialogService : IDialogService
    {
        public List<string> Dialogs { get; } = new List<string>();

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback) =>
            Dialogs.Add(name + ": " + parameters.GetValue("message"));
    }
}
