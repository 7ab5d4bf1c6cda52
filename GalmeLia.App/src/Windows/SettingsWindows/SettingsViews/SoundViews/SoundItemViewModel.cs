/*
 * Backs one sound event's settings row: enabled flag and volume start from the stored SoundOption,
 * each change is written into that same option and audio settings are saved at once, and Preview
 * plays the event's sound.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Audio;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;
using GalmeLia.App.Settings.Audio;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.SoundViews;

public partial class SoundItemViewModel : ObservableObject
{
    private readonly ISoundService _sounds;
    private readonly SoundOption _option;
    private readonly ISettingManager _settings;

    public SoundItemViewModel(
        SoundEvent definition,
        SoundOption option,
        ISoundService sounds,
        ISettingManager settings)
    {
        Definition = definition;
        _option = option;
        _sounds = sounds;
        _settings = settings;

        // Setting the backing fields directly skips the generated change handlers, so constructing
        // the view model never triggers a save.
        _isEnabled = option.Enabled;
        _volume = option.Volume;
    }

    public SoundEvent Definition { get; }

    public string Title => Definition.Title;

    public string Description => Definition.Description;

    public string File => Definition.File;

    [ObservableProperty]
    private bool _isEnabled;

    /// <summary>
    /// The generated setter calls this only when the value actually differs, so re-setting the same
    /// value does not save.
    /// </summary>
    partial void OnIsEnabledChanged(bool value)
    {
        _option.Enabled = value;
        _settings.Save(AppSettingType.Audio);
    }

    [ObservableProperty]
    private int _volume;

    partial void OnVolumeChanged(int value)
    {
        _option.Volume = value;
        _settings.Save(AppSettingType.Audio);
    }

    [RelayCommand]
    private void Preview()
    {
        // Uses the current Volume, even while IsEnabled is false.
        _sounds.Preview(Definition.Sound, Volume);
    }
}
