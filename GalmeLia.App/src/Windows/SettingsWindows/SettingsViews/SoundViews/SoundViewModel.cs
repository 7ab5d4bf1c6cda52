using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.ObjectModel;
using System.Linq;
using GalmeLia.App.Audio;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;
using GalmeLia.App.Settings.Audio;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.SoundViews;

/// <summary>
/// Backing view model for the Sounds settings page. Loads the current AppSetting.Audio
/// once on construction; the per-item VMs own their own commit logic.
/// </summary>
public partial class SoundViewModel : ObservableObject
{
    private readonly ISettingManager _settings;

    public ObservableCollection<SoundItemViewModel> Items { get; } = new();

    [ObservableProperty]
    private bool _soundsEnabled;

    public SoundViewModel()
    {
        // Design-time parameterless ctor.
    }

    public SoundViewModel(ISettingManager settings, ISoundService sounds)
    {
        _settings = settings;

        var appSettings = settings.Settings;

        // Set the field, not the property, so the change handler does not run and save during
        // loading.
        _soundsEnabled = appSettings.Audio.Enabled;

        foreach (var meta in AppSounds.All)
        {
            // Sounds with no stored options get no entry; listed items keep the order of
            // AppSounds.All.
            if (!appSettings.Audio.Events.TryGetValue(meta.Sound, out var opt))
                continue;
            Items.Add(new SoundItemViewModel(meta, opt, sounds, settings));
        }
    }

    partial void OnSoundsEnabledChanged(bool value)
    {
        _settings.Settings.Audio.Enabled = value;
        // Every toggle is saved at once.
        _settings.Save(AppSettingType.Audio);
    }
}
