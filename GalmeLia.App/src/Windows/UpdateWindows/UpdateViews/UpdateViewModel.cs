/*
 * Drives the update window. The constructor picks the heading and warning text from UpdateInfo's
 * Disabled and Supported flags. Install downloads the package, with progress marshalled to the UI
 * thread, then starts it, records Installed and raises CloseRequested. Later and Close only raise
 * CloseRequested.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Hosting;
using GalmeLia.App.Localization;
using GalmeLia.App.Updates;
using System;
using System.Threading;
using System.Threading.Tasks;

using Avalonia.Threading;

namespace GalmeLia.App.Windows.UpdateWindows.UpdateViews
{
    public partial class UpdateViewModel : ObservableObject
    {
        private readonly IUpdateService? _updates;
        private readonly UpdateInfo? _info;

        [ObservableProperty]
        private string _version = "Update available";

        [ObservableProperty]
        private string _warning = "";

        [ObservableProperty]
        private string _status = "";

        [ObservableProperty]
        private double _progress;

        [ObservableProperty]
        private bool _busy;

        [ObservableProperty]
        private bool _downloading;

        [ObservableProperty]
        private bool _canPostpone = true;

        /// <summary>
        /// Leaves _updates and _info null, so MustUpdate is false, CanInstall is true and CanClose
        /// is false.
        /// </summary>
        public UpdateViewModel()
        {
        }

        public UpdateViewModel(IUpdateService updates, UpdateInfo info)
        {
            _updates = updates;
            _info = info;
            // Disabled takes precedence over support. For example, Disabled true with Supported
            // false shows the disabled texts, yet MustUpdate is still true and CanPostpone becomes
            // false.
            Version = info.Disabled
                ? Loc.T("Update_Disabled")
                : MustUpdate ? Loc.T("Update_Required", info.Version) : Loc.T("Update_Available", info.Version);
            Warning = info.Disabled
                ? Loc.T("Update_Disabled_Body", AppInfo.Version)
                : info.Supported ? Loc.T("Update_Current", AppInfo.Version) : Loc.T("Update_Unsupported", AppInfo.Version);
            CanPostpone = !MustUpdate;
        }

        public event Action? CloseRequested;

        /// <summary>
        /// An unsupported current version makes the update mandatory. This value sets CanPostpone
        /// both at construction and after a failed install.
        /// </summary>
        public bool MustUpdate => _info is not null && !_info.Supported;

        public bool Installed { get; private set; }

        /// <summary>
        /// True when there is no info or the update is not disabled. CanClose is its exact
        /// complement.
        /// </summary>
        public bool CanInstall => _info is not { Disabled: true };

        public bool CanClose => _info is { Disabled: true };

        [RelayCommand]
        private void Later() => CloseRequested?.Invoke();

        [RelayCommand]
        private void Close() => CloseRequested?.Invoke();

        [RelayCommand]
        private async Task Install()
        {
            Busy = true;
            Downloading = true;
            // Postponing stays blocked while the download runs and is restored only in the failure
            // path.
            CanPostpone = false;
            Status = Loc.T("Update_Downloading");
            // Each reported value is posted to the UI dispatcher, so Progress is only assigned on
            // the UI thread.
            var progress = new Progress<double>(value => Dispatcher.UIThread.Post(() => Progress = value));

            try
            {
                var file = await _updates!.DownloadAsync(_info!, progress, CancellationToken.None);
                Status = Loc.T("Update_Starting");
                _updates.Install(file);
                // Installed is set before CloseRequested, so a handler already sees it as true.
                Installed = true;
                CloseRequested?.Invoke();
            }
            catch (Exception ex)
            {
                Program.Logger.Error(ex, "[UVM][Install] Update install failed.");
                Busy = false;
                // The text carries what the platform said, e.g. that this OS has no update path.
                Status = Loc.T("Update_InstallFailed_Body", ex.Message);
                // A mandatory update remains non-postponable after a failure.
                CanPostpone = !MustUpdate;
            }
        }
    }
}
